/*
 * Code-behind for a window, owned by the application's main window, that forwards its Loaded event
 * to its view model.
 */
using CADViewer.Common.Mvvm;
using CADViewer.Pay.ViewModel;
using System.Windows;

namespace CADViewer.Pay.Windows;

/// <summary>
/// ApplyInvoiceWindow.xaml 的交互逻辑
/// </summary>
public partial class ApplyInvoiceWindow : Window
{
    public ApplyInvoiceWindow()
    {
        InitializeComponent();
        Owner = Application.Current.MainWindow;
        Loaded += (this.DataContext as ViewModelBase).Loaded;
    }
}
