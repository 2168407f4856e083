/*
 * Code-behind for a WPF popup window; its constructor only loads the XAML-declared content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace CADViewer.Pay.View
{
    /// <summary>
    /// RatingPopupView.xaml 的交互逻辑
    /// </summary>
    public partial class RatingPopupView : Window
    {
        public RatingPopupView()
        {
            InitializeComponent();
        }
    }
}
