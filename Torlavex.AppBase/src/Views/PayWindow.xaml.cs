/*
 * Shows a QR order's goods, price and code, then closes itself when the order's poll reports Paid
 * or shows a closed message otherwise.
 */
using System.Threading.Tasks;
using System.Windows;
using Torlavex.Models.App;
using Torlavex.Server.Models;

namespace Torlavex.AppBase.Views
{
    /// <summary>
    /// Shows a QR order and closes itself once it is paid.
    /// </summary>
    public partial class PayWindow : Window
    {
        public PayWindow(GoodsInfo goods, QrcodeModel model)
        {
            InitializeComponent();
            goodsName.Text = goods.Name;
            price.Text = $"{goods.Price:0.00}";
            qrcode.Source = model.QrcodeImage;
            // The continuation runs off the UI thread, hence Dispatcher.Invoke; NotOnCanceled
            // leaves a superseded order's window unchanged, and a faulted poll shows the closed
            // message.
            model.PayStateTask.ContinueWith(t => Dispatcher.Invoke(() =>
            {
                if (t.Status == TaskStatus.RanToCompletion && t.Result == PayState.Paid) { if (IsVisible) Close(); }
                else state.Text = "订单已关闭";
            }), TaskContinuationOptions.NotOnCanceled);
        }
    }
}
