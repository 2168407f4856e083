using System.CodeDom.Compiler;

namespace Windows.Win32.UI.WindowsAndMessaging
{
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
    public struct MENUITEMINFOW
    {
        public uint cbSize;
        public MENU_ITEM_MASK fMask;
        public MENU_ITEM_TYPE fType;
        public MENU_ITEM_STATE fState;
        public uint wID;
        public global::Windows.Win32.UI.WindowsAndMessaging.HMENU hSubMenu;
        public global::Windows.Win32.Graphics.Gdi.HBITMAP hbmpChecked;
        public global::Windows.Win32.Graphics.Gdi.HBITMAP hbmpUnchecked;
        public nuint dwItemData;
        public global::Windows.Win32.Foundation.PWSTR dwTypeData;
        public uint cch;
        public global::Windows.Win32.Graphics.Gdi.HBITMAP hbmpItem;
    }
}
