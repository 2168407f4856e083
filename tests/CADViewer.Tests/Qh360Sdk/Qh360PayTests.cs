/*
 * Registers the 360 QR pay on the payment manager, initialises the 360 SDK helper and auto-logs in
 * on the BeltevikQh360Pay platform. It then creates an order for goods 01300 and checks that it
 * comes back as a Qh360Pay QR carrying the SDK's order response. It also checks that the server
 * still reports the order unpaid. The constructor sets AppInfo to that platform, and Dispose shuts
 * down the SDK helper before the base class removes the temporary folders.
 */
using System;
using System.Threading.Tasks;
using Torlavex.AppBase;
using Torlavex.AppBase.Pay;
using Torlavex.Models.App;
using Torlavex.Qh360Sdk;
using Torlavex.Qh360Sdk.Models;
using Torlavex.Server;
using Torlavex.Server.Models;
using CADViewer.Tests.Framework;
using Xunit;

namespace CADViewer.Tests.Qh360Sdk
{
    /// <summary>
    /// The 360 QR pay (Torlavex.AppBase.Pay) registered as TorlavexInitializer registers it on a 360 platform, over the
    /// native 360 SDK stand-in (stubs/Qh360Sdk) and the order service stand-in.
    /// </summary>
    public class Qh360PayTests : ProgramManagersTestBase
    {
        public Qh360PayTests()
        {
            AppManager.Current.AppInfo = new AppInfo { Platform = PublishPlatform.BeltevikQh360Pay, Version = "1.0.0" };
        }

        public override void Dispose()
        {
            // Runs before base.Dispose, so the SDK helper is shut down before the temporary
            // folders are deleted.
            Qh360SdkHelper.Uninit();
            base.Dispose();
        }

        [Fact]
        public async Task GoodsOrderBecomesAQrOnTheSdkAndStaysUnpaid()
        {
            var config = new Qh360PayConfig { AppId = "qh360-app", Qid = 3000000001UL };
            AppManager.Current.Payment.RegisterQh360QrcodePay(config);
            // What Qh360Pay.Loaded starts when a goods window opens.
            Assert.True(await Qh360SdkHelper.InitAsync(new Qh360SdkEnv { AppId = config.AppId, Qid = config.Qid }));
            await AppManager.Current.Account.TryUserAutoLoginAsync(PublishPlatform.BeltevikQh360Pay);

            var model = await AppManager.Current.Payment.CreateQrcodeOrderAsync(new OrderInfo { GoodsId = "01300", PayType = PayType.Qh360Pay });

            Assert.Equal(PayType.Qh360Pay, model.PayType);
            var sdkOrder = Assert.IsType<Qh360SdkOrderResponse>(model.Tag);
            Assert.Equal(0u, sdkOrder.Errno);
            // The SDK order amount is the integer 19800, and the same value ends the QR query
            // string below.
            Assert.Equal(19800u, sdkOrder.Amount);
            Assert.StartsWith("qh360sdk-stub://pay?", model.Qrcode);
            // Checks the order of the query parameters: app id and qid from the config, the
            // manager's trade number, the signed-in user's login id, the goods id, then the
            // amount.
            Assert.Contains("&app_id=qh360-app&qid=3000000001&order_id=" + model.OutTradeNo + "&user_id=" + AppManager.Current.Account.User.LoginId + "&product_id=01300&amount=19800", model.Qrcode);
            // The state is looked up under the Qh360Sdk data source rather than the one the
            // framework's own QR order test uses.
            var state = await ServerApiHelper.QueryOrderStateAsync(new QueryOrderStateParams { DataSource = OrderDataSource.Qh360Sdk, OutTradeNo = model.OutTradeNo }, AppManager.Current.ServerAppConfig);
            Assert.Equal(PayState.WaitPay, state.PayState);
        }
    }
}
