/*
 * Starts the viewer as a single instance through the VisualBasic single-instance wrapper. The
 * first launch builds the App and registers the CAD import library. It then initialises app info
 * and language, shows the main window and tries an automatic login. Next it opens the command-line
 * file or shows the recent-documents dialog, checks file associations, and finally runs the
 * message loop. Later launches only bring the windows forward and pass their first argument to the
 * running instance.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows;
using CADViewer.Config;
using Microsoft.VisualBasic.ApplicationServices;
using CADViewer.Utils;
using CADViewer.Pay.ViewModel;
using TorlaVex.Common;
using CADImport;
using CADViewer.ViewModel;
using CADViewer.Common.ViewModel;
using CADViewer.Common.Model;
using TorlaVex.Common.Communications;
using CADViewer.Common.Utils;
using System.Windows.Interop;

namespace CADViewer
{
    public static  class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            SingleInstanceWrapper wrapper = new SingleInstanceWrapper();
            wrapper.Startup += new Microsoft.VisualBasic.ApplicationServices.StartupEventHandler((sender, e) =>
            {
                var app = new App();
                app.InitializeComponent();
                Protection.Register
                    ("Example Licensee Ltd",
                     "licensee@mail.example",
                     "YOUR_CADIMPORT_LICENSE_KEY");

                AppInfo.Current.Init(AppStartupConfig.InitAction);
                AppStartupConfig.SetAppLanguage("/CADViewer.Common;component/Langs");

                var mainWindow = new MainWindow();
                // The login-status handler is registered before LoginByAuto runs, so the handler
                // sees the outcome of the automatic login.
                mainWindow.Show();UserVM.Current.RegisterLoginStatusChanged();
                try
                {
                    // Any exception from the automatic login is swallowed, so startup continues to
                    // the file or dialog step regardless.
                    UserVM.Current.LoginByAuto();
                }
                catch (Exception)
                {
                }

                // Only the first argument is used; with none, the recent-documents dialog is shown
                // modally and blocks until it is closed.
                if (e.CommandLine?.ToArray().Length > 0)
                {
                    OpenFile(e.CommandLine[0]);
                }
                else
                {
                    Windows.RecentDocView rdocview = new Windows.RecentDocView();
                    rdocview.ShowDialog();
                }
                //检查文件关联注册表
                CADFileAssociation.SetFileAssociation();
                // Run comes last, after the window, dialog and association check, and blocks until
                // the application exits.
                app.Run();
            });

            wrapper.StartupNextInstance += new StartupNextInstanceEventHandler((sender, e) =>
            {
                TopMostTool.TopMostWindows();
                if (e.CommandLine?.ToArray().Length > 0)
                {
                    OpenFile(e.CommandLine[0]);
                }
            });
            wrapper.Run(args);
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="filePath"></param>
        private static void OpenFile(string filePath)
        {
            // Missing files and extensions not in SupportedFileFormats are ignored without a
            // message; lowercasing lets an upper-case extension match a lower-case entry.
            if (File.Exists(filePath))
            {
                var ext = Path.GetExtension(filePath).ToLower();
                if (CADFileAssociation.SupportedFileFormats.Contains(ext))
                {
                    CADContentAreaVM.Current.OpenRecentFile(filePath);
                }
            }
        }
    }
}
