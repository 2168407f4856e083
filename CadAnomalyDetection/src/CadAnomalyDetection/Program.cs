/*
 * Entry point that runs the app through a single-instance wrapper and, only when command-line
 * arguments are present, sets up analytics, language resources, the local store workspace and the
 * main window. Startup stores the arguments in ApplicationInfo before the window is created,
 * because the window's view model reads them when it loads. The StartupNextInstance handler is
 * empty.
 */
using System;
using System.Linq;
using System.Windows;
using CADViewer.Common.Model;
using CADViewer.Common.Utils;
using Microsoft.VisualBasic.ApplicationServices;
using Torlavex.Analysis;
using Torlavex.Analysis.Models;
using Stores.Store;

namespace CadAnomalyDetection
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                var singleApplication = new SingleApplicationWrapper();
                singleApplication.Startup += (sender, e) =>
                {
                    // With no arguments the handler returns without creating a window, so no UI
                    // appears.
                    if (e.CommandLine.ToArray().Length != 0)
                    {
                        AnalysisManagerLocalEx.InitByLocalPC(AnalysisManager.Instance, new AnalysisApiConfig(),new AnalysisAppOptions
                        {
                            AppVersion = AppStartConfig.Current.Version,
                            FirstInstall = 0,
                            FirstLaunch = 0,
                            LastUpdate = 0,
                            Package = AppStartConfig.Current.PackageName,
                            Platform = AppStartConfig.Current.Platform
                        });
                        ApplicationInfo.Instance.Args = e.CommandLine.ToArray();
                        var app = new App();
                        app.InitializeComponent();
                         AppStartConfig.SetAppLanguage("/CADViewer.Common;component/Langs");
                        var local = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
                        // The workspace is built from package name and platform: for package P and
                        // platform X the path is LocalApplicationData\P_X\Stores.
                        LocalFileStore.Instance.SetWorkspace(System.IO.Path.Combine(local, $"{AppStartConfig.Current.PackageName}_{AppStartConfig.Current.Platform}", "Stores"));
                        app.MainWindow = new MainWindow();
                        app.Run(app.MainWindow);
                        
                    }
                };
                singleApplication.StartupNextInstance += (sender, e) =>
                {

                };
                // Any exception escaping startup lands in the empty catch, so Main ends without a
                // message.
                singleApplication.Run(args);
            }
            catch (Exception e)
            {
                // ignored
            }
        }
    }
}
