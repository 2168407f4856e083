using System.Windows;

namespace CADViewer.Common.Helper
{
    public static class LanguageHelper
    {
        /// <summary>
        /// The string under key in the application's language dictionaries (Langs/*.xaml).
        /// </summary>
        public static string GetValue(string key)
        {
            return Application.Current.TryFindResource(key) as string;
        }
    }
}
