/*
 * Finds a window of this application to use as the active one: it asks Win32 for the foreground
 * window handle and matches it against Application.Current.Windows. If nothing matches, it falls
 * back to the first topmost window, then the last active one, then the main window. Exceptions are
 * swallowed, so callers get a window or null.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace CADViewer.Pay.Helper
{
    public static class ActiveWindowHelper
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        public static Window GetTopMostWindow()
        {
            try
            {
                var foreground = GetForegroundWindow();
                if (foreground == IntPtr.Zero)
                    return Fallback();

                // 从 Application.Current.Windows 里找前台窗口
                var win = Application.Current?.Windows
                          .OfType<Window>()
                          .FirstOrDefault(w =>
                          {
                              // A window whose handle has not been created has a zero handle and
                              // cannot match; a foreground window from another process matches
                              // nothing and leads to Fallback.
                              var hwnd = new WindowInteropHelper(w).Handle;
                              return hwnd == foreground;
                          });

                return win ?? Fallback();
            }
            catch
            {
                return Fallback();
            }
        }

        private static Window Fallback()
        {

            try
            {
                // Without an Application every step of the chain is null, so the result is null.
                return Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.Topmost)
                    ?? Application.Current?.Windows.OfType<Window>().LastOrDefault(w => w.IsActive)
                    ?? Application.Current?.MainWindow;
            }
            catch { return null; }
        }
    }
}
