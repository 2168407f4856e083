/*
 * Modal message tip that ShowTip creates fresh on each call, unlike the cached InfoTipWindow. When
 * the XAML's close storyboard completes, it closes the window, which ends ShowDialog.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace CADViewer.Pay.Windows;

/// <summary>
/// MessageBoxInfoTipWindow.xaml 的交互逻辑
/// </summary>
public partial class MessageBoxInfoTipWindow : Window
{
    /// <summary>
    /// Defaults to an empty string so bindings see text rather than null before Message is set.
    /// </summary>
    public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(MessageBoxInfoTipWindow), new PropertyMetadata(string.Empty));

    public string Message
    {
        get { return (string)GetValue(MessageProperty); }
        set { SetValue(MessageProperty, value); }
    }

    private MessageBoxInfoTipWindow()
    {
        InitializeComponent();
        Owner = Application.Current.MainWindow;
    }

    public static void ShowTip(string message)
    {
        var win = new MessageBoxInfoTipWindow() { Message = message };
        win.ShowDialog();
    }

    private void CloseStoryboard_Completed(object sender, System.EventArgs e)
    {
        this.Close();
    }
}
