using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Torlavex.Models.App;
using Torlavex.UI.Mvvm;

namespace Torlavex.AppBase
{
    /// <summary>
    /// Base view model of a goods window: PaymentManager.OpenCustomGoodsWindow sets Window and
    /// Source and drives LoadedAsync and ContentRendered. Selecting goods or a pay type loads the QR.
    /// </summary>
    public class GoodsWindowVm : UIVm
    {
        private object _window;
        private object _qrcodeImage;
        private GoodsInfo _selectedGoods;
        private PayTypeInfo _selectedPayTypeInfo;
        private bool _isQrcodeLoading;
        private bool _qrcodeError;
        private bool _isGoodsLoading;

        public Window Window
        {
            get => (Window)_window;
            set => _window = value;
        }

        public string Source { get; set; }

        public virtual string WindowName => GetType().Name;

        public ObservableCollection<GoodsInfo> GoodsCollection { get; } = new ObservableCollection<GoodsInfo>();

        public GoodsInfo SelectedGoods
        {
            get => _selectedGoods;
            set
            {
                if (SetValue(ref _selectedGoods, value)) _ = LoadQrcodeAsync();
            }
        }

        public PayTypeInfo SelectedPayTypeInfo
        {
            get => _selectedPayTypeInfo;
            set
            {
                if (SetValue(ref _selectedPayTypeInfo, value))
                {
                    OnPropertyChanged(nameof(IsQrcodePayMode));
                    _ = LoadQrcodeAsync();
                }
            }
        }

        public bool IsQrcodePayMode => GetPayTypeInfo()?.IsQrcodePay == true;

        public bool IsQrcodeLoading
        {
            get => _isQrcodeLoading;
            set => SetValue(ref _isQrcodeLoading, value);
        }

        public bool QrcodeError
        {
            get => _qrcodeError;
            set => SetValue(ref _qrcodeError, value);
        }

        public ImageSource QrcodeImage
        {
            get => (ImageSource)_qrcodeImage;
            set => SetValue(ref _qrcodeImage, value);
        }

        public bool IsGoodsLoading
        {
            get => _isGoodsLoading;
            set => SetValue(ref _isGoodsLoading, value);
        }

        public virtual Task LoadedAsync()
        {
            return LoadGoodsAsync();
        }

        protected virtual Task LoadGoodsAsync()
        {
            return Task.CompletedTask;
        }

        protected virtual Task LoadQrcodeAsync()
        {
            return Task.CompletedTask;
        }

        protected internal virtual void ContentRendered()
        {
        }

        public void SelectGoods(GoodsInfo goods)
        {
            SelectedGoods = goods;
        }

        /// <summary>
        /// The selected pay type, else the first registered one.
        /// </summary>
        public PayTypeInfo GetPayTypeInfo()
        {
            return SelectedPayTypeInfo ?? AppManager.Current.Payment.GetAllPayTypes().FirstOrDefault();
        }
    }
}
