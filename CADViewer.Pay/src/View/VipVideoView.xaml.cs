/*
 * Code-behind for a WPF window whose only code is a constructor that loads its XAML-declared
 * content.
 */
using System.Runtime.Remoting.Contexts;
using System.Windows;
using System.Windows.Controls;

namespace CADViewer.Pay.View
{
    /// <summary>
    /// VipVideoView.xaml 的交互逻辑
    /// </summary>
    public partial class VipVideoView : Window
    {
        public VipVideoView()
        {
            InitializeComponent();
        }
    }
}
