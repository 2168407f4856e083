/*
 * Holds the member transfer result state for the tip; setting it goes through the base class's Set
 * with the backing field.
 */
using CADViewer.Common.Mvvm;
using CADViewer.Pay.Service;

namespace CADViewer.Pay.ViewModel
{
    /// <summary>
    /// 会员转移结果提示
    /// </summary>
    public class VipTransferTipViewModel : ViewModelBase
    {
        private TransferState _state;

        public TransferState State
        {
            get => _state;
            set => Set(ref _state, value);
        }
    }
}
