/*
 * Code-behind for a window that only loads its XAML layout.
 */
using System.Windows;

namespace CADViewer.Pay.View;

/// <summary>
/// ContactUsView.xaml 的交互逻辑
/// </summary>
public partial class ContactUsView : Window
{
    public ContactUsView()
    {
        InitializeComponent();
    }
}
