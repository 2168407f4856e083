/*
 * Sizes the main window to the largest 16:9 rectangle within 90% of the primary work area and
 * centres it there. It also lets the user drag the window by its grid. Dropped files come in
 * through an ElevatedFileDropper window-message hook, not WPF drop events. The hook is attached
 * once the native handle exists and removed when the window closes. The first dropped path goes to
 * the content-area view model to be opened.
 */
using CADViewer.Helper;
using CADViewer.Pay;
using CADViewer.ViewModel;
using System.CodeDom;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using MessageBox = System.Windows.MessageBox;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.ScrollBar;
using WindowStartupLocation = System.Windows.WindowStartupLocation;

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
            InitializeDragDropEvent();
            // 获取主屏幕工作区的大小
            var area = SystemParameters.WorkArea;
            double maxWidth = area.Width * 0.9;
            double maxHeight = area.Height * 0.9;

            // 定义窗口的长高比
            double ratio = 16 / 9.0;

            // 根据定义的长高比计算窗口的最佳尺寸
            double bestWidth, bestHeight;

            // For example, a 1920x1040 work area gives a 1728x936 limit, and 1728/936 ≈ 1.85 >
            // 1.78, so height is the limit: 936 high and 1664 wide.
            if (maxWidth / maxHeight > ratio)
            {
                bestHeight = maxHeight;
                bestWidth = bestHeight * ratio;
            }
            else
            {
                bestWidth = maxWidth;
                bestHeight = bestWidth / ratio;
            }

            // 设置窗口的宽度和高度
            this.Width = bestWidth;
            this.Height = bestHeight;

            // 设置窗口位置为屏幕中心
            this.Left = (area.Width - bestWidth) / 2 + area.Left;
            // Adding area.Left/Top keeps the window centred when a taskbar on the left or top
            // shifts the work area.
            this.Top = (area.Height - bestHeight) / 2 + area.Top;
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so it is checked first.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void InitializeDragDropEvent()
        {
            // WPF's own drop handling stays off; files arrive through the dropper's hook instead.
            this.AllowDrop = false;
            // The closures below capture this value; it stays 1 until SourceInitialized reads the
            // real DPI factor.
            double scale = 1;
            ElevatedFileDropper dropper = new ();
            // The HWND, and with it the HwndSource, only exists from SourceInitialized onwards, so
            // the hook is attached here.
            this.SourceInitialized += (sender, e) =>
            {
                var interopHelper = new WindowInteropHelper(this);
                dropper.HwndSource = HwndSource.FromHwnd(interopHelper.Handle);
                // M22 is the vertical device scale, such as 1.5 at 144 DPI; the drop handler
                // divides both axes by it.
                scale = dropper.HwndSource.CompositionTarget.TransformToDevice.M22;
                dropper.AddHook();
            };

            this.Closing += async (sender, e) =>
            {
                // Both hooks are released on Closing, while the handle is still valid.
                dropper.RemoveHook();
                HookHelper.StopHook();
            };
            dropper.DragDrop += (sender, e) =>
            {
                // Converts the drop point from device pixels to device-independent units; for
                // example, X 300 at scale 1.5 becomes 200.
                Point point = new Point(dropper.DropPoint.X / scale, dropper.DropPoint.Y / scale);

                // Only the first path is used; an empty drop yields null and nothing is opened.
                var filePath = dropper.DropFilePaths.FirstOrDefault();
                if (!string.IsNullOrEmpty(filePath))
                {
                    CADContentAreaVM.Current.ExecuteOpenFileAsync(filePath, "DropOpenFile");
                }
            };
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
