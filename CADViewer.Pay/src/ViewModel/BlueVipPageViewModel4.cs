/*
 * Drives a VIP purchase page: it loads priced goods and rewrites their names, reference prices and
 * captions, runs a ten-minute on-screen countdown, fills a question list from a bundled JSON file,
 * and shows coupon dialogs when the page renders and when it is closed. LoadedAsync fills the
 * questions and then starts the countdown loop without awaiting it. Goods loading reads a locally
 * stored flag to choose its price ids. OnClose can set that flag and reload the goods, so
 * accepting the close-time coupon swaps the price list while the window stays open. Otherwise
 * closing hands off to a retention window for users who are not permanent VIPs.
 */
using System;
using Torlavex.UI.Mvvm;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using CADViewer.Common.ABTest;
using CADViewer.Common.Analysis;
using CADViewer.Common.Utils;
using CADViewer.Common.Helper;
using CADViewer.Pay.Extended;
using CADViewer.Pay.Helper;
using CADViewer.Pay.Utils;
using CADViewer.Pay.View;
using Torlavex.Models.App;
using Newtonsoft.Json;
using QRCoder;
using Torlavex.AppBase;
using Torlavex.AppBase.Qh360Pay;
using Torlavex.AppBase.Pay;
using HandyControl.Controls;
using HandyControl.Tools.Extension;

namespace CADViewer.Pay.ViewModel
{
    public class BlueVipPageViewModel4 : VipPurchaseBaseModel
    {
        private int _tabIndex;
        private ObservableCollection<QuestionItem> _questionItems = new ObservableCollection<QuestionItem>();
        /// <summary>
        /// Starting value only; ChangeGoodsInfo replaces it with the Ordinary discount amount once
        /// goods arrive.
        /// </summary>
        private int _discount = 50;
        private bool _show4Goods = false;
        private TimeSpan _countDownTimeSpan;
        private DispatcherTimer _dispatcherTimer;
        /// <summary>
        /// Fixed deadline set in the constructor; CountDown measures the remaining time against it
        /// on every pass.
        /// </summary>
        private DateTime _endDateTime;
        /// <summary>
        /// Minute, Second and Millisecond hold zero-padded countdown text for display, and
        /// CountDown rewrites all three on each pass.
        /// </summary>
        private string _minute = null!;
        private string _second = null!;
        private string _millisecond = null!;
        private bool _canLogin;
        private bool _isSubscriptionGood;

        public override string WindowName
        {
            get { return "MainVipPage"; }
        }

        public string DeviceId
        {
            get { return AppManager.Current.Account.User.DeviceUserId; }
        }
        public ICommand LoginCommand { get; set; }
        public ICommand ContactServiceCommand { get; set; }
        public ICommand AskCommand { get; set; }
        public ICommand ClosingCommand { get; set; }

        public int Discount
        {
            get { return _discount; }
            set { SetValue(ref _discount, value); }
        }

        public int TabIndex
        {
            get { return _tabIndex; }
            set { SetValue(ref _tabIndex, value); }
        }

        public TimeSpan CountDownTimeSpan
        {
            get { return _countDownTimeSpan; }
            set { SetValue(ref _countDownTimeSpan, value); }
        }

        public string Minute
        {
            get { return _minute; }
            set { SetValue(ref _minute, value); }
        }

        public string Second
        {
            get { return _second; }
            set { SetValue(ref _second, value); }
        }

        public string Millisecond
        {
            get { return _millisecond; }
            set { SetValue(ref _millisecond, value); }
        }

        public bool CanLogin
        {
            get { return _canLogin; }
            set { SetValue(ref _canLogin, value); }
        }

        public bool IsSubscriptionGood
        {
            get { return _isSubscriptionGood; }
            set { SetValue(ref _isSubscriptionGood, value); }
        }

        public ObservableCollection<QuestionItem> QuestionItems
        {
            get { return _questionItems; }
            set { SetValue(ref _questionItems, value); }
        }

