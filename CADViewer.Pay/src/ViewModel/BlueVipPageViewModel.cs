using CADViewer.Common.ABTest;
using CADViewer.Common.Analysis;
using CADViewer.Common.Helper;
using CADViewer.Pay.Extended;
using CADViewer.Pay.Helper;
using CADViewer.Pay.Utils;
using CADViewer.Pay.View;
using HandyControl.Tools.Extension;
using Torlavex.AppBase;
using Torlavex.AppBase.Common;
using Torlavex.Models.App;
using Torlavex.UI.Mvvm;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace CADViewer.Pay.ViewModel
{
    public class BlueVipPageViewModel : VipPurchaseBaseModel
    {
        private ObservableCollection<QuestionItem> _questionItems = new ObservableCollection<QuestionItem>();

        private int _discount = 50;

        private bool _show4Goods = false;

        private int _tabIndex;
        public override string WindowName => "MainVipPage";

        public string DeviceId => AppManager.Current.Account.User.DeviceUserId;

        public  ICommand LoginCommand { get; set; }

        public ICommand ContactServiceCommand { get; set; }

        public ICommand AskCommand { get; set; }

        public ICommand ClosingCommand { get; set; }

        public int Discount
        { 
            get => _discount; 
            set => SetValue(ref _discount, value);
        }

        public int TabIndex
        {
            get => _tabIndex;
            set => SetValue(ref _tabIndex, value);
        }

        private TimeSpan _countDownTimeSpan;

        private DispatcherTimer _dispatcherTimer;

        private DateTime _endDateTime;
        

        public TimeSpan CountDownTimeSpan
        {
            get => _countDownTimeSpan;
            set => SetValue(ref _countDownTimeSpan, value);
        }

        private string _minute;

        public string Minute
        {
            get => _minute;
            set => SetValue(ref _minute, value);
        }

        private string _second;


        public string Second
        {
            get => _second;
            set => SetValue(ref _second, value);
        }

        private string _millisecond;


        public string Millisecond
        {
            get => _millisecond;
            set => SetValue(ref _millisecond, value);
        }

        private bool _canLogin;

        public bool CanLogin
        {
            get => _canLogin;
            set => SetValue(ref _canLogin, value);
        }

        public ObservableCollection<QuestionItem> QuestionItems
        {
            get => _questionItems;
            set => SetValue(ref _questionItems, value);
        }


        public BlueVipPageViewModel()
        {
            LoginCommand = EnsureCommand(LoginHandle);
            ContactServiceCommand = EnsureCommand(ContactServiceHandle);
            AskCommand = EnsureCommand(AskHandle);
            
            BindingOperations.EnableCollectionSynchronization(QuestionItems, this);

            CanLogin = AppManager.Current.Account.CanLogin;

            // The ten minutes start when the view model is created, not when the page loads, and
            // restart for each new instance.
            _endDateTime = DateTime.Now.AddMinutes(10);
            CountDownTimeSpan = TimeSpan.FromMinutes(10);
        }

        public override Task LoadedAsync()
        {
            AppendToQuestion();
            // CountDown is not awaited and runs for the life of the page; its exceptions are
            // swallowed.
            CountDown();
            return base.LoadedAsync();
        }

        private async Task CountDown()
        {
            try
            {
                var cancelSource = new System.Threading.CancellationTokenSource();
                while (!cancelSource.IsCancellationRequested)
                {
                    cancelSource.Token.ThrowIfCancellationRequested();

                    // Remaining time is measured against the fixed end time on each pass, so late
                    // or slow delays never add up to drift.
                    CountDownTimeSpan = _endDateTime - DateTime.Now;

                    // The countdown clamps at zero and the loop keeps running, so the page then
                    // shows 00:00:000.
                    if (CountDownTimeSpan <= TimeSpan.Zero)
                    {
                        CountDownTimeSpan = TimeSpan.Zero;
                    }

                    // Each field is only its component: 9 min 5.3 s gives "09", "05" and "300".
                    Minute = CountDownTimeSpan.Minutes.ToString("D2");
                    Second = CountDownTimeSpan.Seconds.ToString("D2");
                    Millisecond = CountDownTimeSpan.Milliseconds.ToString("D3");

                    // A 41 ms delay gives roughly 1000 / 41 ≈ 24 refreshes a second, so the
                    // millisecond digits visibly run.
                    await Task.Delay(41);
                }
            }
            catch (Exception e)
            {

            }
        }

        private void AskHandle()
        {
            EventTrack.FunctionReport("VIPExpertService", $"问大家");
            // Switches the page to its second tab.
            TabIndex = 1;
        }

        protected override async Task LoadGoodsAsync()
        {
            // Once the sub-ten coupon has been received, a different set of price ids is loaded.
            var isSubTenCouponReceived = StoreEx.GetOrCreate(AppManager.Current.DataManager.LocalStore, RegistryHelper.IsShowSubTenCouponReceived, () => false);
         
         
           await LoadGoodsAsync(PaymentIdManage.GetVipPagePriceIds(isSubTenCouponReceived));
        }

        protected override void ChangeGoodsInfo(ref GoodsInfo[] goodsArray)
        {
            var discounts = DiscountAmountHelper.GetDiscountAmounts();
            foreach (var goodsItem in goodsArray)
            {
                goodsItem.Name = goodsItem.VipType.GetVipName();
                // This is the price divided by the days of the plan type, to two decimals: 30 over
                // 30 days gives 1.00.
                goodsItem.Desc1 = $"折合：￥{goodsItem.Price / Torlavex.Models.App.VipTypeEx.GetDays(goodsItem.VipType):0.00} 元/天";

                if (goodsItem.VipType == VipType.YearVip)
                {
                    var amount = discounts.FirstOrDefault(x => x.VipType == VipType.YearVip).Amount;
                    // OrgPrice is shown as the price before the cut: a price of 98 with a cut of
                    // 50 gives 148.
                    goodsItem.OrgPrice = goodsItem.Price + amount;
                    // Discount is 50 only until a year plan is processed here.
                    Discount = amount;
                    goodsItem.Recommended = true;
                    goodsItem.Desc2 = "历史最低";
                    // This replaces the per-day text set above for the year plan.
                    goodsItem.Desc1 = $"限时立减{amount}元";
                }

                if (goodsItem.VipType == VipType.Monthly)
                {
                    var amount = discounts.FirstOrDefault(x => x.VipType == VipType.Monthly).Amount;
                    goodsItem.OrgPrice = goodsItem.Price + amount;
                }


                // One-day and three-day plans both use the ThreeDay cut amount.
                if (goodsItem.VipType == VipType.ThreeDay || goodsItem.VipType == VipType.OneDay)
                {
                    var amount = discounts.FirstOrDefault(x => x.VipType == VipType.ThreeDay).Amount;
                    goodsItem.OrgPrice = goodsItem.Price + amount;
                    goodsItem.Desc1 = $"新客尝鲜价";
                }

                // For a non-VIP who has not yet seen the pop-up, prices go back up to OrgPrice so
                // the pop-up in ContentRendered can lower them in view.
                if (AppManager.Current.Account.User.IsVip == false)
                {
                    var isCouponReceived= StoreEx.GetOrCreate(AppManager.Current.DataManager.LocalStore, RegistryHelper.IsShowCouponReceived, () => false);
                    if (isCouponReceived == false)
                    {
                    

                        if (ABTestInfo.Coupons20251225Role == Coupons20251225Type.HadCoupons)
                        {
                            //卡券推送均价低于原价，展示原价，卡券推送高于原价，展示卡券
                            if (goodsItem.VipType == VipType.YearVip)
                            {
                                goodsItem.Price = goodsItem.OrgPrice;
                            }
                        }
                        else
                        {
                            // 还原
                            goodsItem.Price = goodsItem.OrgPrice;
                        }

                       
                    }
                }
               

            }
        }

        /// <summary>
        /// This is async void, so every exception is caught here. The 500 ms delay lets the window
        /// render, and the IsLoaded check keeps a dialog from opening over a closed window.
        /// </summary>
        protected override async void ContentRendered()
        {
            try
            {
                if (AppManager.Current.Account.User.IsVip == false)
                {
                    var isCouponReceived = StoreEx.GetOrCreate(AppManager.Current.DataManager.LocalStore, RegistryHelper.IsShowCouponReceived, () => false);
                    if (isCouponReceived == false)
                    {
                        if (ABTestInfo.Coupons20251225Role == Coupons20251225Type.HadCoupons)
                        {
                            //刷卡券弹窗
                            await Task.Delay(500);

                            var window = this.Window;

                            if (window != null && window.IsLoaded)
                            {
                                await HandyControl.Controls.Dialog.Show<CouponReceiveView>("Vip").GetResultAsync<bool>();
                                //更新数据
                               var items= DiscountAmountHelper.GetDiscountAmounts();

                                var good = GoodsCollection.FirstOrDefault(x => x.VipType == VipType.YearVip);
                                // This is computed from OrgPrice rather than the current Price, so
                                // the year price ends at OrgPrice minus the current cut whatever
                                // the dialog returns.
                                good.Price = good.OrgPrice - items.FirstOrDefault(x => x.VipType == VipType.YearVip).Amount;
                            }
                        }
                        else
                        {
                            //刷降价弹窗

                            await Task.Delay(500);
                            var window = this.Window;

                            if (window != null && window.IsLoaded)
                            {
                                var result = await HandyControl.Controls.Dialog.Show<LimitedTimeDiscountView>("Vip").Initialize<LimitedTimeDiscountViewModel>(vm =>
                                                                                                           {
                                                                                                               
                                                                                                           }).GetResultAsync<bool>();

                                if (result)
                                {
                                    //更新数据
                                    var items = DiscountAmountHelper.GetDiscountAmounts();
                                    foreach (var good in GoodsCollection)
                                    {
                                        // Subtracts from the current Price. In this branch
                                        // ChangeGoodsInfo set Price to OrgPrice, so a cut of 50
                                        // turns 148 back into 98. OneDay falls to the default and
                                        // keeps its raised price.
                                        good.Price = good.VipType switch
                                        {
                                            VipType.YearVip=>good.Price - items.FirstOrDefault(x => x.VipType == VipType.YearVip).Amount,
                                            VipType.Monthly=> good.Price - items.FirstOrDefault(x => x.VipType == VipType.Monthly).Amount,
                                            VipType.ThreeDay=> good.Price - items.FirstOrDefault(x => x.VipType == VipType.ThreeDay).Amount,
                                            _ => good.Price,
                                        };
                                    }
                                }
                            }
                        }

                        // The flag is stored after either pop-up, whatever the user chose and even
                        // if the window was not loaded. The price reversion and pop-ups therefore
                        // happen once per local store.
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
            // Loading is skipped in the designer, and IsGoodsLoading stays untouched there.
            if (UIVm.IsInDesignMode) return;

            IsGoodsLoading = true;

            try
            {
                // Demo goods show while loading and remain if any step fails, including when
                // First() finds no pay types.
                ShowDemoGoods();

                // 获取商品信息
                var goodsArray = await AppManager.Current.Payment.GetGoodsByIdsAsync(ids);

                ChangeGoodsInfo(ref goodsArray);
                GoodsCollection.Clear();
                // Prices are adjusted before sorting. Goods are ordered by descending VipType
                // value, and the first of them is selected.
                goodsArray = goodsArray.OrderByDescending(x => x.VipType).ToArray();
                foreach (var goods in goodsArray)
                {
                   
                    GoodsCollection.Add(goods);
                }

                // 选中第一个支付类型，选中第一个商品
                SelectedPayTypeInfo = AppManager.Current.Payment.GetAllPayTypes().First();
                SelectedGoods = GoodsCollection.FirstOrDefault();

              
            }
            catch
            {
                ShowDemoGoods();
            }

            IsGoodsLoading = false;
        }

   

        private void AppendToQuestion()
        {
            try
            {
                // 构建资源流
                using (Stream? stream = Application.GetResourceStream(new Uri("/CADViewer.Pay;component/Resources/AskItems.json", UriKind.RelativeOrAbsolute)).Stream)
                {
                    // 创建 StreamReader
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        string jsonString = reader.ReadToEnd();

                        // An empty resource leaves the existing list as it is. Parse failures,
                        // including a JSON null, are swallowed the same way.
                        if (string.IsNullOrWhiteSpace(jsonString))
                        {
                            return;
                        }

                        // 解析 JSON
                        List<QuestionItem> questionItems = JsonConvert.DeserializeObject<List<QuestionItem>>(jsonString);

                        QuestionItems = new ObservableCollection<QuestionItem>(questionItems);
                    }
                }
            }
            catch
            {
                
            }

           
        }

        private void ContactServiceHandle()
        {
            EventTrack.FunctionReport("VIPExpertService", $"联系专家");

            UserVM.Current.ContactUS();
        }

        public override async void OnClose()
        {
            try
            {
                if (ABTestInfo.Price20250923Role == Price20250923Type.BasePrice)
                {
                    // The first run in this group only clears the flag and closes, with no coupon
                    // or retention offer.
                    if (ViewModelLocator.Instance.AppStore.IsVipFirstRun)
                    {
                        ViewModelLocator.Instance.AppStore.IsVipFirstRun = false;
                        base.OnClose();
                    }
                    else
                    {

                        // The coupon is offered on every later close until it is accepted.
                        // Accepting stores the flag and reloads goods with the other price ids,
                        // and the return keeps the page open.
                        var isSubTenCouponReceived = StoreEx.GetOrCreate(AppManager.Current.DataManager.LocalStore, RegistryHelper.IsShowSubTenCouponReceived, () => false);
                        if (isSubTenCouponReceived == false)
                        {
                            var result = await HandyControl.Controls.Dialog.Show<VipCouponView>("Vip").GetResultAsync<bool>();
                            if (result)
                            {
                                await StoreEx.TrySetAsync(AppManager.Current.DataManager.LocalStore, RegistryHelper.IsShowSubTenCouponReceived, true);

                                await LoadGoodsAsync();
                                return;
                            }
                        }

                        base.OnClose();

                        // The retention window opens for anyone who is not a permanent VIP. It is
                        // owned by this window's owner and falls back to the entry assembly name
                        // as Source.
                        if (AppManager.Current.Account.User.IsPermanentVip == false)
                            AppManager.Current.Payment.OpenCustomGoodsWindow(typeof(RetainTestView), () => new RetainTestViewModel()
                            {
                                Source = Source ?? System.Reflection.Assembly.GetEntryAssembly().GetName().Name
                            }, this.Window.Owner);

                    }
                }
                else
                {
                    base.OnClose();

                    if (AppManager.Current.Account.User.IsPermanentVip == false)
                        AppManager.Current.Payment.OpenCustomGoodsWindow(typeof(RetainTestView), () => new RetainTestViewModel()
                        {
                            Source = Source ?? System.Reflection.Assembly.GetEntryAssembly().GetName().Name
                        }, this.Window.Owner);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private void LoginHandle()
        {
            // A logged-in user sees the user window; anyone else is sent to log in.
            if (AppManager.Current.Account.IsLogin)
            {
                AppManager.Current.Account.ShowUserWindow();
            }
            else
            {
                AppManager.Current.Account.LoginAsync();
            }
        }
    }

    /// <summary>
    /// One FAQ entry, filled by property name from AskItems.json.
    /// </summary>
    public class QuestionItem
    {
        public string QuestionImage { get; set; }

        public string Question { get; set; }

        public string AnswerImage { get; set; }

        public string Answer { get; set; }
    }
}
