using System.Windows.Controls;

namespace CADViewer.Views.Settings
{
    /// <summary>
    /// The file-association page of the settings window; its DataContext is the window's CadSettingVm.
    /// </summary>
    public partial class FileAssociationSettingView : UserControl
    {
        public FileAssociationSettingView()
        {
            InitializeComponent();
        }
    }
}
