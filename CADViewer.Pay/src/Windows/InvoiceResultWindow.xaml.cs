/*
 * Shows the outcome of an invoice request in a modal window owned by the main window. Show stores
 * the invoice data in a static property, sets the success flag and message on a cached instance
 * and blocks in ShowDialog. OnClosed clears the cache so the next call builds a new window,
 * because a closed window cannot be reopened. On load, a receipt URL in the stored data becomes a
 * QR code image bound through QRCode, and the download button opens the download URL.
 */
using CADViewer.Common.Extensions;
using Torlavex.Qh360Api.Models;
using QRCoder;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media.Imaging;

namespace CADViewer.Pay.Windows;

/// <summary>
/// InvoiceResultWindow.xaml 的交互逻辑
/// </summary>
public partial class InvoiceResultWindow : Window
{
    public static readonly DependencyProperty IsSuccessProperty = DependencyProperty.Register("IsSuccess", typeof(bool), typeof(InvoiceResultWindow));
    public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(InvoiceResultWindow));
    public static readonly DependencyProperty QRCodeProperty = DependencyProperty.Register("QRCode", typeof(BitmapImage), typeof(InvoiceResultWindow));

    /// <summary>
    /// Static, so it outlives the window and keeps the last invoice after closing; Window_Loaded
    /// and the download handler read it rather than per-window state.
    /// </summary>
    public static Qh360InvoiceData InvoiceData { get; set; }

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
    public BitmapImage QRCode
    {
        get { return (BitmapImage)GetValue(QRCodeProperty); }
        set { SetValue(QRCodeProperty, value); }
    }

    public InvoiceResultWindow()
    {
        InitializeComponent();
        Owner = Application.Current.MainWindow;
    }

    private static InvoiceResultWindow _instance;
    public static InvoiceResultWindow Instance
    {
        get
        {
            _instance ??= new InvoiceResultWindow();
            return _instance;
        }
    }

    public static void Show(bool success, string message, Qh360InvoiceData data)
    {
        InvoiceData = data;
        Instance.IsSuccess = success;
        Instance.Message = message;
        Instance.ShowDialog();
    }

    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);
        _instance = null;
    }

    private void BtnInvoiceDownLoad_Click(object sender, RoutedEventArgs e)
    {
        if (!string.IsNullOrEmpty(InvoiceData?.DownloadUrl))
        {
            Process.Start(InvoiceData?.DownloadUrl);
        }
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        if (!string.IsNullOrEmpty(InvoiceData?.ReceiptUrl))
        {
            // Draws 5 pixels per QR module, black on white, at error-correction level Q, which
            // still reads with about a quarter of the code damaged.
            QRCode = QRCodeHelper.GetQRCode(InvoiceData.ReceiptUrl, 5, System.Drawing.Color.Black, System.Drawing.Color.White, QRCodeGenerator.ECCLevel.Q)?.ToBitmapImage();
        }
    }
}
