using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CADViewer.Pay;
using CADImport;
using CADViewer.Common.Extensions;
using CADViewer.Common.Helper;
using CADViewer.Common.Utils;
using CADViewer.Utils;
using CADViewer.ViewModel;
using CADViewer.Windows;
using Microsoft.VisualBasic.ApplicationServices;

namespace CADViewer
{
    /// <summary>
    /// 应用程序的主入口点。
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF and COM need the main thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
            var wrapper = new SingleInstanceWrapper();
            // Startup fires only in the first instance. Later launches raise StartupNextInstance
            // in this process instead.
            wrapper.Startup += (sender, e) => { RunStartup(e); };
            // Handles the second launch's arguments here.
            wrapper.StartupNextInstance += (sender, e) =>
            {
                // These two keywords are treated as tasks, not as file paths: only the task's own
                // window shows, on the UI thread, and the running viewer keeps running.
                if (e.CommandLine?.FirstOrDefault() == "WindowStart_AssociationTip" ||
                    e.CommandLine?.FirstOrDefault() == "WindowStart_CouponPopup")
                {
                    Application.Current.Dispatcher.Invoke(() => ProcessTask(e.CommandLine?.FirstOrDefault(), true));
                }
                else
                {
                    // Brings the running window forward (showing it if a task launch left it hidden).
                    TopMostTool.TopMostWindows();
                    OpenFile(e.CommandLine?.ToArray());
                }
            };

