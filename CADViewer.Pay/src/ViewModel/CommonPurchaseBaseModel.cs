/*
 * Base view model for purchase windows. It adds a repeating countdown, a coupon amount and
 * currency symbol chosen by UI culture, automatic closing when the signed-in user becomes a VIP,
 * and QR-code order creation. OnLoad starts the countdown, converts the coupon and subscribes to
 * UserChanging. OnClose and the VIP handler both unsubscribe, so the handler acts at most once per
 * load. LoadQrcodeAsync builds an order from the selected goods and, on one platform, adds
 * recurring-deduction parameters for goods tagged as subscriptions.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Threading;
using CADViewer.Common.Mvvm;
using CADViewer.Common.Utils;
using CADViewer.Pay.Windows;
using QRCoder;
using Torlavex.AppBase;
using Torlavex.AppBase.Pay;
using Torlavex.Qh360Api;
using Torlavex.Models.App;
using Torlavex.Qh360Sdk.Models;
using Application = System.Windows.Application;
using System.Collections.Generic;
using System.Linq;

namespace CADViewer.Pay.ViewModel
{
    public class CommonPurchaseBaseModel : GoodsWindowVm
    {
        public enum CountdownMode
        {
            Daily,       // 每天23:59:59
            OneMinute,   // 1分钟
            TenMinutes   // 10分钟
        }

        private string _currencySymbol = "¥";

        private TimeSpan countDownTimeSpan;
        private bool isUseCoupon = true;
        /// <summary>
        /// Starts at 50; ConvertCouponAmountByRegion rescales it for the UI culture during OnLoad.
        /// </summary>
        private decimal couponAmount = 50;

        /// <summary>
        /// Read by StartCountdown at start and at every reset, so a change takes effect from the
        /// next deadline.
        /// </summary>
        public CountdownMode CountdownTimeMode = CountdownMode.TenMinutes;
        /// <summary>
        /// Static, so it holds whichever timer StartCountdown created most recently, across all
        /// instances.
        /// </summary>
        public static DispatcherTimer CouponCountDownTimer;
        public string CurrencySymbol
        {
            get => this._currencySymbol;
            set => this.SetValue<string>(ref this._currencySymbol, value, nameof (CurrencySymbol));
        }
        public TimeSpan CountDownTimeSpan
        {
            get
            {
                return this.countDownTimeSpan;
            }
            set
            {
                this.SetValue<TimeSpan>(ref this.countDownTimeSpan, value, nameof(CountDownTimeSpan));
            }
        }

        public bool IsUseCoupon
        {
            get => this.isUseCoupon;
            // Raises the change notification on every set, even when the value is unchanged.
            set
            {
                this.isUseCoupon = value;
                this.OnPropertyChanged(nameof(IsUseCoupon));
            }
        }

        public decimal CouponAmount
        {
            get
            {
                return this.couponAmount;
            }
            set
            {
                this.SetValue<decimal>(ref this.couponAmount, value, nameof(CouponAmount));
            }
        }

        /// <summary>
        /// Expression-bodied, so each read creates a new command object.
        /// </summary>
        public RelayCommand LoadCommand => new RelayCommand(new Action(this.OnLoad));

        public RelayCommand OnCloseCommand => new RelayCommand(new Action(this.OnClose));

        public virtual void OnLoad()
        {
            StartCountdown();
            ConvertCouponAmountByRegion();
            AppManager.Current.Account.UserChanging += AccountOnUserChanging;
        }

        protected virtual void ModifyGoods(IEnumerable<GoodsInfo> infos)
        {

        }

        private void AccountOnUserChanging(object sender, UserChangingEventArgs e)
        {
            // Ignores sign-outs (a null new user) and non-VIP users, and stays subscribed for
            // later changes.
            if(e.NewUser == null) return;
            if (e.NewUser.IsVip)
            {
                // Unsubscribes before doing the work so later events do not repeat it.
                AppManager.Current.Account.UserChanging -= AccountOnUserChanging;
                // Invoke runs synchronously on the UI thread, where the window and dialogs must be
                // touched.
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    ProcessCommunicationManage.NotifyUpdateVipStatus();
                    Window?.Close();
                    // Only device accounts on the Qh360Vip platform are shown the transfer tip.
                    if (AppManager.Current.Account.User.AccountType.GetLoginPlatformString() == "Device" && AppManager.Current.AppInfo.Platform == PublishPlatform.Qh360Vip)
                    {
                        InquireVipTransferWindow.ShowTip();
                    }
                })); 
            }
        }

        /// <summary>
        /// The local function captures endDateTime. Each expiry calls CountdownFinishes and then
        /// sets a new end, so the countdown repeats indefinitely.
        /// </summary>
        public void StartCountdown()
        {
            DateTime endDateTime = DateTime.Now;

            // Recomputes the deadline; it is called once here and again whenever a countdown
            // expires.
            void SetEndDateTime()
            {
                switch (CountdownTimeMode)
                {
                    case CountdownMode.Daily:
                        // Daily mode ends at the midnight that starts the next day, e.g. a start
                        // at 15:20 counts down about 8 h 40 min.
                        endDateTime = DateTime.Today.AddDays(1).Date; // 计算今天或当前日期所在的每一天23:59:59.999（天）
                        break;
                    case CountdownMode.OneMinute:
                        endDateTime = DateTime.Now.AddMinutes(1);                // 1分钟倒计时
                        break;
                    case CountdownMode.TenMinutes:
                        endDateTime = DateTime.Now.AddMinutes(10);               // 10分钟倒计时
                        break;
                }
            }

            // 设置倒计时结束时间
            SetEndDateTime();

            CouponCountDownTimer = new DispatcherTimer();
            CouponCountDownTimer.Interval = new TimeSpan(0, 0, 0, 0, 30);
            // Every 30 ms the remaining span is recomputed from the clock. Example: a TenMinutes
            // run started at 12:00:00 expires on the first tick after 12:10:00, calls
            // CountdownFinishes, and its next deadline is ten minutes after that tick. The
            // negative span set on that tick stays until the next tick.
            CouponCountDownTimer.Tick += (a, b) =>
            {
                CountDownTimeSpan = endDateTime - DateTime.Now;
                if (CountDownTimeSpan <= TimeSpan.Zero)
                {
                    // 倒计时结束
                    CountdownFinishes();
                    SetEndDateTime();
                }
            };
            CouponCountDownTimer.Start();
        }

        /// <summary>
        /// Hook for subclasses, called once per expiry before the next deadline is set.
        /// </summary>
        protected virtual void CountdownFinishes()
        {
        }

        public virtual void OnClose()
        {
            // Unsubscribing keeps the account service's event from holding a reference to this
            // instance after the window closes.
            AppManager.Current.Account.UserChanging -= AccountOnUserChanging;
            Window?.Close();
        }

        protected override async Task LoadQrcodeAsync()
        {
            try
            {
                // Skipped unless the user is logged in, QR mode is on and the goods id is not
                // blank; the finally still clears the loading flag.
                if (AppManager.Current.Account.IsLogin && IsQrcodePayMode && !string.IsNullOrWhiteSpace(SelectedGoods?.Id))
                {
                    IsQrcodeLoading = true;
                    QrcodeError = false;

                    var orderInfo = new OrderInfo
                    {
                        GoodsId = SelectedGoods?.Id,
                        PayType = GetPayTypeInfo().PayType,
                        Price = SelectedGoods?.Price,
                        Source = Source
                    };
                    
                    // Tag is read through dynamic. A null Tag skips this block, and a Tag without
                    // an IsSubscribe member throws, which the catch reports as a QR error.
                    if (((dynamic)SelectedGoods.Tag)?.IsSubscribe == true)
                    {
                        // Deduction parameters are attached only on the BeltevikQh360Pay platform.
                        if (AppManager.Current.AppInfo.Platform == PublishPlatform.BeltevikQh360Pay)
                        {
                            // Sets up daily deductions based on the FullIntegratedMonth goods'
                            // price times 100, with the first one after the selected goods' days
                            // have passed. For example, goods lasting N days set the first
                            // deduction N days from today. First throws if no such goods are
                            // listed.
                            orderInfo.DeductionParams = new Qh360DeductionParams
                            {
                                DeductionAmount = (uint)GoodsCollection
                                        .First(x => x.VipType == VipType.FullIntegratedMonth).Price * 100,
                                DeductionType = Qh360DeductionType.Days,
                                DeductionPeriod = 1,
                                FirstDeductionTime = DateTime.Now.AddDays(SelectedGoods.VipType.GetDays()).ToString("yyyy-MM-dd")
                            };
                        }
                    }

                    var payResult = await AppManager.Current.Payment.CreateQrcodeOrderAsync(orderInfo);
                    QrcodeImage = payResult.QrcodeImage;
                }
            }
            catch (Exception e)
            {
                // Any failure clears the image and raises the error flag for the view.
                QrcodeImage = null;
                QrcodeError = true;
            }
            finally
            {
                IsQrcodeLoading = false;
            }
        }

        /// <summary>
        /// 换算成相应国家优惠卷值
        /// </summary>
        private void ConvertCouponAmountByRegion()
        {
            try
            {
                // Matched on the exact culture name, so e.g. zh-TW or en-AU fall to the default
                // branch.
                string regionType = CultureInfo.CurrentUICulture.Name;
                decimal couponAmountCNY = 50;// 优惠卷金额为人民币50块
                switch (regionType)
                {
                    case "zh-CN":
                        CouponAmount = couponAmountCNY;
                        CurrencySymbol = "¥";
                        break;
                    case "en-US":
                        // 50 × 0.14 = 7, shown as $7.
                        CouponAmount = Math.Round(couponAmountCNY * 0.14m, 0);
                        CurrencySymbol = "$";
                        break;
                    case "ja-JP":
                        CouponAmount = Math.Round(couponAmountCNY * 20.8m, 0);
                        CurrencySymbol = "¥";
                        break;
                    case "ko-KR":
                        CouponAmount = Math.Round(couponAmountCNY * 186m, 0);
                        CurrencySymbol = "₩";
                        break;
                    case "en-GB":
                        // 50 × 0.11 = 5.5, which Math.Round's default to-even rounding makes 6.
                        CouponAmount = Math.Round(couponAmountCNY * 0.11m, 0);
                        CurrencySymbol = "£";
                        break;
                    case "de-DE":
                    case "fr-FR":
                    case "es-ES":
                    case "pt-PT":
                        // 50 × 0.13 = 6.5, which rounds to even and gives 6.
                        CouponAmount = Math.Round(couponAmountCNY * 0.13m, 0);
                        CurrencySymbol = "€";
                        break;
                    case "ru-RU":
                        CouponAmount = Math.Round(couponAmountCNY * 12.8m, 0);
                        CurrencySymbol = "₽";
                        break;
                    case "th-TH":
                        CouponAmount = Math.Round(couponAmountCNY * 4.9m, 0);
                        CurrencySymbol = "฿";
                        break;
                    case "vi-VN":
                        CouponAmount = Math.Round(couponAmountCNY * 3400m, 0);
                        CurrencySymbol = "₫";
                        break;
                    default:
                        CouponAmount = Math.Round(couponAmountCNY * 0.14m, 0);
                        CurrencySymbol = "$";
                        break;
                }
            }
            catch (Exception e)
            {
                // On any failure the amount returns to 50 and the symbol keeps its prior value.
                CouponAmount = 50;
            }
        }
    }
}
