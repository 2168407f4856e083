using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace CADViewer.Common.Helper
{
    /// <summary>
    /// Per-user file associations under HKEY_CURRENT_USER\Software\Classes: the extension names its
    /// ProgId, the ProgId holds the icon and the open command.
    /// </summary>
    public static class CADFileAssociationHelper
    {
        private const string ClassesPath = @"Software\Classes\";
        private const string UserChoicePath = @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\{0}\UserChoice";

        public static void SetAssociation(string extension, string progId, string description, string openCommand, string iconPath)
        {
            using (var progIdKey = Registry.CurrentUser.CreateSubKey(ClassesPath + progId))
            {
                if (description != null) progIdKey.SetValue(null, description);
                using (var iconKey = progIdKey.CreateSubKey("DefaultIcon"))
                {
                    iconKey.SetValue(null, iconPath);
                }
                using (var commandKey = progIdKey.CreateSubKey(@"shell\open\command"))
                {
                    commandKey.SetValue(null, openCommand);
                }
            }
            using (var extKey = Registry.CurrentUser.CreateSubKey(ClassesPath + extension))
            {
                extKey.SetValue(null, progId);
            }
        }

        public static void CancelAssociation(string extension, string progId)
        {
            using (var extKey = Registry.CurrentUser.OpenSubKey(ClassesPath + extension, true))
            {
                if (extKey != null && progId.Equals(extKey.GetValue(null) as string, StringComparison.OrdinalIgnoreCase))
                {
                    extKey.DeleteValue("", false);
                }
            }
            Registry.CurrentUser.DeleteSubKeyTree(ClassesPath + progId, false);
        }

        /// <summary>
        /// True when the extension opens with progId: the user's choice in Explorer where there is one,
        /// else the extension's class.
        /// </summary>
        public static bool IsAssociated(string extension, string progId)
        {
            using (var choiceKey = Registry.CurrentUser.OpenSubKey(string.Format(UserChoicePath, extension)))
            {
                var choice = choiceKey?.GetValue("ProgId") as string;
                if (choice != null) return progId.Equals(choice, StringComparison.OrdinalIgnoreCase);
            }
            using (var extKey = Registry.CurrentUser.OpenSubKey(ClassesPath + extension))
            {
                return progId.Equals(extKey?.GetValue(null) as string, StringComparison.OrdinalIgnoreCase);
            }
        }

        [DllImport("shell32.dll")]
        private static extern void SHChangeNotify(int wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);

        private const int SHCNE_ASSOCCHANGED = 0x08000000;
        private const uint SHCNF_IDLIST = 0x0000;

        /// <summary>
        /// Tells Explorer that associations changed, so it redraws the file icons.
        /// </summary>
        public static void FlushIcons()
        {
            SHChangeNotify(SHCNE_ASSOCCHANGED, SHCNF_IDLIST, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
