/*
 * Code-behind for a user control that loads its XAML and hides its countdown element when the
 * start config reports the Mac platform.
 */
using CADViewer.Common.Model;
using Torlavex.Models.App;
using System.Windows;
using System.Windows.Controls;

namespace CADViewer.Pay.View;

/// <summary>
/// LimitedTimeDiscountView.xaml 的交互逻辑
/// </summary>
public partial class LimitedTimeDiscountView : UserControl
{
    public LimitedTimeDiscountView()
    {
        InitializeComponent();
        // Hidden keeps the element's layout space, unlike Collapsed.
        if (AppStartConfig.Current.Platform == PublishPlatform.Mac) countDown.Visibility = Visibility.Hidden;
    }
}
