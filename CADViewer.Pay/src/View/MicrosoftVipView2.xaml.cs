/*
 * Code-behind for a WPF window whose constructor only builds the content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace CADViewer.Pay.View
{
    /// <summary>
    /// MicrosoftVipView2.xaml 的交互逻辑
    /// </summary>
    public partial class MicrosoftVipView2 : Window
    {
        public MicrosoftVipView2()
        {
            InitializeComponent();
        }
    }
}
