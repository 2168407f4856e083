/*
 * Chooses GroupedTemplate for items whose runtime type name is exactly CollectionViewGroup, and
 * NonGroupedTemplate for every other item, null included.
 */
using System.Windows;
using System.Windows.Controls;

namespace CADViewer.Selector
{
    internal class DataGridTemplateSelector : DataTemplateSelector
    {
        public DataTemplate GroupedTemplate { get; set; }
        public DataTemplate NonGroupedTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Type.Name is compared exactly, so a group of a differently named subclass gets
            // NonGroupedTemplate.
            if (item != null && item.GetType().Name == "CollectionViewGroup")
            {
                return GroupedTemplate;
            }
            else
                return NonGroupedTemplate;
        }
    }
}
