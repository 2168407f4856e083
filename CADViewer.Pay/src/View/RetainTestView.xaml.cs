/*
 * Code-behind for a WPF window that builds its XAML content and, when a text run is left-clicked,
 * asks the shared UserVM instance to open the user agreement.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CADViewer.Pay.View
{
    /// <summary>
    /// RetainTestView.xaml 的交互逻辑
    /// </summary>
    public partial class RetainTestView : Window
    {
        public RetainTestView()
        {
            InitializeComponent();
        }

        private void Run_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel.UserVM.Current.OpenUserAgreement();
        }
    }
}
