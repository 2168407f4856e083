using System.CodeDom.Compiler;

namespace Windows.Win32.UI.WindowsAndMessaging
{
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
    public struct ICONINFOEXW
    {
        public uint cbSize;
        public global::Windows.Win32.Foundation.BOOL fIcon;
        public uint xHotspot;
        public uint yHotspot;
        public global::Windows.Win32.Graphics.Gdi.HBITMAP hbmMask;
        public global::Windows.Win32.Graphics.Gdi.HBITMAP hbmColor;
        public ushort wResID;
        public __char_260 szModName;
        public __char_260 szResName;
    }
}
