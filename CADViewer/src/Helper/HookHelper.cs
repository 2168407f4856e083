using System;
using System.Runtime.InteropServices;

namespace CADViewer.Helper
{
    /// <summary>
    /// The main window's Windows hook; StopHook releases it when the window closes. No code in this
    /// repository installs one, so StopHook finds nothing to release.
    /// </summary>
    public static class HookHelper
    {
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnhookWindowsHookEx(IntPtr hhk);

        private static IntPtr _hookId = IntPtr.Zero;

        public static void StopHook()
        {
            if (_hookId != IntPtr.Zero)
            {
                UnhookWindowsHookEx(_hookId);
                _hookId = IntPtr.Zero;
            }
        }
    }
}
