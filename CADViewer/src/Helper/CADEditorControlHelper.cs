using System.Linq;
using System.Windows.Forms;
using CADImport.CADImportControls;

namespace CADViewer.Helper
{
    public static class CADEditorControlHelper
    {
        /// <summary>
        /// Clicks the editor's tools-panel button of that name (e.g. "tlbLine"), which picks its
        /// creator tool; the panel itself stays hidden.
        /// </summary>
        public static void SetCreatorType(string toolName, CADEditorControl editor)
        {
            foreach (var toolStrip in editor.Controls.OfType<ToolStrip>())
            {
                foreach (var item in toolStrip.Items.Find(toolName, true))
                {
                    item.PerformClick();
                }
            }
        }
    }
}
