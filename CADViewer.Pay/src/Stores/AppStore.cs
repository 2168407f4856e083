/*
 * Shared app state. Only IsVip raises PropertyChanged, and only when its value changes, so
 * bindings do not see later changes to the other properties.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;

namespace CADViewer.Pay.Stores
{
    public class AppStore : ObservableObject
    {
        public bool IsVipFirstRun { get; set; }

        public bool IsLayerFirstRun { get; set; }

        public bool IsVip
        {
            get => _isVip;
            set => SetProperty(ref _isVip, value);
        }

        public Task InitTask { get; set; }
        public bool ShowPreloadWindow { get; set; }

        private bool _isVip;
    }
}
