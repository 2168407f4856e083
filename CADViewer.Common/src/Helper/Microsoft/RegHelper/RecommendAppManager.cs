using System;
using System.IO;
using System.Linq;
using CADViewer.Common.Model;
using CADViewer.Common.Utils;
using Microsoft.Win32;

namespace CADViewer.Common.Helper.Microsoft.RegHelper
{
    /// <summary>
    /// Where the app may not take the default (the Microsoft Store), it is listed as a recommended app
    /// in each extension's "Open with" list (HKEY_CURRENT_USER\Software\Classes\&lt;ext&gt;\OpenWithProgids).
    /// </summary>
    public static class RecommendAppManager
    {
        private const string ClassesPath = @"Software\Classes\";

        private static string ProgId(string extension) => AppStartConfig.Current.ProgIdPrefix + extension;

        public static bool IsNeedToSetRecommendAppForSuggestExts()
        {
            return CadFileAssociation.FileAssociationFormats.Any(ext =>
            {
                using (var key = Registry.CurrentUser.OpenSubKey(ClassesPath + ext + @"\OpenWithProgids"))
                {
                    return key?.GetValue(ProgId(ext)) == null;
                }
            });
        }

        public static void SetRecommendAppForSuggestExts()
        {
            SetRecommendAppForExts(CadFileAssociation.FileAssociationFormats.ToArray());
        }

        public static bool SetRecommendAppForExts(string[] exts)
        {
            var open = $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CADViewer.exe")}\" \"%1\"";
            foreach (var ext in exts)
            {
                using (var command = Registry.CurrentUser.CreateSubKey(ClassesPath + ProgId(ext) + @"\shell\open\command"))
                {
                    command.SetValue(null, open);
                }
                using (var openWith = Registry.CurrentUser.CreateSubKey(ClassesPath + ext + @"\OpenWithProgids"))
                {
                    openWith.SetValue(ProgId(ext), "");
                }
            }
            return true;
        }

        public static bool ResetRecommendAppForExts(string[] exts)
        {
            foreach (var ext in exts)
            {
                using (var openWith = Registry.CurrentUser.OpenSubKey(ClassesPath + ext + @"\OpenWithProgids", true))
                {
                    openWith?.DeleteValue(ProgId(ext), false);
                }
            }
            return true;
        }
    }
}
