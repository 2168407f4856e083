using System.Windows.Controls;
using CADViewer.ViewModel;
using CADViewer.Views.Settings;
using WindowsEx = CADViewer.Commons.WindowsEx;

namespace CADViewer.Windows;

/// <summary>
/// 全局设置窗体
/// </summary>
public partial class CADSettingWindow
{
    /// <summary>
    /// The view model reads the saved settings when it is made, and gets this window on Loaded, so
    /// Apply can close it.
    /// </summary>
    public CADSettingWindow()
    {
        InitializeComponent();
        var model = new CadSettingVm();
        DataContext = model;
        Loaded += model.Loaded;
        WindowsEx.DisableMinimizeButtonAndIcon(this);
    }
}
