using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Interop;

namespace CADViewer.Helper
{
    /// <summary>
    /// Receives files dropped from Explorer through the window's message hook (WM_DROPFILES), which
    /// also works when the program runs elevated and OLE drag and drop is blocked.
    /// </summary>
    public class ElevatedFileDropper
    {
        private const int WM_DROPFILES = 0x0233;
        private const int WM_COPYDATA = 0x004A;
        private const int WM_COPYGLOBALDATA = 0x0049;
        private const uint MSGFLT_ALLOW = 1;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ChangeWindowMessageFilterEx(IntPtr hWnd, uint msg, uint action, IntPtr changeInfo);
        [DllImport("shell32.dll")]
        private static extern void DragAcceptFiles(IntPtr hWnd, bool accept);
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern uint DragQueryFile(IntPtr hDrop, uint iFile, StringBuilder lpszFile, int cch);
        [DllImport("shell32.dll")]
        private static extern bool DragQueryPoint(IntPtr hDrop, out POINT lppt);
        [DllImport("shell32.dll")]
        private static extern void DragFinish(IntPtr hDrop);

        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        /// <summary>
        /// The window's source; set before AddHook.
        /// </summary>
        public HwndSource HwndSource { get; set; }

        /// <summary>
        /// Where the files were dropped, in device pixels of the window's client area.
        /// </summary>
        public Point DropPoint { get; private set; }

        /// <summary>
        /// The dropped files of the last drop, in Explorer's order.
        /// </summary>
        public List<string> DropFilePaths { get; } = new List<string>();

        /// <summary>
        /// Raised after a drop, once DropPoint and DropFilePaths hold it.
        /// </summary>
        public event EventHandler DragDrop;

        public void AddHook()
        {
            // Lets the drop messages through from a process with a lower integrity level.
            ChangeWindowMessageFilterEx(HwndSource.Handle, WM_DROPFILES, MSGFLT_ALLOW, IntPtr.Zero);
            ChangeWindowMessageFilterEx(HwndSource.Handle, WM_COPYDATA, MSGFLT_ALLOW, IntPtr.Zero);
            ChangeWindowMessageFilterEx(HwndSource.Handle, WM_COPYGLOBALDATA, MSGFLT_ALLOW, IntPtr.Zero);
            DragAcceptFiles(HwndSource.Handle, true);
            HwndSource.AddHook(WndProc);
        }

        public void RemoveHook()
        {
            HwndSource.RemoveHook(WndProc);
            DragAcceptFiles(HwndSource.Handle, false);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_DROPFILES)
            {
                DropFilePaths.Clear();
                uint count = DragQueryFile(wParam, 0xFFFFFFFF, null, 0);
                for (uint i = 0; i < count; i++)
                {
                    var path = new StringBuilder((int)DragQueryFile(wParam, i, null, 0) + 1);
                    DragQueryFile(wParam, i, path, path.Capacity);
                    DropFilePaths.Add(path.ToString());
                }
                DragQueryPoint(wParam, out POINT point);
                DropPoint = new Point(point.X, point.Y);
                DragFinish(wParam);
                handled = true;
                DragDrop?.Invoke(this, EventArgs.Empty);
            }
            return IntPtr.Zero;
        }
    }
}
