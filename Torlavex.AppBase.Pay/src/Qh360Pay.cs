/*
 * Provides the 360 payment channel as a QR-code pay method. Init must store a config before Loaded
 * starts the SDK with its AppId and Qid, and before CreateOrderAsync, which throws without one.
 * CreateOrderAsync first records the order on the app's server, then asks the SDK for a QR code
 * under the same trade number, making up to three attempts. QueryPayStateAsync later asks the
 * server, not the SDK, for that trade number's state.
 */
using System;
using System.Threading.Tasks;
using Torlavex.AppBase.Common;
using Torlavex.Models.App;
using Torlavex.Qh360Sdk;
using Torlavex.Qh360Sdk.Models;
using Torlavex.Server;
using Torlavex.Server.Models;
using System.Windows.Media;

namespace Torlavex.AppBase.Pay
{
    class Qh360Pay : PayBase, IQrcodePay
    {
        private Qh360PayConfig _config;

        public override string GroupName => @"L_Pay_360";

        public override string PayIcon => "";

        public override string PayName => @"L_Pay_360";

        public override Color? BrandColor => null;

        public override void Loaded()
        {
            Qh360SdkHelper.InitAsync(new Qh360SdkEnv
            {
                AppId = _config.AppId,
                Qid = _config.Qid
            });
        }

        public override void Unloaded()
        {
            Qh360SdkHelper.Uninit();
        }

        public void Init(Qh360PayConfig config)
        {
            _config = config;
        }

        /// <summary>
        /// One Random is reused for every order's trade-number suffix.
        /// </summary>
        private Random _random = new Random();

        public async Task<QrcodeModel> CreateOrderAsync(OrderInfo orderInfo, GoodsInfo goods)
        {
            // The sign-in check comes before the config check, so a signed-out user gets "not
            // login" even when no config is set.
            if (!AppManager.Current.Account.IsLogin)
            {
                throw new PaymentException("not login");
            }

            if (_config == null) throw new PaymentException("not found qh360pay config");

            // The result is 17 timestamp digits followed by a number from 1000 to 9999, because
            // Next's upper bound is exclusive. That makes 21 characters, and the same value ties
            // the server record, the SDK order and later queries together.
            var outTradeNo = string.Format("{0:yyyyMMddHHmmssfff}{1}", DateTime.Now, _random.Next(1000, 10000));

            // FirstInstall and LastUpdate are Unix milliseconds. They go into Body as two local
            // times joined by a hyphen.
            var firstInstallTime = DateTimeOffset.FromUnixTimeMilliseconds(AppManager.Current.AppInfo.FirstInstall);
            var updateTime = DateTimeOffset.FromUnixTimeMilliseconds(AppManager.Current.AppInfo.LastUpdate);

            var uploadOrderInfo = new Qh360OrderParams
            {
                AppVer = AppManager.Current.AppInfo.Version,
                Body = $"{firstInstallTime.LocalDateTime:yyyy-MM-dd HH:mm:ss}-{updateTime.LocalDateTime:yyyy-MM-dd HH:mm:ss}",
                OutTradeNo = outTradeNo,
                Price = goods.Price,
                PurchasingType = goods.GoodsType.ToString().ToLower(),
                Subject = $"{goods.OrgName}-{AppManager.Current.AppInfo.Platform.GetPaymentSuffix()}",
                UserId = AppManager.Current.Account.User.LoginId
            };
            // Add-ons carry their count, function id and price as text. Every other goods type
            // carries its VIP type instead.
            if (goods.GoodsType == GoodsType.Addon)
            {
                uploadOrderInfo.BuyCount = goods.BuyCount;
                uploadOrderInfo.FunctionId = goods.FunctionId;
                uploadOrderInfo.Prices = goods.Price.ToString();
            }
            else
            {
                uploadOrderInfo.VipType = goods.VipType;
            }
            AppManager.Current.InitPayAnalysisParams(uploadOrderInfo);
            if (goods.GoodsType == GoodsType.VIP)
            {
                if (orderInfo.DeductionParams is Qh360DeductionParams deductionParams)
                {
                    uploadOrderInfo.Type = "subscribe";
                    // For VIP goods the else branch above has already set VipType, so the trial
                    // length comes from it.
                    uploadOrderInfo.TrialDays = uploadOrderInfo.VipType.GetDays();
                    uploadOrderInfo.DeductionPeriodType = deductionParams.DeductionType;
                    uploadOrderInfo.DeductionPeriod = (int)deductionParams.DeductionPeriod;
                    // The server order gets the period and amount cast to int, while the SDK order
                    // below gets them uncast.
                    uploadOrderInfo.DeductionAmount = (int)deductionParams.DeductionAmount;
                    uploadOrderInfo.FirstDeductionTime = deductionParams.FirstDeductionTime;
                }
            }
            // The server must accept the order before the SDK is called. A refusal throws with the
            // raw response text.
            var result = await ServerApiHelper.UploadQh360OrderAsync(uploadOrderInfo, AppManager.Current.ServerAppConfig);
            if (!result.IsOk)
            {
                throw new PaymentException(result.SourceContent);
            }
            // Amount is in cents, so a price of 19.9 gives 1990. Convert.ToUInt32 rounds a
            // fractional cent and throws OverflowException on a negative price.
            var sdkOrder = new Qh360SdkOrderRequest
            {
                Amount = Convert.ToUInt32(goods.Price * 100M),
                OrderCreateTime = DateTimeOffset.Now.ToUnixTimeSeconds(),
                OrderId = outTradeNo,
                ProductId = goods.Id,
                UserId = AppManager.Current.Account.User.LoginId,
                ProductDescription = goods.OrgName
            };
            if (goods.GoodsType == GoodsType.VIP)
            {
                if (orderInfo.DeductionParams is Qh360DeductionParams deductionParams)
                {
                    sdkOrder.DeductionOnOff = true;
                    sdkOrder.DeductionType = deductionParams.DeductionType;
                    sdkOrder.DeductionPeriod = deductionParams.DeductionPeriod;
                    sdkOrder.DeductionAmount = deductionParams.DeductionAmount;
                    sdkOrder.FirstDeductionTime = deductionParams.FirstDeductionTime;
                }
            }
            // A nonzero Errno waits 2 s after attempt 1 and 4 s after attempt 2. Attempt 3 throws
            // with the errno and message.
            for (var i = 1; i <= 3; i++)
            {
                var response = await Qh360SdkHelper.CreateQrcodeOrderAsync(sdkOrder);
                if (response.Errno != 0)
                {
                    if (i >= 3) throw new PaymentException($"360 Pay Error: {response.Errno}, {response.Msg}");
                    await Task.Delay(i * 2000);
                    continue;
                }

                return new QrcodeModel
                {
                    OutTradeNo = outTradeNo,
                    Qrcode = response.Qrcode,
                    PayType = PayType.Qh360Pay,
                    Tag = response
                };
            }

            throw new PaymentException("360 Pay Error: Timeout");
        }

        /// <summary>
        /// State comes from the server, looked up by OutTradeNo with the Qh360Sdk data source. The
        /// SDK response kept in Tag is not used here.
        /// </summary>
        public async Task<PayState> QueryPayStateAsync(QrcodeModel model)
        {
            var result = await ServerApiHelper.QueryOrderStateAsync(new QueryOrderStateParams
            {
                DataSource = OrderDataSource.Qh360Sdk,
                OutTradeNo = model.OutTradeNo
            }, AppManager.Current.ServerAppConfig);
            return result.PayState;
        }
    }
}