        /// <summary>
        /// Commands are wired and the deadline is fixed at construction, so the ten minutes start
        /// when the view model is created, not when the page is loaded.
        /// </summary>
        public BlueVipPageViewModel4()
        {
            LoginCommand = EnsureCommand(LoginHandle);
            ContactServiceCommand = EnsureCommand(ContactServiceHandle);
            AskCommand = EnsureCommand(AskHandle);

            // Registers the initial question collection for cross-thread access in WPF bindings,
            // using this instance as the lock.
            BindingOperations.EnableCollectionSynchronization(QuestionItems, this);

            CanLogin = AppManager.Current.Account.CanLogin;

            _endDateTime = DateTime.Now.AddMinutes(10);

            // Seeds the displayed span with the full ten minutes so the view has a value before
            // the first countdown pass.
            CountDownTimeSpan = TimeSpan.FromMinutes(10);
        }
        public override Task LoadedAsync()
        {
            // Questions are filled before the countdown starts; CountDown is not awaited, so
            // LoadedAsync returns while the loop keeps running.
            AppendToQuestion();

            //开始倒计时
            CountDown();
            return base.LoadedAsync();
        }

        private async Task CountDown()
        {
            try
            {
                // Polls about every 41 ms and recomputes the remaining time from the wall clock
                // instead of subtracting per pass, so delayed passes do not add drift.
                var cancellationTokenSource = new CancellationTokenSource();
                while (!cancellationTokenSource.IsCancellationRequested)
                {
                    cancellationTokenSource.Token.ThrowIfCancellationRequested();
                    
                    CountDownTimeSpan = _endDateTime - DateTime.Now;
                    // Once past the deadline, the span is clamped to zero and the loop keeps
                    // showing 00:00:000.
                    if (CountDownTimeSpan <= System.TimeSpan.Zero)
                    {
                        CountDownTimeSpan = TimeSpan.Zero;
                    }
                    // Uses component values, not totals, and the ten-minute ceiling keeps any
                    // hours part from appearing. Example: 4 min 7.35 s left gives "04", "07",
                    // "350".
                    Minute = CountDownTimeSpan.Minutes.ToString("D2");
                    Second = CountDownTimeSpan.Seconds.ToString("D2");
                    Millisecond = CountDownTimeSpan.Milliseconds.ToString("D3");
                    await Task.Delay(41);
                }
            }
            catch (Exception e)
            {
                
            }
        }

        private void AskHandle()
        {
            EventTrack.FunctionReport("VIPExpertService", "问大家");

            // Switches the bound tab control to its second tab (index 1) after reporting the
            // event.
            TabIndex = 1;
        }

        protected override async Task LoadGoodsAsync()
        {
            // The flag defaults to false when absent. OnClose sets it after the close-time coupon
            // is accepted, which makes this call pick a different set of price ids on reload.
            bool isShowSubTenCouponReceived = StoreEx.GetOrCreate(AppManager.Current.DataManager.LocalStore, RegistryHelper.IsShowSubTenCouponReceived, () => false);
            await LoadGoodsAsync(PaymentIdManage.GetVipPagePriceIds(isShowSubTenCouponReceived));
        }

