/*
 * Modal prompt, created only through ShowTip, whose Cancel button just closes it while its
 * Transfer button closes it and then asks UserVM.Current to transfer the VIP to the account.
 */
using CADViewer.Pay.ViewModel;
using System.Windows;

namespace CADViewer.Pay.Windows;

/// <summary>
/// InquireVipTransferWindow.xaml 的交互逻辑
/// </summary>
public partial class InquireVipTransferWindow : Window
{
    private InquireVipTransferWindow()
    {
        InitializeComponent();
        Owner = Application.Current.MainWindow;
    }

    public static void ShowTip()
    {
        var win = new InquireVipTransferWindow();
        win.ShowDialog();
    }

    private void Cancel_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }

    private void Transfer_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
        UserVM.Current.TransferVipToAccount();
    }
}
