using CADViewer.Common.Model;
using CADViewer.Model;
using CADViewer.Utils;
using CADViewer.VM;
using CADViewer.ViewModel;
using HandyControl.Controls;
using HandyControl.Data;
using HandyControl.Interactivity;
using Microsoft.Win32;
using TorlaVex.Common;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CADViewer.View
{
    /// <summary>
    /// CADContentArea.xaml 的交互逻辑
    /// </summary>
    public partial class CADContentArea : UserControl
    {
        /// <summary>
        /// constructor.
        /// </summary>
        public CADContentArea()
        {
            this.InitializeComponent();
            // Application.Current.MainWindow must already be set when this control is created.
            Application.Current.MainWindow.Closing += MainWindow_Closing;
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                //主窗体关闭后，删除shx目录及文件
                Directory.Delete(AppInfo.Current.UserDataSHXDirectory, true);
                // With no open tabs there is nothing to save.
                if (tabItems.Items.Count > 0)
                {
                    //!!!!!!!!!!手动触发当前选项卡的关闭事件进行数据存储!!!!!!!!!!!!!!!
                    foreach (HandyControl.Interactivity.TriggerBase item in Interaction.GetTriggers(tabItems))
                    {
                        var tri = item as RoutedEventTrigger;
                        if (tri != null && tri.RoutedEvent == HandyControl.Controls.TabItem.ClosingEvent)
                        {
                            var e2c = tri.Actions.FirstOrDefault() as EventToCommand;
                            if (e2c != null)
                            {
                                // The source is the TabControl, not a TabItem, and the args arrive
                                // already cancelled and handled.
                                CancelRoutedEventArgs routedEventargs = new CancelRoutedEventArgs(HandyControl.Controls.TabItem.ClosingEvent, tabItems) { Cancel = true, Handled = true };
                                e2c.Command?.Execute(routedEventargs);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void ToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            var toolbar = sender as ToolBar;
            // Collapses the overflow part and zeroes the panel margin in the default ToolBar
            // template; a template lacking these named parts is left unchanged.
            if (toolbar.Template.FindName("OverflowGrid", toolbar) is FrameworkElement overflowGrid)
            {
                overflowGrid.Visibility = Visibility.Collapsed;
            }

            if (toolbar.Template.FindName("MainPanelBorder", toolbar) is FrameworkElement mainPanelBorder)
            {
                mainPanelBorder.Margin = new Thickness(0);
            }
        }

    }
}