        protected override void ChangeGoodsInfo(ref GoodsInfo[] goodsArray)
        {
            // Discount amounts are looked up by VipType; FullIntegratedMonth's amount serves both
            // month types below.
            var discountArray = DiscountAmountHelper.GetDiscount4Amounts();

            foreach (var goodsInfo in goodsArray)
            {
                goodsInfo.Name = goodsInfo.VipType.GetVipName();
                // The default caption is price per day with two decimals, e.g. a price of 99 over
                // 30 days shows 3.30. The branches below overwrite it for some types.
                goodsInfo.Desc1 = $"折合:￥{goodsInfo.Price / goodsInfo.VipType.GetDays():0.00}元/天";
                if (goodsInfo.VipType is VipType.Ordinary)
                {
                    // Also stored in Discount so the page can show the same amount. OrgPrice
                    // becomes price plus discount, e.g. 149 + 50 shows 199 as the reference price.
                    Discount = discountArray.FirstOrDefault(x => x.VipType == VipType.Ordinary).Amount;
                    goodsInfo.OrgPrice = goodsInfo.Price + Discount;
                    goodsInfo.Recommended = true;
                    goodsInfo.Desc2 = "历史最低";
                    goodsInfo.Desc1 = $"限时立减{Discount}元";
                }

                if (goodsInfo.VipType is VipType.EnterpriseTerm)
                {
                    int promotion = discountArray.FirstOrDefault(x => x.VipType == VipType.EnterpriseTerm).Amount;
                    goodsInfo.OrgPrice = goodsInfo.Price + promotion;
                }

                // SingleMonth shares FullIntegratedMonth's discount amount.
                if (goodsInfo.VipType is VipType.FullIntegratedMonth or VipType.SingleMonth)
                {
                    int discount = discountArray.FirstOrDefault(x => x.VipType == VipType.FullIntegratedMonth).Amount;
                    goodsInfo.OrgPrice = goodsInfo.Price + discount;
                    goodsInfo.Desc1 = "新客尝鲜价";
                }

                if (goodsInfo.VipType is VipType.ShortTerm)
                {
                    goodsInfo.Desc1 = "短期使用";
                }
            }
        }

