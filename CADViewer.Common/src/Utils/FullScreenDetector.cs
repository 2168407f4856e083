/*
 * Decides whether the current foreground window covers its whole monitor, using three layers that
 * can each rule it out. First, the window rectangle must match the monitor rectangle within one
 * pixel. Second, the client area must match the window within two pixels. Finally, the result
 * depends on whether attaching the input of the shell window's thread to the foreground window's
 * thread fails with ERROR_INVALID_PARAMETER. Any failed Win32 query along the way yields false.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CADViewer.Common.Utils
{
    public static class FullScreenDetector
    {
        #region Win32 API声明

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        private static extern bool GetClientRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, uint dwFlags);

        [DllImport("user32.dll")]
        private static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool AttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach);

        [DllImport("kernel32.dll")]
        private static extern uint GetLastError();

        [DllImport("user32.dll")]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref RECT pvParam, uint fWinIni);

        [DllImport("user32.dll")]
        private static extern IntPtr WindowFromPoint(POINT pt);

        #endregion

        #region 常量和结构体定义

        /// <summary>
        /// Makes MonitorFromWindow return the closest monitor rather than no handle when the window
        /// lies off every display.
        /// </summary>
        private const uint MONITOR_DEFAULTTONEAREST = 0x00000002;
        private const uint ERROR_INVALID_PARAMETER = 87;

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left, Top, Right, Bottom;

            /// <summary>
            /// FromLTRB turns the right and bottom edges into width and height; for example, Left 0
            /// and Right 1920 give Width 1920.
            /// </summary>
            public Rectangle ToRectangle()
            {
                return Rectangle.FromLTRB(Left, Top, Right, Bottom);
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct MONITORINFO
        {
            public uint cbSize;
            public RECT rcMonitor;
            public RECT rcWork;
            public uint dwFlags;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        #endregion

        public static bool IsFullScreen()
        {
            IntPtr hWnd = GetForegroundWindow();
            if (hWnd == IntPtr.Zero) return false;

            // 获取窗口矩形
            if (!GetWindowRect(hWnd, out RECT windowRect)) return false;
            var windowBounds = windowRect.ToRectangle();

            // 获取窗口所在显示器信息
            IntPtr hMonitor = MonitorFromWindow(hWnd, MONITOR_DEFAULTTONEAREST);
            if (hMonitor == IntPtr.Zero) return false;

            // GetMonitorInfo requires cbSize to be set to the structure's size before the call.
            var monitorInfo = new MONITORINFO
            {
                cbSize = (uint)Marshal.SizeOf(typeof(MONITORINFO))
            };

            if (!GetMonitorInfo(hMonitor, ref monitorInfo)) return false;
            var monitorBounds = monitorInfo.rcMonitor.ToRectangle();

            // 第1层：基础尺寸检测（允许1像素误差）
            bool baseMatch =
                Math.Abs(windowBounds.Width - monitorBounds.Width) <= 1 &&
                Math.Abs(windowBounds.Height - monitorBounds.Height) <= 1 &&
                Math.Abs(windowBounds.X - monitorBounds.X) <= 1 &&
                Math.Abs(windowBounds.Y - monitorBounds.Y) <= 1;

            // Example: a window at (-1, 0) sized 1921 by 1080 on a 1920 by 1080 monitor at (0, 0)
            // passes. A window that leaves room for a taskbar is shorter than the monitor and
            // fails here.
            if (!baseMatch) return false;

            // 第2层：客户区空间验证
            if (GetClientRect(hWnd, out RECT clientRect))
            {
                var clientBounds = clientRect.ToRectangle();
                // A window with a title bar or thick borders has a client area clearly smaller
                // than its frame. For example, a 30-pixel caption makes the heights differ by 30
                // and rules it out. If GetClientRect fails, this layer is skipped.
                bool clientMatch =
                    Math.Abs(clientBounds.Width - windowBounds.Width) <= 2 &&
                    Math.Abs(clientBounds.Height - windowBounds.Height) <= 2;

                if (!clientMatch) return false;
            }

            // 第3层：进程上下文验证
            uint shellPid;
            uint shellTid = GetWindowThreadProcessId(GetShellWindow(), out shellPid);
            uint windowTid = GetWindowThreadProcessId(hWnd, out shellPid);

            // A foreground window running on the same thread as the shell window is treated as not
            // full screen.
            if (shellTid == windowTid) return false; // 同一线程排除

            bool attachResult = AttachThreadInput(shellTid, windowTid, true);
            // GetLastWin32Error holds the attach error here because the import sets SetLastError.
            uint lastError = attachResult ? 0 : (uint)Marshal.GetLastWin32Error();

            // A successful attach is undone at once so the two threads' input stays separate.
            if (attachResult)
                AttachThreadInput(shellTid, windowTid, false);

            // Only a failed attach with ERROR_INVALID_PARAMETER counts as full screen; a
            // successful attach or any other error gives false.
            return lastError == ERROR_INVALID_PARAMETER;
        }

        /// <summary>
        /// Takes the point 10 pixels inside the top-left corner of the rectangle
        /// SystemParametersInfo returns for the action code passed, and returns the window under
        /// that point. It returns IntPtr.Zero if the call fails or throws.
        /// </summary>
        private static IntPtr GetShellWindow()
        {
            try
            {
                // 传统桌面方式获取Shell窗口
                RECT desktopRect = new RECT();
                if (SystemParametersInfo(48, 0, ref desktopRect, 0))
                {
                    return WindowFromPoint(new POINT
                    {
                        X = desktopRect.Left + 10,
                        Y = desktopRect.Top + 10
                    });
                }
            }
            catch { }

            return IntPtr.Zero;
        }
    }
}
