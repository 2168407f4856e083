/*
 * Shows a modal tip with a success flag and a message through the static Show, which reuses one
 * cached window. Show sets the two dependency properties bound in the XAML and blocks in
 * ShowDialog. When the XAML's close storyboard completes, the cache is cleared and the window
 * closes, so the next Show builds a new window.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace CADViewer.Pay.Windows;

/// <summary>
/// InfoTipWindow.xaml 的交互逻辑
/// </summary>
public partial class InfoTipWindow : Window
{
    public static readonly DependencyProperty IsSuccessProperty = DependencyProperty.Register("IsSuccess", typeof(bool), typeof(InfoTipWindow));

    public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(InfoTipWindow));

    public bool IsSuccess
    {
        get { return (bool)GetValue(IsSuccessProperty); }
        set { SetValue(IsSuccessProperty, value); }
    }
    public string Message
    {
        get { return (string)GetValue(MessageProperty); }
        set { SetValue(MessageProperty, value); }
    }

    public InfoTipWindow()
    {
        InitializeComponent();
        Owner = Application.Current.MainWindow;
    }
    private static InfoTipWindow _instance;
    public static InfoTipWindow Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new InfoTipWindow();
            }
            return _instance;
        }
    }

    public static void Show(bool success, string message)
    {
        var win = Instance;
        win.IsSuccess = success;
        win.Message = message;
        win.ShowDialog();
    }

    private void CloseStoryboard_Completed(object sender, System.EventArgs e)
    {
        // The cache must be cleared because a closed Window cannot be shown again, so a later Show
        // on the old instance would fail.
        _instance = null;
        this.Close();
    }
}
