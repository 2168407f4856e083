/*
 * Code-behind for a window that loads its XAML and, when a text run in it is left-clicked, opens
 * the user agreement through the shared UserVM.Current.
 */
using CADViewer.Common.Mvvm;
using CADViewer.Pay.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CADViewer.Pay.View;

/// <summary>
/// AppCloseRetainView.xaml 的交互逻辑
/// </summary>
public partial class AppCloseRetainView : Window
{
    public AppCloseRetainView()
    {
        InitializeComponent();
    }

    private void Run_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        UserVM.Current.OpenUserAgreement();
    }
}
