/*
 * Chooses the item template for a goods list: a GoodItem whose GoodsInfo is marked Recommended
 * gets RecommendedTemplate, and anything else gets DefaultTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using CADViewer.Pay.ViewModel;

namespace CADViewer.Pay.Selectors;

public class VideoVipTemplateSelector : DataTemplateSelector
{
    // 推荐项的样式
    public DataTemplate RecommendedTemplate { get; set; }

    // 普通项的样式
    public DataTemplate DefaultTemplate { get; set; }

    // 样式选择逻辑
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        // 检查是否是推荐项
        if (item is GoodItem goodItem && goodItem.GoodsInfo.Recommended)
        {
            return RecommendedTemplate ;
        }
        // 返回默认样式
        return DefaultTemplate;
    }
}
