using System.Windows;
using System.Windows.Controls;
using CADViewer.ViewModel;

namespace CADViewer.Windows
{
    /// <summary>
    /// CADPrintWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CADPrintWindow : Window
    {
        /// <summary>
        /// Hosts the WinForms CADPictureBox through WindowsFormsHost.
        /// </summary>
        public CADPrintWindow()
        {
            InitializeComponent();
        }
    }
}
