/*
 * Exposes one shared toolbar view model whose SDKType is chosen from the current A/B test
 * assignment when its load command runs.
 */
using CADViewer.Common.ABTest;
using CADViewer.Common.Mvvm;
using CADViewer.Enums;
using System;

namespace CADViewer.ViewModel
{
    public class AppToolBarVM : ViewModelBase
    {
        /// <summary>
        /// Lazy creates the instance on first access to Current.
        /// </summary>
        private static readonly Lazy<AppToolBarVM> _current = new Lazy<AppToolBarVM>(()=>new AppToolBarVM());

        public static AppToolBarVM Current { get { return _current.Value; } }

        private SDKType _SDKType;
        public SDKType SDKType { get { return _SDKType; } set { Set(nameof(SDKType), ref _SDKType, value); } }

        /// <summary>
        /// Each read of this property builds a new command.
        /// </summary>
        public RelayCommand OnLoadCommand { get => new RelayCommand(OnLoad); }

        void OnLoad() 
        {
            // Any assignment other than Spire, including an unset one, falls through to CADImport.
            if (ABTestInfo.CurrentSDKVersionTest == QH360SDKVersionTest.Spire)
            {
                SDKType = SDKType.CADViewerX;
            }
            else
            {
                SDKType = SDKType.CADImport;
            }
        }
    }
}
