using System.Windows.Controls;
using CADViewer.ViewModels;
using CADViewer.Views.Settings;
using WindowsEx = CADViewer.Commons.WindowsEx;

namespace CADViewer.Windows;

/// <summary>
/// 全局设置窗体
/// </summary>
public partial class CADSettingWindow
{
    /// <summary>
    /// The view model gets this window before Initialize runs, so the window is available during
    /// initialization.
    /// </summary>
    public CADSettingWindow()
    {
        InitializeComponent();
        var model = new CADSettingVM();
        DataContext = model;
        model.Model.Window = this;
        model.Initialize();
        WindowsEx.DisableMinimizeButtonAndIcon(this);
    }
}
