/*
 * Reports every unhandled exception, from the UI dispatcher or from any other thread, through
 * EventTrack, turns on developer logging at startup, and posts an "AppExit" message on the
 * view-model channel as the application shuts down.
 */
using CADViewer.Common.Analysis;
using CADViewer.Helper;
using CADViewer.Pay;
using Torlavex.AppBase;
using System;
using System.Security.Principal;
using System.Windows;

namespace CADViewer
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // Hook the exception handler
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            // Marks the dispatcher case as handled, so a UI-thread exception is reported and the
            // app keeps running; the AppDomain handler above cannot stop the process from ending.
            this.DispatcherUnhandledException += App_DispatcherUnhandledException;

            // 启用开发者日志记录
            AppManager.Current.EnableDevLogs();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var ex = (Exception)e.ExceptionObject;
            EventTrack.SendExceptionEvent(ex);
        }

        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            EventTrack.SendExceptionEvent(e.Exception);
            e.Handled = true;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // The send is not awaited, so base.OnExit runs straight away.
            ViewModelLocator.Instance.Channel.SendAsync("AppExit");
            base.OnExit(e);
        }
    }
}
