/*
 * Code-behind for a window, owned by the main window, that forwards its Loaded event to its view
 * model.
 */
using CADViewer.Common.Mvvm;
using System.Windows;

namespace CADViewer.Pay.Windows;

/// <summary>
/// VipTransferTipView.xaml 的交互逻辑
/// </summary>
public partial class VipTransferTipView : Window
{
    public VipTransferTipView()
    {
        InitializeComponent();
        Owner = Application.Current.MainWindow;
        Loaded += (this.DataContext as ViewModelBase).Loaded;
    }
}
