using System.CodeDom.Compiler;

namespace Windows.Win32.UI.WindowsAndMessaging
{
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
    public struct MSGBOXPARAMSW
    {
        public uint cbSize;
        public global::Windows.Win32.Foundation.HWND hwndOwner;
        public global::Windows.Win32.Foundation.HINSTANCE hInstance;
        public global::Windows.Win32.Foundation.PCWSTR lpszText;
        public global::Windows.Win32.Foundation.PCWSTR lpszCaption;
        public MESSAGEBOX_STYLE dwStyle;
        public global::Windows.Win32.Foundation.PCWSTR lpszIcon;
        public nuint dwContextHelpId;
        public global::Windows.Win32.UI.WindowsAndMessaging.MSGBOXCALLBACK lpfnMsgBoxCallback;
        public uint dwLanguageId;
    }
}
