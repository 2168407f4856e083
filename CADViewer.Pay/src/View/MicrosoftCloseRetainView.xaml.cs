/*
 * Code-behind for a WPF window; its constructor only calls InitializeComponent to build the
 * content declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace CADViewer.Pay.View
{
    /// <summary>
    /// MicrosoftCloseRetainView.xaml 的交互逻辑
    /// </summary>
    public partial class MicrosoftCloseRetainView : Window
    {
        public MicrosoftCloseRetainView()
        {
            InitializeComponent();
        }
    }
}