            wrapper.Run(args);
        }

        private static void RunStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs e)
        {
            // Uninstall is recognised only on first start, not from a later launch.
            var isTaskExec = (e.CommandLine?.Count > 0 && (e.CommandLine?.FirstOrDefault() == "WindowStart_AssociationTip" || e.CommandLine?.FirstOrDefault() == "WindowStart_CouponPopup" || e.CommandLine?.FirstOrDefault()?.Equals("Uninstall") == true));
            var app = new App();
            app.InitializeComponent();
            app.Exit += OnApplicationExit;
            // The language resources are loaded before any window is created.
            Common.Model.AppStartConfig.SetAppLanguage("/CADViewer.Common;component/Langs");

            var localAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // If the special folder resolves to an empty string, the path is built from the
            // interactive user's name.
            if (string.IsNullOrEmpty(localAppDataFolder))
            {
                localAppDataFolder = $"C:\\Users\\{CADViewer.Common.UserAppDataHelper.GetInteractiveUserName()}\\AppData\\Local";
            }
            // Each package and platform pair gets its own folder, for example
            // Local\{PackageName}_{Platform}\Stores.
            Stores.Store.LocalFileStore.Instance.SetWorkspace(System.IO.Path.Combine(localAppDataFolder, $"{Common.Model.AppStartConfig.Current.PackageName}_{Common.Model.AppStartConfig.Current.Platform}", "Stores"));

            Common.Model.AppStartConfig.Current.Init(appInfo =>
            {
                appInfo.AppIconPath = "pack://application:,,,/CADViewer.Common;component/cad1.ico";
            });
            // The preload window is used only on the store platform, and never for task launches.
            ViewModelLocator.Instance.AppStore.ShowPreloadWindow = !isTaskExec && Common.Model.AppStartConfig.Current.Platform == Torlavex.Models.App.PublishPlatform.CADViewerStore;
            // The calls nest, so the account manager is registered first, then payment, then data.
            Torlavex.AppBase.AppIocEx.RegisterDataManager<Torlavex.AppBase.Data.DataManager>(
                Torlavex.AppBase.AppIocEx.RegisterPaymentManager<Torlavex.AppBase.Pay.PaymentManager>(
                    Torlavex.AppBase.AppIocEx.RegisterAccountManager<Torlavex.AppBase.Account.AccountManager>(Torlavex.AppBase.AppManager.Current.Ioc)));

            // Windows are created here on the UI thread. The background task only shows them
            // through the dispatcher. The main window is made first: WPF makes the first window
            // made the application's MainWindow, whose Closing the content area hooks.
            app.MainWindow = new MainWindow();
            var startWindow = ViewModelLocator.Instance.AppStore.ShowPreloadWindow ? new Windows.AppStartWindow() : null;
            // Runs on a thread-pool thread, so any UI work inside must go through the Dispatcher.
            ViewModelLocator.Instance.AppStore.InitTask = Task.Run(async () =>
            {
                await Common.Utils.TorlavexInitializer.StartupInit();
                // The engine is chosen by the A/B group, which is known only from here.
                AppToolBarVM.Current.OnLoadCommand.Execute(null);

                if (Common.ABTest.ABTestInfo.PreviewABTest20260121Role == Common.ABTest.PreviewABTest20260121Type.False)
                {
                    Common.Helper.PreviewHostHelper.CancelPreview();
                }
                // The handler is attached before auto-login so the login's user change sets IsVip.
                // A null new user leaves IsVip as it was.
                Torlavex.AppBase.AppManager.Current.Account.UserChanging += (sender, arg) =>
                {
                    if (arg.NewUser == null) return;
                    ViewModelLocator.Instance.AppStore.IsVip = arg.NewUser.IsVip || arg.NewUser.IsTrialVip;
                };
                await Torlavex.AppBase.AppManager.Current.Account.TryUserAutoLoginAsync(Torlavex.AppBase.AppManager.Current.AppInfo.Platform);
                ViewModelLocator.Instance.AppStore.IsVipFirstRun = Torlavex.AppBase.AppManager.Current.IsFirstRun;
                ViewModelLocator.Instance.AppStore.IsLayerFirstRun = Torlavex.AppBase.AppManager.Current.IsFirstRun;
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    startWindow?.Show();
                });
                // The CAD import licence is registered before any file is opened below.
                Protection.Register("Example Licensee Company", "licensee@company.example", "YOUR_LICENSE_KEY_1" + "|" + "YOUR_LICENSE_KEY_2" + "|" + "YOUR_LICENSE_KEY_3" + "|", false);

                if (isTaskExec)
                {
                    // The task's windows are made on the UI thread, as WPF requires.
                    System.Windows.Application.Current.Dispatcher.Invoke(() => ProcessTask(e.CommandLine?.FirstOrDefault()));
                    // Task launches skip opening files.
                    return;
                }

                // Queued on the UI thread so the file opens after the init steps above.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(() =>
                {
                    if (e.CommandLine?.ToArray().Length > 0)
                    {
                        OpenFile(e.CommandLine?.ToArray());
                    }
                    else
                    {
                        // Without a file, the recent documents are offered, modally.
                        new Windows.RecentDocView().ShowDialog();
                    }
                });
            });

            // Without the preload window, the main window is shown directly; task launches show only
            // their own window, or none.
            if (ViewModelLocator.Instance.AppStore.ShowPreloadWindow == false && !isTaskExec)
                app.MainWindow.Show();
            // Blocks until the application exits.
            app.Run();
        }

        private static void OpenFile(string[] args)
        {
            if (args?.Length > 0)
            {
                var filePath = "";
                // The first argument is either "ShellOpen_<source>|<path>" or a plain path. For
                // example, "ShellOpen_x|C:\a.dwg" opens C:\a.dwg with source "ShellOpen_x".
                var parts = args[0].Split('|');
                if (parts.Length > 0 && parts[0].StartsWith("ShellOpen_"))
                {
                    filePath = parts[1];
                }
                else
                {
                    filePath = parts[0];
                }

                // The extension is lowercased before the lookup, so ".DWG" matches ".dwg".
                if (System.IO.File.Exists(filePath) && CadFileAssociation.SupportedFileFormats.Contains(System.IO.Path.GetExtension(filePath).ToLower()))
                {
                    CADContentAreaVM.Current.ExecuteOpenFileAsync(filePath, parts[0].StartsWith("ShellOpen_") ? parts[0] : "DoubleClick");
                }
            }
        }

        /// <summary>
        /// Any unrecognised action, including null, ends the process. A task forwarded to a running
        /// viewer never ends it.
        /// </summary>
        public static void ProcessTask(string? exeAction, bool forwarded = false)
        {
            switch (exeAction)
            {
                case "WindowStart_AssociationTip":
                    // The prompt appears only if an association changed. Otherwise this launch
                    // exits at once, unless it was forwarded or its main window is shown.
                    if (CadFileAssociation.IsCadAssociatedChange() || CadFileAssociation.IsImageAssociatedChange())
                        new WindowStartAssociationPrompt { IsForwarded = forwarded }.Show();
                    else if (!forwarded && !WindowStartAssociationPrompt.IsMainWindowShown())
                        Environment.Exit(0);
                    break;
                case "WindowStart_CouponPopup":
                    // The coupon window is shown only to non-VIP users; otherwise a launch that was
                    // not forwarded and has no main window shown exits.
                    if (Torlavex.AppBase.AppManager.Current.Account.User.IsVip == false)
                        new WindowStartCouponPopupWindow { IsForwarded = forwarded }.Show();
                    else if (!forwarded && !WindowStartCouponPopupWindow.IsMainWindowShown())
                        Environment.Exit(0);
                    break;
                case "Uninstall":
                    {
                        // Uninstaller.exe is expected beside the executing assembly. The process
                        // exits right after starting it.
                        string currentAppDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                        string? uninstallerPath = System.IO.Path.Combine(currentAppDirectory, "Uninstaller.exe");
                        System.Diagnostics.Process.Start(uninstallerPath);
                        Environment.Exit(0);
                    }

                    break;
                default:
                    Environment.Exit(0);
                    break;
            }
        }

        /// <summary>
        /// Runs on both application exit and process exit, so it can run twice.
        /// </summary>
        private static void OnApplicationExit(object sender, ExitEventArgs e)
        {
            CleanupComObjects();
        }

        private static void OnProcessExit(object sender, EventArgs e)
        {
            CleanupComObjects();
        }

        private static void CleanupComObjects()
        {
            try
            {
                // 强制垃圾回收
                GC.Collect();
                // The second Collect reclaims objects released by the finalizers that just ran.
                GC.WaitForPendingFinalizers();
                GC.Collect();
                // Adds a fixed 100 ms to shutdown.
                System.Threading.Thread.Sleep(100); // 给系统一些时间清理
            }
            catch (Exception) { }
        }
    }
}
