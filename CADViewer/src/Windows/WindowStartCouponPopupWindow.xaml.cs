/*
 * Shows a bottom-right promotional popup. It stays hidden until the product price for the current
 * platform is fetched, then slides in from the right edge of the work area. Taking the offer
 * closes it, shows the main window and starts VIP activation. Closing slides it out, then either
 * closes it or ends the process.
 */
using CADViewer.Common.Analysis;
using CADViewer.Common.Model;
using CADViewer.Pay.ViewModel;
using Torlavex.AppBase;
using Torlavex.Models;
using Torlavex.Models.App;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;

namespace CADViewer.Windows;

public partial class WindowStartCouponPopupWindow
{
    public WindowStartCouponPopupWindow()
    {
        InitializeComponent();
        this.SizeChanged += (o, e) =>
        {
            // Whenever the size changes, the window's bottom edge is kept on the work area's
            // bottom.
            Top = SystemParameters.WorkArea.Bottom - ActualHeight;
        };
    }

    private async void Window_Loaded(object sender, RoutedEventArgs e)
    {
        // The window stays hidden while the price request is awaited.
        Visibility = Visibility.Collapsed;
        string functionId = "";
        // Any platform other than the first case gets the second goods id.
        switch (AppManager.Current.AppInfo.Platform)
        {
            case PublishPlatform.DeepCad:
                functionId = "0886";
                break;
            case PublishPlatform.CadEasy:
            default:
                functionId = "01707";
                break;
        }
        GoodsInfo[] goods = await AppManager.Current.Payment.GetGoodsByIdsAsync(new[] { functionId });
        // With no goods returned, the price text is left unchanged. F0 rounds to a whole number,
        // so a price of 29.9 shows as 30.
        if (goods.Length != 0)
        {
            runPrice.Text = goods.FirstOrDefault().Price.ToString("F0");
        }
        Visibility = Visibility.Visible;
        // Moves Left from the work area width to the right edge minus the window width, so the
        // popup's right edge ends on the work area's edge.
        var animation = new DoubleAnimation
        {
            From = SystemParameters.WorkArea.Width,
            To = (SystemParameters.WorkArea.Right - ActualWidth),
            Duration = TimeSpan.FromMilliseconds(300),
            EasingFunction = new PowerEase { EasingMode = EasingMode.EaseInOut },
            FillBehavior = FillBehavior.HoldEnd
        };
        BeginAnimation(LeftProperty, animation, HandoffBehavior.Compose);
        EventTrack.SendBottomRightPromoPopupShowEvent();
    }
    private void Button_Click(object sender, RoutedEventArgs e)
    {
        EventTrack.SendBottomRightPromoPopupReceiveEvent();
        Close();
        // Closing here skips the slide-out and the exit check of the close button.
        Application.Current.MainWindow.Show();
        UserVM.Current.ActivateVIP("BottomRightPromoPopupReceive");
    }

    private void BtnClose_Click(object sender, RoutedEventArgs e)
    {
        EventTrack.SendBottomRightPromoPopupCloseEvent();
        var animation = new DoubleAnimation
        {
            From = SystemParameters.WorkArea.Right - ActualWidth,
            To = SystemParameters.WorkArea.Width,
            Duration = TimeSpan.FromMilliseconds(300),
            EasingFunction = new PowerEase { EasingMode = EasingMode.EaseInOut },
            FillBehavior = FillBehavior.HoldEnd
        };
        // After the slide-out, the process exits unless the popup was forwarded or the main window is shown.
        animation.Completed += (a, b) =>
        {
            if (IsForwarded || IsMainWindowShown())
                Close();
            else
                Environment.Exit(0);
        };
        BeginAnimation(LeftProperty, animation, HandoffBehavior.Compose);
    }
    /// <summary>
    /// Set when a launch forwarded to a running viewer shows this popup: closing it then never ends
    /// the process.
    /// </summary>
    public bool IsForwarded { get; set; }

    /// <summary>
    /// A missing Application.Current or MainWindow gives false.
    /// </summary>
    public static bool IsMainWindowShown()
    {
        if (Application.Current?.MainWindow == null)
            return false;

        return Application.Current.MainWindow.IsVisible
               && Application.Current.MainWindow.IsLoaded;
    }
}
