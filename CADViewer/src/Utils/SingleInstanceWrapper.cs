/*
 * Makes the process single-instance: the first launch raises Startup, and later launches hand
 * their arguments to it as StartupNextInstance.
 */
using CADViewer.Common.Model;
using CADViewer.ViewModel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.ApplicationServices;
using System.Media;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Application = System.Windows.Application;





namespace CADViewer.Utils
{
    /// <summary>
    /// 注册单实例
    /// </summary>
    public class SingleInstanceWrapper : WindowsFormsApplicationBase
    {
        public SingleInstanceWrapper()
        {
            //开启单实例
            this.IsSingleInstance = true;
        }

        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs e)
        {
            // Raises Startup, whose handler runs the WPF application and returns only after it
            // exits.
            base.OnStartup(e);
            // False skips the base class's Windows Forms message loop.
            return false; // 返回 false 表示不再继续启动流程
        }
    }
}
