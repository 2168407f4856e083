/*
 * Reads the user name and domain of the session attached to the physical console through the
 * Terminal Services API, so the code can learn who is logged on there. Each query gets the console
 * session id and asks for one piece of session information into a buffer the API allocates. It
 * copies that buffer into a managed string and frees it with WTSFreeMemory. The user-name query
 * throws when there is no session or the query fails, while the domain query yields an empty
 * string instead.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace CADViewer.Common
{
    public class UserAppDataHelper
    {
        [DllImport("wtsapi32.dll", SetLastError = true)]
        private static extern bool WTSQuerySessionInformation(
            IntPtr hServer,
            uint sessionId,
            WTS_INFO_CLASS wtsInfoClass,
            out IntPtr ppBuffer,
            out uint pBytesReturned);
        
        [DllImport("wtsapi32.dll", SetLastError = true)]
        private static extern void WTSFreeMemory(IntPtr pMemory);

        [DllImport("kernel32.dll")]
        private static extern uint WTSGetActiveConsoleSessionId();

        private enum WTS_INFO_CLASS
        {
            WTSUserName = 5,
            WTSDomainName = 7,
        }
        /// <summary>
        /// 获取当前会话用户名
        /// </summary>
        public static string GetInteractiveUserName()
        {
            uint sessionId = WTSGetActiveConsoleSessionId();
            // WTSGetActiveConsoleSessionId returns 0xFFFFFFFF when no session is attached to the
            // console.
            if (sessionId == uint.MaxValue)
                throw new InvalidOperationException("无活跃用户会话（用户未登录或已锁屏注销）");

            if (!WTSQuerySessionInformation(IntPtr.Zero, sessionId, WTS_INFO_CLASS.WTSUserName,
                out IntPtr pBuffer, out uint bytesReturned))
            {
                int error = Marshal.GetLastWin32Error();
                throw new Win32Exception(error, $"WTSQuerySessionInformation 失败 (SessionId={sessionId})");
            }

            try
            {
                string username = Marshal.PtrToStringAnsi(pBuffer);
                // An empty name becomes "Unknown" rather than an empty string.
                return string.IsNullOrEmpty(username) ? "Unknown" : username;
            }
            finally
            {
                WTSFreeMemory(pBuffer);
            }
        }

        /// <summary>
        /// 获取当前会话用户：域\用户名
        /// </summary>
        public static string GetInteractiveUserDomainAndName()
        {
            var user = GetInteractiveUserName();
            var domain = GetInteractiveUserDomain();
            // Example: domain "D" and user "U" give "D\U", and an empty domain gives just "U".
            // Because the user name is read first, a missing session throws before the domain is
            // ever queried.
            return string.IsNullOrEmpty(domain) ? user : domain + "\\" + user;
        }
        private static string GetInteractiveUserDomain()
        {
            uint sessionId = WTSGetActiveConsoleSessionId();
            if (sessionId == uint.MaxValue)
                return "";
            
            if (!WTSQuerySessionInformation(IntPtr.Zero, sessionId, WTS_INFO_CLASS.WTSDomainName,
                out IntPtr pBuffer, out uint bytesReturned))
            {
                WTSFreeMemory(pBuffer);
                return "";
            }

            try
            {
                return Marshal.PtrToStringAnsi(pBuffer) ?? "";
            }
            finally
            {
                WTSFreeMemory(pBuffer);
            }
        }
    }
}
