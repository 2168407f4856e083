namespace CADViewer.Pay.Windows;

/// <summary>
/// VipPageWindow4.xaml 的交互逻辑
/// </summary>
public partial class VipPageWindow4
{
    /// <summary>
    /// The base type is declared in the XAML part of this class.
    /// </summary>
    public VipPageWindow4()
    {
        this.InitializeComponent();
    }
}
