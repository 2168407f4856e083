/*
 * Code-behind for a WPF window whose only code is a constructor that loads the content declared in
 * its XAML.
 */
using System.Runtime.Remoting.Contexts;
using System.Windows;
using System.Windows.Controls;

namespace CADViewer.Pay.View
{
    /// <summary>
    /// MicrosoftExitRetentionView.xaml 的交互逻辑
    /// </summary>
    public partial class MicrosoftExitRetentionView : Window
    {
        public MicrosoftExitRetentionView()
        {
            InitializeComponent();
        }
    }
}
