using System;
using System.Runtime.InteropServices;
using CADViewer.Common.Model;

namespace CADViewer.Common.Utils
{
    /// <summary>
    /// Tells the app's other processes that the user or the VIP state changed: each event is a window
    /// message registered under the package name and posted to every top-level window, so any process
    /// of the app may listen for it without knowing who sends.
    /// </summary>
    public static class ProcessCommunicationManage
    {
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern uint RegisterWindowMessage(string lpString);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        private static readonly IntPtr HWND_BROADCAST = new IntPtr(0xffff);

        public static void NotifyUserLoginEvent() => Notify("UserLogin");

        public static void NotifyUserLogoutEvent() => Notify("UserLogout");

        public static void NotifyUpdateVipStatus() => Notify("UpdateVipStatus");

        private static void Notify(string eventName)
        {
            var message = RegisterWindowMessage(AppStartConfig.Current.PackageName + "." + eventName);
            PostMessage(HWND_BROADCAST, message, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
