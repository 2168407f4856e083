/*
 * Picks CAD3DTemplate for a CAD3DImageItem whose lowercased file extension appears in
 * CadFileAssociation.Supported3DFileFormats, and DefaultTemplate for anything else.
 */
using CADViewer.Common.Utils;
using CADViewer.Model;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace CADViewer.Selector
{
    public class FileTypeTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CAD3DTemplate { get; set; }
        public DataTemplate DefaultTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The extension keeps its leading dot, so "Part.STEP" is looked up as ".step". A null
            // FilePath makes GetExtension return null, and ToLower on that throws.
            if (item is CAD3DImageItem cad3DImageItem && CadFileAssociation.Supported3DFileFormats.Contains(Path.GetExtension(cad3DImageItem.FilePath).ToLower()))
            {
                return CAD3DTemplate;
            }
            else
                return DefaultTemplate;
        }
    }
}
