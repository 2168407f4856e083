using System;

namespace CADViewer.Common.Helper
{
    public static class SystemHelper
    {
        /// <summary>
        /// Windows 7 is NT 6.1.
        /// </summary>
        public static bool IsWindows7()
        {
            var os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version.Major == 6 && os.Version.Minor == 1;
        }
    }
}
