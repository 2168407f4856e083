/*
 * Asks, over the main window, whether CAD files should open in this viewer. Yes saves that choice
 * in the local file store, writes the supported formats as one comma-joined value under the app's
 * registry path, sets the association and closes the window; No only closes it. Each close,
 * whether by a button or the window frame, saves the do-not-ask-again checkbox state.
 */
using System.ComponentModel;
using System.Windows;
using CADViewer.Common.Analysis;
using CADViewer.Common.Helper;
using CADViewer.Common.Model;
using CADViewer.Common.Utils;
using Torlavex.AppBase;
using Stores;
using Stores.Store;

namespace CADViewer.Windows;

/// <summary>
/// Interaction logic for PromptFileAssociationWindow.xaml
/// </summary>
public partial class PromptFileAssociationWindow
{
    public PromptFileAssociationWindow()
    {
        InitializeComponent();
        Owner = Application.Current.MainWindow;
    }

    private void BtnNo_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }

    private void BtnYes_Click(object sender, RoutedEventArgs e)
    {
        LocalFileStore.Instance.Set(RegistryHelper.IsOpenCadAssociation, true);
        RegistryHelper.SetKeyValue(AppStartConfig.Current.AppRegPath, RegistryHelper.CadAssociation, string.Join(",",
            CadFileAssociation.SupportedFileFormats));
        CadFileAssociation.SetCadFileAssociation();
        this.Close();
    }

    protected override void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);
        //当关闭的时候，记录是否勾选了不再提醒
        // 使用LocalStore缓存比较好，不用网络请求了，而且不用判断登录状态
        AppManager.Current.DataManager.LocalStore.TrySet(RegistryHelper.NoMorePrompts, check.IsChecked);
        // The same checkbox value also goes to the registry, next to the local store copy.
        RegistryHelper.SetKeyValue(AppStartConfig.Current.AppRegPath, RegistryHelper.NoMorePrompts, check.IsChecked);
    }
}
