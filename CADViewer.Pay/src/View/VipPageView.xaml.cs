/*
 * Code-behind for a WPF window that builds its XAML content and routes a left click on a text run
 * to UserVM.Current.OpenUserAgreement, which opens the user agreement.
 */
using System.Windows;
using System.Windows.Input;
using CADViewer.Pay.ViewModel;
using CADViewer.Common.Analysis;
using CADViewer.Common.Helper;

namespace CADViewer.Pay.View
{
    /// <summary>
    /// VipPageView.xaml 的交互逻辑
    /// </summary>
    public partial class VipPageView : Window
    {
        public VipPageView()
        {
            InitializeComponent();
        }

        private void Run_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            UserVM.Current.OpenUserAgreement();
        }
    }
}
