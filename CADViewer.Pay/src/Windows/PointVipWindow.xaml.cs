/*
 * Code-behind for a window that only loads its XAML layout.
 */
namespace CADViewer.Pay.Windows;

/// <summary>
/// PointVipWindow.xaml 的交互逻辑
/// </summary>
public partial class PointVipWindow : System.Windows.Window
{
    public PointVipWindow()
    {
        InitializeComponent();
    }
}
