using CADViewer.Common.Model;
using CADViewer.Common.Utils;
using Microsoft.Win32;

namespace CADViewer.Common.Helper
{
    public static class PreviewHostHelper
    {
        /// <summary>
        /// The shellex key under which Explorer looks for a file type's preview handler.
        /// </summary>
        private const string PreviewHandlerKey = @"\shellex\{8895b1c6-b41f-4c1c-a562-0d564250836f}";

        /// <summary>
        /// Removes the app's Explorer preview for the supported file types.
        /// </summary>
        public static void CancelPreview()
        {
            foreach (var format in CadFileAssociation.SupportedFileFormats)
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\" + format + PreviewHandlerKey, false);
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\" + AppStartConfig.Current.ProgIdPrefix + format + PreviewHandlerKey, false);
            }
        }
    }
}
