/*
 * Exposes a static call that accepts a code, a close-notice flag and an optional owner window,
 * then returns without using them.
 */
using System.Windows;

namespace CADViewer.Common.Utils
{
    public class AdsUtil
    {
        public static void DisplayAds(string code,bool showCloseNotice=false, Window ownerWindow = null)
        {
        }
    }
}
