/*
 * Registers pays by PayType, lists them, looks up goods, and runs QR and window payments.
 * Registered pays keep one entry per type in registration order; while none are registered, two
 * built-in service QR pays stand in, and FindPay searches registered pays before the built-ins. A
 * QR order starts a background poll, every 2 seconds for up to 15 minutes. Each new QR order
 * cancels the previous poll through the shared _pollCancellation. OpenPayWindowAsync either hands
 * the order to a window pay or shows a modal PayWindow, then reads the poll's result once that
 * window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Torlavex.AppBase.Account;
using Torlavex.AppBase.Common;
using Torlavex.Models.App;
using Torlavex.Server;
using Torlavex.Server.Models;

namespace Torlavex.AppBase.Pay
{
    /// <summary>
    /// Keeps the registered pays in order. With none registered, the goods service's own QR pays
    /// (WeChat and Alipay) are offered; they can be asked for by name in any case. Goods come from the goods service unless a pay is made the
    /// goods source.
    /// </summary>
    public class PaymentManager : IPaymentManager
    {
        /// <summary>
        /// With the 15-minute timeout this gives at most about 450 state queries per order, and
        /// fewer when each query takes time.
        /// </summary>
        private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(2);
        private static readonly TimeSpan PayTimeout = TimeSpan.FromMinutes(15);

        /// <summary>
        /// A list rather than a dictionary, so GetAllPayTypes reports pays in registration order.
        /// </summary>
        private readonly List<KeyValuePair<PayType, object>> _pays = new List<KeyValuePair<PayType, object>>();
        /// <summary>
        /// Null means goods come from the goods service; nothing in this class sets it back to
        /// null.
        /// </summary>
        private PayType? _goodsSource;
        /// <summary>
        /// Shared by every QR order and replaced on each new one, so only the newest QR is polled.
        /// </summary>
        private CancellationTokenSource _pollCancellation = new CancellationTokenSource();

        public void RegisterWindowPay(PayType payType, IWindowPay pay)
        {
            Register(payType, pay);
        }

        public void RegisterQrcodePay(PayType payType, IQrcodePay pay)
        {
            Register(payType, pay);
        }

        private void Register(PayType payType, object pay)
        {
            // Removing first makes re-registering a type replace the earlier pay and move it to
            // the end of the order.
            _pays.RemoveAll(x => x.Key == payType);
            _pays.Add(new KeyValuePair<PayType, object>(payType, pay));
        }

        public void SetGoodsSourceFromPayType(PayType payType)
        {
            _goodsSource = payType;
        }

        public Task<GoodsInfo[]> GetGoodsByIdsAsync(params string[] ids)
        {
            return _goodsSource is PayType payType
                ? GetGoodsFromPayAsync(FindPay(payType), ids)
                : ServerApiHelper.GetGoodsByIdsAsync(ids, AppManager.Current.ServerAppConfig);
        }

        private static Task<GoodsInfo[]> GetGoodsFromPayAsync(object pay, string[] ids)
        {
            // The pay must derive from PayBase; any other pay, including the built-in
            // ServerQrcodePay, makes this cast throw InvalidCastException.
            return ((PayBase)pay).GetGoodsByIdsAsync(ids);
        }

        public IEnumerable<PayTypeInfo> GetAllPayTypes()
        {
            return GetPays().Select(x => new PayTypeInfo { PayType = x.Key, IsQrcodePay = x.Value is IQrcodePay });
        }

        private IEnumerable<KeyValuePair<PayType, object>> GetPays()
        {
            // The built-ins are listed only while nothing is registered, though FindPay still
            // reaches them afterwards.
            return _pays.Count > 0 ? _pays : ServerPays;
        }

        private static readonly KeyValuePair<PayType, object>[] ServerPays =
        {
            new KeyValuePair<PayType, object>(PayType.MicroPayment, new ServerQrcodePay(PayType.MicroPayment)),
            new KeyValuePair<PayType, object>(PayType.AliPay, new ServerQrcodePay(PayType.AliPay))
        };

        // A page may ask for the service's own WeChat or Alipay pay by name (the retention pages do)
        // even where other pays are registered.
        private object FindPay(PayType payType)
        {
            // Registered pays come first, so a registered AliPay is used instead of the built-in
            // one. With no match, FirstOrDefault gives a default pair whose Value is null, which
            // the next line turns into a PaymentException.
            var pay = _pays.Concat(ServerPays).FirstOrDefault(x => x.Key == payType).Value;
            return pay ?? throw new PaymentException($"pay type {payType} is not registered");
        }

        private async Task<GoodsInfo> GetGoodsAsync(string goodsId)
        {
            var goods = (await GetGoodsByIdsAsync(goodsId)).FirstOrDefault();
            // An empty goods result throws a PaymentException naming the id.
            return goods ?? throw new PaymentException($"goods {goodsId} not found");
        }

        public async Task<QrcodeModel> CreateQrcodeOrderAsync(OrderInfo orderInfo)
        {
            var pay = FindPay(orderInfo.PayType) as IQrcodePay ?? throw new PaymentException($"{orderInfo.PayType} is not a QR code pay");
            var goods = await GetGoodsAsync(orderInfo.GoodsId);
            var model = await pay.CreateOrderAsync(orderInfo, goods);

            // A new QR replaces the one shown before, so only its state is polled.
            _pollCancellation.Cancel();
            _pollCancellation = new CancellationTokenSource();
            // Not awaited: the poll runs in the background and callers watch it through
            // model.PayStateTask.
            model.PayStateTask = PollPayStateAsync(pay, model, _pollCancellation.Token);
            return model;
        }

        private static async Task<PayState> PollPayStateAsync(IQrcodePay pay, QrcodeModel model, CancellationToken token)
        {
            // The deadline is checked before each wait, so the last query can come up to one
            // interval plus one query's time after 15 minutes.
            var end = DateTime.Now + PayTimeout;
            while (DateTime.Now < end)
            {
                // The wait comes first, so the first query happens 2 seconds after the order is
                // made; cancellation throws here and ends the task as Canceled.
                await Task.Delay(PollInterval, token);
                // A query that throws faults the task; any state other than Paid or Closed keeps
                // polling.
                var state = await pay.QueryPayStateAsync(model);
                if (state == PayState.Paid)
                {
                    // The user is reloaded before the task reports Paid; accounts of other types
                    // are not refreshed.
                    if (AppManager.Current.Account is AccountManager accountManager)
                    {
                        await accountManager.RefreshUserAsync();
                    }
                    return state;
                }
                if (state == PayState.Closed) return state;
            }
            // A timeout is reported as Closed, the same as an order the service closed.
            return PayState.Closed;
        }

        /// <summary>
        /// A window pay opens its own window; a QR pay shows its QR in the pay window until it is
        /// paid or the window is closed. True when paid.
        /// </summary>
        public async Task<bool> OpenPayWindowAsync(OrderInfo orderInfo, object owner)
        {
            var pay = FindPay(orderInfo.PayType);
            var goods = await GetGoodsAsync(orderInfo.GoodsId);
            if (pay is IWindowPay windowPay)
            {
                // An owner that is not a Window is passed as null.
                var paid = await windowPay.OpenAsync(orderInfo, goods, owner as Window);
                if (paid && AppManager.Current.Account is AccountManager accountManager)
                {
                    await accountManager.RefreshUserAsync();
                }
                return paid;
            }
            // Looks the pay and goods up again; a pay that is neither a window pay nor a QR pay
            // throws a PaymentException there.
            var model = await CreateQrcodeOrderAsync(orderInfo);
            var window = new Views.PayWindow(goods, model) { Owner = owner as Window };
            // Blocks until the window closes, which PayWindow does itself once the order is paid.
            window.ShowDialog();
            // Closing the window while polling is still running gives false, even if payment
            // arrives later; a canceled or faulted poll also gives false without throwing, because
            // Result is read only after the status check.
            return model.PayStateTask.Status == TaskStatus.RanToCompletion && model.PayStateTask.Result == PayState.Paid;
        }

        public void OpenCustomGoodsWindow(Type windowType, Func<GoodsWindowVm> vmFactory, object owner = null, GoodsWindowSettings settings = null)
        {
            // windowType must derive from Window and have a public parameterless constructor.
            var window = (Window)Activator.CreateInstance(windowType);
            var vm = vmFactory();
            vm.Window = window;
            if (settings?.PageSource != null) vm.Source = settings.PageSource;
            window.DataContext = vm;
            window.Owner = owner as Window;
            window.Loaded += async (sender, e) =>
            {
                // Reads _pays when the window loads, so the built-in pays are not notified.
                foreach (var pay in _pays.Select(x => x.Value).OfType<PayBase>()) pay.Loaded();
                await vm.LoadedAsync();
            };
            window.ContentRendered += (sender, e) => vm.ContentRendered();
            window.Closed += (sender, e) =>
            {
                // Reads _pays again at close, so a pay registered while the window was open gets
                // Unloaded without having had Loaded.
                foreach (var pay in _pays.Select(x => x.Value).OfType<PayBase>()) pay.Unloaded();
            };
            window.Show();
        }

        public void OpenCustomGoodsWindow(Type windowType, Type vmType, object owner, GoodsWindowSettings settings)
        {
            // vmType must derive from GoodsWindowVm and have a parameterless constructor.
            OpenCustomGoodsWindow(windowType, () => (GoodsWindowVm)Activator.CreateInstance(vmType), owner, settings);
        }
    }

    /// <summary>
    /// The goods service's own QR pay (WeChat or Alipay).
    /// </summary>
    class ServerQrcodePay : IQrcodePay
    {
        private readonly PayType _payType;

        public ServerQrcodePay(PayType payType)
        {
            _payType = payType;
        }

        public async Task<QrcodeModel> CreateOrderAsync(OrderInfo orderInfo, GoodsInfo goods)
        {
            // 17 digits of local time down to the millisecond, then the first 4 hex digits of a
            // new GUID: 21 characters in all.
            var outTradeNo = $"{DateTime.Now:yyyyMMddHHmmssfff}{Guid.NewGuid().ToString("N").Substring(0, 4)}";
            // Account.User must be set, since its LoginId is read here; an order price that is not
            // null replaces the goods price.
            var result = await ServerApiHelper.CreateQrcodeOrderAsync(new QrcodeOrderParams
            {
                OutTradeNo = outTradeNo,
                UserId = AppManager.Current.Account.User.LoginId,
                GoodsId = goods.Id,
                PayType = _payType,
                Price = orderInfo.Price ?? goods.Price,
                Source = orderInfo.Source
            }, AppManager.Current.ServerAppConfig);
            // On failure the raw response content becomes the exception message.
            if (!result.IsOk) throw new PaymentException(result.SourceContent);
            // PayStateTask is left unset here; PaymentManager assigns it after this returns.
            return new QrcodeModel { OutTradeNo = outTradeNo, Qrcode = result.Qrcode, PayType = _payType };
        }

        public async Task<PayState> QueryPayStateAsync(QrcodeModel model)
        {
            // The order is found by the trade number made in CreateOrderAsync; the data source is
            // the same for both pay types.
            var result = await ServerApiHelper.QueryOrderStateAsync(new QueryOrderStateParams
            {
                DataSource = OrderDataSource.QaoyanPayTest,
                OutTradeNo = model.OutTradeNo
            }, AppManager.Current.ServerAppConfig);
            return result.PayState;
        }
    }
}
