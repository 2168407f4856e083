namespace CADViewer.Pay.Windows;

/// <summary>
/// VipPageWindow.xaml 的交互逻辑
/// </summary>
public partial class VipPageWindow
{
    /// <summary>
    /// The base type comes from the XAML part of this partial class.
    /// </summary>
    public VipPageWindow()
    {
        this.InitializeComponent();
    }
}
