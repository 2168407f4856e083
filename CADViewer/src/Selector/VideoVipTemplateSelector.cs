/*
 * Selects RecommendedTemplate for GoodItem entries whose GoodsInfo.Recommended flag is set, and
 * DefaultTemplate for every other item.
 */
using CADViewer.Pay.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace CADViewer.Selector
{
    public class VideoVipTemplateSelector : DataTemplateSelector
    {
        public DataTemplate RecommendedTemplate { get; set; }
        public DataTemplate DefaultTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // GoodsInfo is read without a null check, so every GoodItem passed in must carry one.
            if (item is GoodItem goodItem && goodItem.GoodsInfo.Recommended)
                return RecommendedTemplate;
            else
                return DefaultTemplate;
        }
    }
}
