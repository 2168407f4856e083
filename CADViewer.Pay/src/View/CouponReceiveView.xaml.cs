/*
 * Code-behind for a user control that forwards its Loaded event to its view model.
 */
using CADViewer.Common.Mvvm;
using System.Windows;
using System.Windows.Controls;

namespace CADViewer.Pay.View;

/// <summary>
/// CouponReceiveView.xaml 的交互逻辑
/// </summary>
public partial class CouponReceiveView : UserControl
{
    public CouponReceiveView()
    {
        InitializeComponent();
        // The XAML must already have set a ViewModelBase as DataContext here, or the cast gives
        // null and subscribing throws.
        Loaded += (this.DataContext as ViewModelBase).Loaded;
    }
}
