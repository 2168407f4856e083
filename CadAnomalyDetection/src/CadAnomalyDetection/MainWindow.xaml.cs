/*
 * Main window code-behind: it builds the XAML-defined controls, then runs the shared view model's
 * load command once the window loads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CadAnomalyDetection.ViewModel;

namespace CadAnomalyDetection
{
    /// <summary>
    /// Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // The null argument passes no parameter to the command.
            Loaded += (sender, e) => MainWindowVm.Instance.LoadedCommand.Execute(null);
        }
    }
}
