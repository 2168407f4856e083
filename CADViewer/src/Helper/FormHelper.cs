using System.Windows.Forms;

namespace CADViewer.Helper
{
    public static class FormHelper
    {
        /// <summary>
        /// Gives a WinForms dialog the size asked for, centred on the screen.
        /// </summary>
        public static void SetFormInfo(Form form, int width, int height)
        {
            if (form == null)
            {
                return;
            }
            form.Size = new System.Drawing.Size(width, height);
            form.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
