/*
 * Brings a window to the front: each method runs on the UI thread through Dispatcher.Invoke, which
 * blocks the caller until done, restores the window with ShowWindowAsync using 1 (SW_SHOWNORMAL),
 * and then asks Windows to give it focus.
 */
using CADViewer.Common.Analysis;
using CADViewer.Properties;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Animation;

namespace CADViewer.Utils
{
    public class TopMostTool
    {
        [DllImport("User32.dll")] public static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("user32.dll")] public static extern int SetForegroundWindow(IntPtr hWnd);

        public static void TopMostWindows()
        {
            Application.Current?.Dispatcher.Invoke(() =>
            {
                if (Application.Current?.MainWindow != null)
                {
                    // Showing a hidden main window first makes sure it has a window handle before
                    // the handle is taken.
                    if (!Application.Current.MainWindow.IsVisible)
                        Application.Current.MainWindow.Show();

                    IntPtr hWnd = new WindowInteropHelper(Application.Current.MainWindow).Handle;
                    ShowWindowAsync(hWnd, 1);   //显示
                    SetForegroundWindow(hWnd);  //设置已显示的窗口为焦点
                }
            });
        }

        /// <summary>
        /// 窗口置顶
        /// </summary>
        /// <param name="window"></param>
        public static void TopMostWindows(Window window)
        {
            Application.Current?.Dispatcher.Invoke(() =>
            {
                // This overload does not show the window, so a window that has never been shown
                // has no handle and the calls receive a zero handle.
                if (window != null)
                {
                    IntPtr hWnd = new WindowInteropHelper(window).Handle;
                    ShowWindowAsync(hWnd, 1);   //显示
                    SetForegroundWindow(hWnd);  //设置已显示的窗口为焦点
                }
            });
        }
    }
}
