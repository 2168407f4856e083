using CADViewer.Pay.ViewModel;
using CADViewer.Utils;
using TorlaVex.Analysis;
using System;
using System.Windows;
using System.Windows.Threading;

namespace CADViewer
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Handlers are attached at construction, so they cover everything Program runs after
        /// creating App.
        /// </summary>
        public App()
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
        }

        /// <summary>
        /// Handles the UnhandledException event of the CurrentDomain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="UnhandledExceptionEventArgs"/> instance containing the event data.</param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Only reports; the runtime still ends the process after this event.
            TorlaVex.Analysis.AnalysisManager.ReportFormalException((Exception)e.ExceptionObject);
        }

        /// <summary>
        /// Handles the DispatcherUnhandledException event of the App control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DispatcherUnhandledExceptionEventArgs"/> instance containing the event data.</param>
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            TorlaVex.Analysis.AnalysisManager.ReportFormalException(e.Exception);
            // Marking it handled keeps the dispatcher and the app running after the report.
            e.Handled = true;
        }
    }
}