        protected override async void ContentRendered()
        {
            try
            {
                // Only non-VIP users see the receive-coupon dialog, and only until the stored flag
                // records that it was offered.
                if (!AppManager.Current.Account.User.IsVip)
                {
                    //显示优惠卷
                    var isCouponReceived = StoreEx.GetOrCreate(AppManager.Current.DataManager.LocalStore, RegistryHelper.IsShowCouponReceived, () => false);
                    if (!isCouponReceived)
                    {
                        // Short pause after rendering; the Window check then skips the dialog if
                        // the page was closed during the wait.
                        await Task.Delay(500);

                        if (Window is { IsLoaded: true })
                        {
                            await Dialog.Show<CouponReceiveView>("Vip")
                                .GetResultAsync<bool>();
                        }

                        // The flag is written even when the dialog was skipped, so the offer
                        // happens at most once per local store.
                        StoreEx.TrySet(AppManager.Current.DataManager.LocalStore, RegistryHelper.IsShowCouponReceived, true);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }


        private async Task LoadGoodsAsync(string[] ids)
        {
            // In the designer, no goods are requested and the loading flag is left untouched.
            if (UIVm.IsInDesignMode)
            {
                return;
            }

            IsGoodsLoading = true;

            try
            {
                // Placeholder goods are shown while the request runs, and again if it fails.
                ShowDemoGoods();
                var goodsArray = await AppManager.Current.Payment.GetGoodsByIdsAsync(ids);
                // Non-subscribed users on the Qh360 intermodal platform get one extra subscription
                // item appended to the list.
                if (!AppManager.Current.Account.User.IsSubscribe && AppManager.Current.AppInfo.Platform.IsQh360Intermodal())
                {
                    string subscribeGoodsId = string.Empty;
                    if (AppManager.Current.AppInfo.Platform.IsQh360Intermodal())
                    {
                        subscribeGoodsId = "03278";
                    }
                    // First throws if the lookup returns nothing, and the catch below then falls
                    // back to demo goods.
                    var subscribe = (await AppManager.Current.Payment.GetGoodsByIdsAsync(new string[] { subscribeGoodsId })).First();
                    // The anonymous object's IsSubscribe member is the shape that
                    // CommonPurchaseBaseModel.LoadQrcodeAsync reads through dynamic to attach
                    // deduction parameters.
                    subscribe.Tag = new { IsSubscribe = true };
                    var goodsList = goodsArray.ToList();
                    goodsList.Add(subscribe);
                    goodsArray = goodsList.ToArray();
                }

                ChangeGoodsInfo(ref goodsArray);

                GoodsCollection.Clear();

                // Sorts by the numeric value of VipType, highest first, so the selection below
                // lands on the highest-valued type.
                goodsArray = goodsArray.OrderByDescending(x => x.VipType).ToArray();

                foreach (var goods in goodsArray)
                {
                    GoodsCollection.Add(goods);
                }

                // The first listed pay type becomes the default; an empty list throws into the
                // catch.
                SelectedPayTypeInfo = AppManager.Current.Payment.GetAllPayTypes().First();
                SelectedGoods = GoodsCollection.FirstOrDefault();
            }
            catch
            {
                ShowDemoGoods();
            }

            // Reached after success or after the catch, since the catch swallows every exception.
            IsGoodsLoading = false;
        }
        #region 添加问题列表
        private void AppendToQuestion()
        {
            try
            {
                string json;
                // Pack URI to a resource compiled into the CADViewer.Pay assembly.
                var resource = Application.GetResourceStream(new Uri("/CADViewer.Pay;component/Resources/AskItems.json", UriKind.RelativeOrAbsolute));
                if (resource != null)
                {
                    using Stream stream = resource.Stream;
                    using var sr = new StreamReader(stream);
                    json = sr.ReadToEnd();
                }
                else
                {
                    // A missing resource, like blank text below, leaves the current QuestionItems
                    // untouched.
                    return;
                }

                if (String.IsNullOrWhiteSpace(json))
                {
                    return;
                }

                var array = JsonConvert.DeserializeObject<List<QuestionItem>>(json);
                // Replaces the whole collection and raises a change for QuestionItems, rather than
                // adding items one by one. Read or parse errors are swallowed and the old list
                // stays.
                QuestionItems = new ObservableCollection<QuestionItem>(array);
            }
            catch
            {
            }
        }
        #endregion

        private void ContactServiceHandle()
        {
            EventTrack.FunctionReport("VIPExpertService", "联系专家");

            UserVM.Current.ContactUS();
        }

        public override async void OnClose()
        {
            try
            {
                // Only the Group3 arm of the price A/B test gets the close-time coupon flow.
                if(ABTestInfo.Price20250923Role == Price20250923Type.Group3)
                {
                    // On the first VIP page run, the flag is cleared and the window closes with
                    // neither the coupon nor the retention window.
                    if (ViewModelLocator.Instance.AppStore.IsVipFirstRun)
                    {
                        ViewModelLocator.Instance.AppStore.IsVipFirstRun = false;
                        base.OnClose();
                        return;
                    }
                    var isSubTenCouponReceived = StoreEx.GetOrCreate(AppManager.Current.DataManager.LocalStore, RegistryHelper.IsShowSubTenCouponReceived, () => false);
                    // The coupon is offered until accepted. Declining leaves the flag false, so
                    // the next close offers it again, and this close proceeds normally.
                    if (!isSubTenCouponReceived)
                    {
                        //显示优惠卷
                        var result = await Dialog.Show<VipCouponView>("Vip").GetResultAsync<bool>();
                        if (result)
                        {
                            // Accepting stores the flag, reloads goods with the coupon price ids
                            // and returns, so the window stays open.
                            await StoreEx.TrySetAsync(AppManager.Current.DataManager.LocalStore, RegistryHelper.IsShowSubTenCouponReceived, true);
                            
                            await LoadGoodsAsync();
                            return;
                        }
                    }
                }
                
                base.OnClose();

                // After closing, anyone short of permanent VIP gets the retention window. It is
                // labelled with Source, or with the entry assembly's name when Source is null, and
                // owned by this window's owner.
                if (!AppManager.Current.Account.User.IsPermanentVip)
                    AppManager.Current.Payment.OpenCustomGoodsWindow(typeof(RetainTestView),
                        () => new RetainTestViewModel() { Source = Source ?? Assembly.GetEntryAssembly().GetName().Name },
                        Window.Owner, null);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private void LoginHandle()
        {
            // Logged-in users get the account window; otherwise login starts without being
            // awaited.
            if (AppManager.Current.Account.IsLogin)
            {
                AppManager.Current.Account.ShowUserWindow(null);
            }
            else
                AppManager.Current.Account.LoginAsync(null);
        }
    }
}
