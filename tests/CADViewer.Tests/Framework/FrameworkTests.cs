/*
 * Exercises the account, payment and data managers that the base class registers, with each test
 * starting from empty temporary store and server folders. Tests that need a signed-in user call
 * AutoLoginAsync first. The payment tests go from goods lookup through QR order creation to the
 * server reporting the order state. One test marks an order paid and then waits for the account to
 * switch again, this time to a VIP user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Stores.Store;
using Torlavex.AppBase;
using Torlavex.AppBase.Common;
using Torlavex.Models.App;
using Torlavex.Server;
using Torlavex.Server.Models;
using Xunit;

namespace CADViewer.Tests.Framework
{
    /// <summary>
    /// The framework's managers registered as CADViewer's Program.cs does, over the goods/order service
    /// stand-in and a local store in a temporary folder.
    /// </summary>
    public class FrameworkTests : ProgramManagersTestBase
    {
        /// <summary>
        /// Subscribes before starting the login so the first UserChanging is not missed. The
        /// handler stays attached afterwards, so later user switches in the same test, such as
        /// after a payment, keep appending to the returned list.
        /// </summary>
        private async Task<List<User>> AutoLoginAsync()
        {
            var users = new List<User>();
            AppManager.Current.Account.UserChanging += (sender, e) => users.Add(e.NewUser);
            await AppManager.Current.Account.TryUserAutoLoginAsync(PublishPlatform.QianCad);
            return users;
        }

        [Fact]
        public async Task AutoLoginRaisesUserChangingWithNonVipDeviceUser()
        {
            var users = await AutoLoginAsync();

            // Exactly one switch is expected: from no user to the device user.
            var user = Assert.Single(users);
            // The event's new user is the very instance the account manager then holds, not an
            // equal copy.
            Assert.Same(AppManager.Current.Account.User, user);
            Assert.Equal(AccountType.Device, user.AccountType);
            Assert.False(user.IsVip);
            Assert.True(AppManager.Current.Account.IsLogin);
        }

        [Fact]
        public async Task AutoLoginUsesTheKeptTokenBeforeTheDevice()
        {
            // Signs in through the server API directly and keeps the token under UserToken, so
            // auto-login resumes that account instead of falling back to a device user.
            var signedIn = await ServerApiHelper.LoginAsync(AccountType.WxOfficialAccount, "pc", AppManager.Current.ServerAppConfig);
            LocalFileStore.Instance.Set("UserToken", signedIn.JsonToken);

            var user = Assert.Single(await AutoLoginAsync());

            Assert.Equal(AccountType.WxOfficialAccount, user.AccountType);
            Assert.Equal(signedIn.LoginId, user.LoginId);
        }

        [Fact]
        public async Task GoodsByIdComeBackInTheOrderAsked()
        {
            // An id the service does not know is skipped rather than failing the call, and the
            // remaining goods keep the order they were asked for in.
            var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync("01300", "01303", "no-such-id");

            Assert.Equal(new[] { "01300", "01303" }, goods.Select(x => x.Id));
            Assert.Equal(VipType.Permanent, goods[0].VipType);
            Assert.True(goods[0].Price > 0);
        }

        [Fact]
        public async Task QrOrderIsCreatedAndReportedUnpaid()
        {
            await AutoLoginAsync();
            // Takes whichever pay type the manager lists first; the assertion below expects the
            // order to come back as MicroPayment.
            var payType = AppManager.Current.Payment.GetAllPayTypes().First();

            var model = await AppManager.Current.Payment.CreateQrcodeOrderAsync(new OrderInfo { GoodsId = "01300", PayType = payType.PayType });

            Assert.Equal(PayType.MicroPayment, model.PayType);
            // The QR content includes the out trade number that the order state query below looks
            // up.
            Assert.Contains(model.OutTradeNo, model.Qrcode);
            var state = await ServerApiHelper.QueryOrderStateAsync(new QueryOrderStateParams { DataSource = OrderDataSource.QaoyanPayTest, OutTradeNo = model.OutTradeNo }, AppManager.Current.ServerAppConfig);
            Assert.Equal(PayState.WaitPay, state.PayState);
            Assert.Equal(model.OutTradeNo, state.Data.OutTradeNo);
        }

        [Fact]
        public async Task PaidQrOrderRefreshesTheUserToVip()
        {
            var users = await AutoLoginAsync();
            var model = await AppManager.Current.Payment.CreateQrcodeOrderAsync(new OrderInfo { GoodsId = "01300", PayType = PayType.AliPay });

            // Marks the order paid on the server side; the user refresh that follows is not
            // awaited here, so the next line polls for it.
            ServerApiHelper.SetOrderPaid(model.OutTradeNo, AppManager.Current.ServerAppConfig);
            // Waits up to 20 seconds for a second UserChanging, checking every 100 ms. WhenAny
            // returns on whichever task finishes first, so a timeout does not throw and instead
            // falls through to the count assertion.
            await Task.WhenAny(Task.Delay(TimeSpan.FromSeconds(20)), Task.Run(async () => { while (users.Count < 2) await Task.Delay(100); }));

            Assert.Equal(2, users.Count);
            Assert.True(users[1].IsVip);
            Assert.True(users[1].IsPermanentVip);
        }

        /// <summary>
        /// Records the goods it is handed and returns a fixed unpaid order that echoes the
        /// requested pay type, so the test can see that the manager routed the order to it.
        /// </summary>
        private class TestQrcodePay : IQrcodePay
        {
            public GoodsInfo Goods;

            public Task<QrcodeModel> CreateOrderAsync(OrderInfo orderInfo, GoodsInfo goods)
            {
                Goods = goods;
                return Task.FromResult(new QrcodeModel { OutTradeNo = "1", Qrcode = "qr", PayType = orderInfo.PayType });
            }

            public Task<PayState> QueryPayStateAsync(QrcodeModel model) => Task.FromResult(PayState.WaitPay);
        }

        [Fact]
        public async Task RegisteredPayIsFoundByItsPayType_TheServicePaysByName_AndOthersAreRefused()
        {
            var pay = new TestQrcodePay();
            AppManager.Current.Payment.RegisterQrcodePay(PayType.Qh360Pay, pay);

            // Once a handler is registered for Qh360Pay, the manager lists only that pay type,
            // marked as a QR pay.
            var payTypes = AppManager.Current.Payment.GetAllPayTypes().ToArray();
            var model = await AppManager.Current.Payment.CreateQrcodeOrderAsync(new OrderInfo { GoodsId = "01301", PayType = PayType.Qh360Pay });

            Assert.Equal(PayType.Qh360Pay, Assert.Single(payTypes).PayType);
            Assert.True(payTypes[0].IsQrcodePay);
            Assert.Equal("01301", pay.Goods.Id);
            Assert.Equal(PayType.Qh360Pay, model.PayType);
            // AliPay has no registered handler yet still succeeds and keeps its pay type, while
            // MicrosoftStore throws PaymentException.
            Assert.Equal(PayType.AliPay, (await AppManager.Current.Payment.CreateQrcodeOrderAsync(new OrderInfo { GoodsId = "01301", PayType = PayType.AliPay })).PayType);
            await Assert.ThrowsAsync<PaymentException>(() => AppManager.Current.Payment.CreateQrcodeOrderAsync(new OrderInfo { GoodsId = "01301", PayType = PayType.MicrosoftStore }));
        }

        [Fact]
        public async Task StoreExCreatesOnceAndSetsOverTheLocalStore()
        {
            var store = AppManager.Current.DataManager.LocalStore;

            // GetOrCreate runs the factory only when the key is absent. The first call stores 5,
            // so the second call's factory returning 6 is ignored and 5 comes back.
            Assert.Equal(5L, StoreEx.GetOrCreate(store, "TrailEndTime", () => 5L));
            Assert.Equal(5L, store.GetOrCreate("TrailEndTime", () => 6L));
            Assert.True(store.TrySet<bool?>("NoMorePrompts", null));
            Assert.True(await store.TrySetAsync("IsShowCouponReceived", true));
            Assert.True(await store.GetAsync<bool>("IsShowCouponReceived"));
            // A stored null comes back as null even though the default passed is true, so a stored
            // value wins over the default.
            Assert.Null(store.Get<bool?>("NoMorePrompts", true));
        }
    }
}
