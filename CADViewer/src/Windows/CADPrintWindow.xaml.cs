using System.Windows;
using System.Windows.Controls;
using CADImport.CADImportControls;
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

        /// <summary>
        /// Previews and prints the drawing of this editor through CADPrintWindowVM.
        /// </summary>
        public CADPrintWindow(CADEditorControl cadEditor) : this()
        {
            var vm = CADPrintWindowVM.Current;
            vm.cadEditor = cadEditor;
            DataContext = vm;
            // The size and paper handlers resize the picture box, which the view model has only
            // after its load command.
            Loaded += (sender, e) =>
            {
                vm.Loaded(sender, e);
                vm.OnLoadCommand.Execute(cadPic);
                SizeChanged += (s, args) => vm.OnSizeChangedCommand.Execute(null);
                cbPaper.SelectionChanged += (s, args) => vm.PaperSizeChangedCommand.Execute(null);
            };
        }
    }
}
