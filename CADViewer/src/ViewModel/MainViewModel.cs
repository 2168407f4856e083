/*
 * On load, sends a register event for a new user and, once per registry flag, a first-launch
 * event.
 */
using CADViewer.Common.Analysis;
using CADViewer.Common.Helper;
using CADViewer.Common.Model;
using CADViewer.Common.Mvvm;
using CADViewer.Common.Utils;
using CADViewer.ViewControls.Main;
using CADViewer.ViewControls.Main.UI;
using Microsoft.VisualBasic;
using TorlaVex.Common.Enums;
using TorlaVex.Common.Utils;


namespace CADViewer.ViewModel
{
    public class MainViewModel : ViewModelBase
    {

        /// <summary>
        /// Each read of this property makes a new RelayCommand.
        /// </summary>
        public RelayCommand OnLoadCommand { get => new RelayCommand(OnLoad); }
        public bool IsMicrosoft => AppInfo.Current.Platform == DataServicesPlatform.Microsoft;

        private void OnLoad()
        {
            if (AppInfo.Current.IsNewUser)
            {
                EventTrack.SendRegisterEvent(AppInfo.Current.AppInstallTimestamp);
            }

            // A missing registry value means first launch; writing the value right after the event
            // limits that event to a single send.
            if (RegistryHelper.GetRegistryKeyValue(AppInfo.Current.AppRegPath, RegistryHelper.IsFirstLaunch) == null)
            {
                NetPowAnalyTool.SendEventMsg(BDConvertType.FirstLaunch, false);
                RegistryHelper.SetRegistryKey(AppInfo.Current.AppRegPath, RegistryHelper.IsFirstLaunch, true);
            }
        }
    }
}
