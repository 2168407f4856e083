using System.CodeDom.Compiler;

namespace Windows.Win32.UI.WindowsAndMessaging
{
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
    public struct GUITHREADINFO
    {
        public uint cbSize;
        public GUITHREADINFO_FLAGS flags;
        public global::Windows.Win32.Foundation.HWND hwndActive;
        public global::Windows.Win32.Foundation.HWND hwndFocus;
        public global::Windows.Win32.Foundation.HWND hwndCapture;
        public global::Windows.Win32.Foundation.HWND hwndMenuOwner;
        public global::Windows.Win32.Foundation.HWND hwndMoveSize;
        public global::Windows.Win32.Foundation.HWND hwndCaret;
        public global::Windows.Win32.Foundation.RECT rcCaret;
    }
}
