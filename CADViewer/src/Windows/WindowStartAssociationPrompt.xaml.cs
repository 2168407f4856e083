using System;
using System.Windows;
using System.Windows.Input;
using CADViewer.Common.Analysis;
using CADViewer.Common.Helper;
using CADViewer.Common.Model;
using CADViewer.Common.Utils;
using Stores;

namespace CADViewer.Windows;

public partial class WindowStartAssociationPrompt
{
    public WindowStartAssociationPrompt()
    {
        InitializeComponent();
        // Without a visible, loaded main window there is no owner, so the prompt centers on the
        // screen.
        if (IsMainWindowShown())
        {
            Owner= Application.Current.MainWindow;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
        else
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
    }
    /// <summary>
    /// The window has no title bar, so dragging anywhere with the left button moves it.
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        if (e.LeftButton == MouseButtonState.Pressed)  
        {  
            DragMove();  
        }
    }
    
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        EventTrack.SendAssociationTipShowEvent();
    }

    private void BtnNo_Click(object sender, RoutedEventArgs e)
    {
        EventTrack.SendAssociationTipCancelEvent();
        CloseView();
    }

    private void BtnYes_Click(object sender, RoutedEventArgs e)
    {
        RegistryHelper.SetKeyValue(AppStartConfig.Current.AppRegPath, RegistryHelper.CadAssociation, string.Join(",", CadFileAssociation.SupportedFileFormats));
        CadFileAssociation.SetFileAssociation();
        CloseView();
    }

    private void BtnClose_Click(object sender, RoutedEventArgs e)
    {
        EventTrack.SendAssociationTipCloseEvent();
        CloseView();
    }
    
    /// <summary>
    /// Set when a launch forwarded to a running viewer shows this prompt: closing it then never ends
    /// the process.
    /// </summary>
    public bool IsForwarded { get; set; }

    public static bool IsMainWindowShown()
    {
        if (Application.Current?.MainWindow == null)
            return false;

        return Application.Current.MainWindow.IsVisible
               && Application.Current.MainWindow.IsLoaded;
    }
    /// <summary>
    /// When the main window is not shown and the prompt was not forwarded, closing this prompt ends
    /// the whole process with exit code 0; otherwise only the prompt closes.
    /// </summary>
    private void CloseView()
    {
        if(IsForwarded || IsMainWindowShown())
            Close();
        else
            Environment.Exit(0);
    }
}
