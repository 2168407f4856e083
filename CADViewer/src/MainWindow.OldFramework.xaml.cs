/*
 * Sets up the main window so that the user can drag it by its grid and drop a file onto it to
 * open. Drops are handled by an ElevatedFileDropper hooked into the window's native handle, not by
 * WPF's AllowDrop. The hook is added once that handle exists and is removed when the window
 * closes. The first dropped path goes to CADContentAreaVM.Current.OpenRecentFile, the same call
 * that command-line files reach through Program.OpenFile.
 */
using CADImport;
using CADViewer.Common.Utils;
using CADViewer.Helper;
using CADViewer.VM;
using CADViewer.ViewModel;
using TorlaVex.Analysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace CADViewer
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // Only handlers are registered here, because the native hook needs a window handle and
            // there is none before SourceInitialized.
            InitializeDragDropEvent();
        }

        /// <summary>
        /// 鼠标左键按下，窗体移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// 初始化拖拽文件事件
        /// </summary>
        private void InitializeDragDropEvent()
        {
            //1.自定义控件是否允许拖拽
            AllowDrop = false;
            // Starts at 1 and is replaced by the vertical device scale once the handle exists; at
            // 150% display scaling it becomes 1.5, so a drop reported at device Y 300 maps to 200.
            double scale = 1;
            ElevatedFileDropper dropper = new ElevatedFileDropper();
            //2.添加如消息处理函数的代码
            this.SourceInitialized += delegate
            {
                System.Windows.Interop.WindowInteropHelper hWndSource = new System.Windows.Interop.WindowInteropHelper(this);
                dropper.HwndSource = System.Windows.Interop.HwndSource.FromHwnd(hWndSource.Handle);
                scale = dropper.HwndSource.CompositionTarget.TransformToDevice.M22;
                dropper.AddHook();
            };

            //3.释放来自底层 Windows API 的本机资源
            this.Closing += async delegate
            {
                //回收资源
                dropper.RemoveHook();
            };

            //4.拖拽文件后执行底部事件
            dropper.DragDrop += delegate
            {
                Point dp = new Point(dropper.DropPoint.X / scale, dropper.DropPoint.Y / scale);
                //直接打开第一个受支持文件
                string filePath = dropper.DropFilePaths.FirstOrDefault();
                // An empty drop list gives null from FirstOrDefault, so nothing is opened.
                if (!string.IsNullOrEmpty(filePath))
                {
                    CADContentAreaVM.Current.OpenRecentFile(filePath);
                }
            };
        }
    }
}
