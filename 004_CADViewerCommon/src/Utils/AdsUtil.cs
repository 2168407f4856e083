using System.Windows;

namespace CADViewer.Common.Utils
{
    public class AdsUtil
    {
        public static void DisplayAds(string code,bool attachToWindow=false, Window window = null)
        {
        }
    }
}
