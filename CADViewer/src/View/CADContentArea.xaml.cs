/*
 * Code-behind for the document tab area. When the main window closes, it deletes the per-user SHX
 * directory and replays each tab trigger's Closing command so that tab data is stored. Any failure
 * is swallowed so that the close goes ahead. WindowsFormsHost elements for 2D tabs receive the
 * engine control from their data context on load and on rebinding. The 3D tree selection is pushed
 * into the 3D item, and toolbars lose their overflow area and border margin.
 */
using CADViewer.Common.Model;
using CADViewer.Model;
using CADViewer.Utils;
using CADViewer.ViewModel;
using HandyControl.Controls;
using HandyControl.Data;
using HandyControl.Interactivity;
using Microsoft.Win32;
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
            // The control subscribes to whichever window is Application.Current.MainWindow at
            // construction, so it must be created after that window exists.
            Application.Current.MainWindow.Closing += MainWindow_Closing;
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                //主窗体关闭后，删除shx目录及文件；目录不存在或被占用时照样保存各选项卡
                try
                {
                    Directory.Delete(AppStartConfig.Current.UserDataSHXDirectory, true);
                }
                catch (Exception)
                {
                }
                if (tabItems.Items.Count > 0)
                {
                    //!!!!!!!!!!手动触发当前选项卡的关闭事件进行数据存储!!!!!!!!!!!!!!!
                    foreach (HandyControl.Interactivity.TriggerBase item in Interaction.GetTriggers(tabItems))
                    {
                        // Only RoutedEventTriggers bound to TabItem.ClosingEvent count, and only
                        // the first action of each, and only when that action is an
                        // EventToCommand.
                        var trigger = item as RoutedEventTrigger;
                        if (trigger != null && trigger.RoutedEvent == HandyControl.Controls.TabItem.ClosingEvent)
                        {
                            var eventToCommand = trigger.Actions.FirstOrDefault() as EventToCommand;
                            if (eventToCommand != null)
                            {
                                // The command gets these args as its parameter, with tabItems as
                                // the source and with Cancel and Handled already set to true.
                                CancelRoutedEventArgs closingArgs = new CancelRoutedEventArgs(HandyControl.Controls.TabItem.ClosingEvent, tabItems) { Cancel = true, Handled = true };
                                eventToCommand.Command?.Execute(closingArgs);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Puts the 2D tab's engine control into the tab's host; the tab control reuses the host
        /// when another tab is selected.
        /// </summary>
        private void Host_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast throws unless the handler is attached to a WindowsFormsHost.
            var host = (System.Windows.Forms.Integration.WindowsFormsHost)sender;
            // Any other data context, including null, leaves the host with no child.
            host.Child = host.DataContext switch
            {
                CADImageItem item => item.CADEditor,
                CADViewerXItem item => item.CADEditor,
                _ => null,
            };
        }

        private void Host_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The tab control reuses the host, so rebinding runs the same assignment and shows the
            // newly selected tab's engine control; the event args are not needed.
            Host_Loaded(sender, null);
        }

        private void Tree3D_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (((FrameworkElement)sender).DataContext is CAD3DImageItem item)
            {
                // A selection that is not a Tree3DItem, including a cleared selection, sets the
                // property to null.
                item.SelectTree3DItem = e.NewValue as Tree3DItem;
            }
        }

        private void ToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            var toolbar = sender as ToolBar;
            // Both template parts are looked up by name, and each change is skipped when the
            // template lacks that part.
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
