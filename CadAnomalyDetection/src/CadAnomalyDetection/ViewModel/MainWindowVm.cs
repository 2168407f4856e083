/*
 * View model for the window shown when the app is launched with a file path; it exposes that file
 * and offers commands to hand it to a viewer executable, reveal it in Explorer, or close. Loaded
 * reads the first startup argument from ApplicationInfo, so Program must set Args before the
 * window loads. A background task may open the file automatically, depending on an A/B test role
 * and a stored flag, and marshals back to the UI thread to do so. Open and close actions are
 * reported as analytics events.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CADViewer.Common.ABTest;
using CADViewer.Common.Helper;
using CADViewer.Common.Model;
using CADViewer.Common.Utils;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Torlavex.Analysis;
using Torlavex.Analysis.Models;
using Stores.Store;

namespace CadAnomalyDetection.ViewModel
{
    public partial class MainWindowVm : ObservableObject
    {
        /// <summary>
        /// ObservableProperty exposes this as FilePath with change notification; OpenFile and
        /// OpenFolder check that the file exists before acting on it.
        /// </summary>
        [ObservableProperty] 
        private string filePath;
        private bool isSelectDefault = true;
        [ObservableProperty]
        private string content;
        private static readonly Lazy<MainWindowVm> instance = new Lazy<MainWindowVm>(() => new MainWindowVm());
        public static MainWindowVm Instance => instance.Value;


        [RelayCommand]
        private void Loaded()
        {
            // Requires Args to be set; Program assigns it before it creates the window.
            if (ApplicationInfo.Instance.Args.Count( ) > 0 )
            {
                Content = Path.GetFileName(ApplicationInfo.Instance.Args[0]);
                FilePath = ApplicationInfo.Instance.Args[0];
                // The A/B test setup and store access run off the UI thread; only OpenFile is
                // invoked back on the dispatcher, because it shuts down the Application.
                System.Threading.Tasks.Task.Run(() =>
                {
                    TorlavexInitializer.InitABTest();
                    var local = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
                    LocalFileStore.Instance.SetWorkspace(System.IO.Path.Combine(local, $"{AppStartConfig.Current.PackageName}_{AppStartConfig.Current.Platform}", "Stores"));
                    if (ABTestInfo.MonitoringFileAndOpen20260107Role ==
                        MonitoringFileAndOpen20260107Type.Dev1CompleteMonitoring)
                    {
                        // The factory supplies true, so a missing entry is treated as enabled.
                        if (LocalFileStore.Instance.GetOrCreate(RegistryHelper.MonitorFilesAOpen,()=>true))
                        {
                            System.Windows.Application.Current.Dispatcher.Invoke(() => OpenFile());
                        }
                    }
                });
            }
        }
        public bool IsSelectDefault
        {
            get { return isSelectDefault; }
            set
            {
                SetProperty(ref isSelectDefault, value);
            }
        }
        private bool isNeverShowCadNotify;
        public bool IsNeverShowCadNotify { get => isNeverShowCadNotify;
            set {
                SetProperty(ref isNeverShowCadNotify, value);
            }
        }
        [RelayCommand]
        private void OpenFile()
        {
            try
            {
                if (File.Exists(FilePath))
                {
                    ReportCustomEvent("OpenFile",Path.GetExtension(FilePath));
                    // The viewer executable is looked for in this app's base directory; if it is
                    // absent nothing happens and the app stays open.
                    var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CADViewer.exe");
                    if (System.IO.File.Exists(path))
                    {
                        var info = new ProcessStartInfo()
                        {
                            FileName = path,
                            Arguments = $"ShellOpen_|\"{FilePath}\""
                        };
                        System.Diagnostics.Process.Start(info);
                        // Shutdown runs only after Process.Start returns; an exception skips it
                        // through the catch.
                        System.Windows.Application.Current.Shutdown();
                    }
                }
            }
            catch (Exception e)
            {
                // ignored
            }


            
        }

        [RelayCommand]
        private void OpenFolder()
        {
            if (File.Exists(FilePath))
            {
                // Explorer's /select switch opens the containing folder with the file highlighted;
                // the app stays open in this branch.
                Process.Start("Explorer", "/select,\"" + FilePath + "\"");
            }
            else
            {
                MessageBox.Show("文件被移动或不存在");
                System.Windows.Application.Current.Shutdown();
            }
        }

        [RelayCommand]
        public void Close()
        {
            ReportCustomEvent("Close", Path.GetExtension(FilePath));
            if (IsSelectDefault)
            {
                // File association is applied only while the default option is checked, which it
                // is initially.
                CadFileAssociation.SetCadFileAssociation();
            }
            LocalFileStore.Instance.Set(RegistryHelper.IsNeverShowCadNotify,IsNeverShowCadNotify);
            // With the opt-out checked, the stored time is three days from now, e.g. closing at
            // 10:00 stores 10:00 three days later; otherwise DateTime.MinValue is stored.
            LocalFileStore.Instance.Set(RegistryHelper.NeverShowCadNotifyTime,IsNeverShowCadNotify?DateTime.Now.AddDays(3):DateTime.MinValue);
            System.Windows.Application.Current.Shutdown();

        }

        /// <summary>
        /// Sends one analytics event with a fixed name and with the action and file extension as
        /// parameters; Path.GetExtension keeps the dot, e.g. ".dwg".
        /// </summary>
        public static void ReportCustomEvent(string actionType,string fileType)
        {
            AnalysisManager.Instance.SendEvent(new CustomEventData()
            {
                EventName = "ZipNotify",
                Params = new CustomEventParams()
                {
                    {"ActionType",actionType},
                    {"FileType",fileType}
                }
            });
        }
    }
}
