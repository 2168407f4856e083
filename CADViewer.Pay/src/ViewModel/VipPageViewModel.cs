/*
 * Drives the membership purchase page: it loads goods by price id, fills in their names,
 * descriptions and crossed-out original prices from discount tables, and lists them with the
 * permanent plan first. The _vipCoupon flag picks both the price ids and the discount table, so
 * goods loading and ChangeGoodsInfo must see the same value. The flag is read from the local store
 * on load and set when the ten-yuan coupon dialog is accepted on close. For non-VIP users, prices
 * stay at the original price until the general coupon flag is stored. ContentRendered shows the
 * coupon or limited-time dialog, subtracts the discounts, reloads the QR code and stores that
 * flag. Closing either keeps the page open with coupon prices or closes it and opens a retention
 * window for users without permanent membership.
 */
using CADViewer.Common.ABTest;
using CADViewer.Common.Analysis;
using CADViewer.Common.Helper;
using CADViewer.Pay.Helper;
using CADViewer.Pay.Utils;
using CADViewer.Pay.View;
using DryIoc.ImTools;
using HandyControl.Controls;
using HandyControl.Tools.Extension;
using Torlavex.AppBase;
using Torlavex.AppBase.Account;
using Torlavex.AppBase.Common;
using Torlavex.Models.App;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using static CADViewer.Pay.Utils.PaymentIdManage;

namespace CADViewer.Pay.ViewModel
{
    public class VipPageViewModel : VipPurchaseBaseModel
    {
        private int _discount;
        private decimal _monthlyPrice;

        /// <summary>
        /// 优惠券购买重新请求剩余优惠券是否可用
        /// </summary>
        private bool _vipCoupon = false;

        public override string WindowName => "Vip界面";
        /// <summary>
        /// 月费
        /// </summary>
        public decimal MonthlyPrice
        {
            get => _monthlyPrice;
            set => SetValue(ref _monthlyPrice, value);
        }
        /// <summary>
        /// Runs as async void, so the caller does not wait for the coupon dialog, and the try/catch
        /// keeps exceptions from escaping to the synchronization context.
        /// </summary>
        public override async void OnClose()
        {
            try
            {
                //新开优惠券
                if (ABTestInfo.Price20250923Role == Price20250923Type.NewOpen)
                {
                    //判断首次进入开通会员页面，弹出会员优惠券弹窗
                    if (ViewModelLocator.Instance.AppStore.IsVipFirstRun)
                    {
                        // On the first visit in the NewOpen group this only clears the flag and
                        // closes, skipping both the coupon dialog and the retention window; the
                        // dialog can appear from the next close on.
                        ViewModelLocator.Instance.AppStore.IsVipFirstRun = false;

                        base.OnClose();
                        return;
                    }
                    //10元优惠券已领取，则不弹出该弹窗
                    var isReceived = AppManager.Current.DataManager.LocalStore.GetOrCreate(RegistryHelper.IsShowSubTenCouponReceived, () => false);
                    //10元优惠券未领取则弹出该弹窗
                    if (!isReceived)
                    {
                        // Accepting stores the flag, switches to coupon prices and returns without
                        // base.OnClose, so the page stays open with the new permanent price;
                        // declining falls through to a normal close.
                        var res = await Dialog.Show<VipCouponView>().GetResultAsync<bool>();
                        if (res)
                        {
                            //10元优惠券标识已领取
                            await AppManager.Current.DataManager.LocalStore.TrySetAsync(RegistryHelper.IsShowSubTenCouponReceived, true);
                            _vipCoupon = true;
                            await ChangePermanentGoods();
                            return;
                        }
                    }
                }
                base.OnClose();

                //界面关闭-挽回会员界面
                if (!AppManager.Current.Account.User.IsPermanentVip)
                {
                    // Source falls back to the entry assembly name, and the retention window is
                    // owned by this window's owner because this window is closing.
                    AppManager.Current.Payment.OpenCustomGoodsWindow(typeof(RetainTestView), () => new RetainTestViewModel
                    {
                        Source = Source ?? Assembly.GetEntryAssembly().GetName().Name
                    }, Window.Owner);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private async Task ChangePermanentGoods()
        {
            try
            {
                IsGoodsLoading = true;
                // With _vipCoupon now true, the id list may differ from the first load, and only
                // its first three ids are requested.
                var goodCodes = PaymentIdManage.GetVipPagePriceIds(_vipCoupon);
                if (goodCodes.Length > 0)
                {
                    var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync(goodCodes.Take(3).ToArray());
                    ChangeGoodsInfo(ref goods);
                    //按照顺序排序,永久>体验>年>月
                    IOrderedEnumerable<GoodsInfo> sorts = goods.OrderBy(p => p.VipType == VipType.Permanent ? 0 : 1).ThenByDescending(p => p.VipType);
                    // Only the permanent good in slot 0 is replaced; other goods keep their
                    // earlier prices, and if the new goods hold no permanent entry, FirstOrDefault
                    // puts null in that slot.
                    if (GoodsCollection[0].VipType == VipType.Permanent)
                    {
                        GoodsCollection[0] = sorts.FirstOrDefault(x => x.VipType == VipType.Permanent);
                    }
                    SelectGoods(GoodsCollection?.FirstOrDefault());
                    // The QR code is reloaded because the selected good's price has changed.
                    await LoadQrcodeAsync();
                }
            }
            catch
            {
            }
            finally
            {
                IsGoodsLoading = false;
            }
        }

        public override Task LoadedAsync()
        {
            EventTrack.SendVipPageShowEvent(Source);

            #region 初始化
            // Read before base.LoadedAsync so the flag is already set when goods and discounts are
            // chosen.
            _vipCoupon = AppManager.Current.DataManager.LocalStore.GetOrCreate(RegistryHelper.IsShowSubTenCouponReceived, () => false);

            #endregion

            return base.LoadedAsync();
        }

        protected override async Task LoadGoodsAsync()
        {
            try
            {
                // Cleared first so that a reload replaces the list instead of appending to it.
                GoodsCollection.Clear();
                IsGoodsLoading = true;

                var goodCodes = PaymentIdManage.GetVipPagePriceIds(_vipCoupon);
                if (goodCodes.Length > 0)
                {
                    var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync(goodCodes.ToArray());

                    #region A/B实验-2026异常人群运营降价方案
                    if (ABTestInfo.Subscription20251226Role == Subscription20251226Type.New)
                    {
                        //通过结算页有的是会员不能订阅的
                        await AppManager.Current.Account.UpdateUserSignInfoAsync();
                        // The sign info is refreshed first so a sign-up made elsewhere is seen; a
                        // null SignInfo counts as unsigned.
                        if (AppManager.Current.Account.User.SignInfo?.IsSign != true)
                        {
                            var subscribeIds = PaymentIdManage.GetSubscribePriceIds();
                            var subscribeGoods = await AppManager.Current.Payment.GetGoodsByIdsAsync(subscribeIds);

                            foreach (var good in subscribeGoods)
                            {
                                // ChangeGoodsInfo reads this anonymous object through dynamic to
                                // mark subscription goods.
                                good.Tag = new { IsSubscribe = true };
                            }

                            if (goods.Any(x => x.VipType == VipType.Month))
                            {
                                //需替换
                                var monthGood = goods.First(x => x.VipType == VipType.Month);
                                // Only the first month good is dropped. Remove and Append return
                                // new arrays, hence the reassignments.
                                goods = goods.Remove(monthGood);
                            }
                            goods = goods.Append(subscribeGoods);
                        }
                    }
                    #endregion

                    ChangeGoodsInfo(ref goods);
                    //按照顺序排序,永久>体验>年>月
                    IOrderedEnumerable<GoodsInfo> sorts = goods.OrderBy(p => p.VipType == VipType.Permanent ? 0 : 1).ThenByDescending(p => p.VipType);
                    foreach (var info in sorts.AsEnumerable())
                    {
                        GoodsCollection.Add(info);
                    }
                    // The first entry is the permanent plan whenever one was returned.
                    SelectGoods(GoodsCollection?.FirstOrDefault());
                 
                }
            }
            catch
            {
            }
            finally
            {
                IsGoodsLoading = false;
            }
        }

        protected override void ChangeGoodsInfo(ref GoodsInfo[] goodsArray)
        {
            // Uses the same flag as the id lookup, so the discount amounts match the price ids
            // that were loaded.
            DiscountAmount[] amounts = DiscountAmountHelper.GetDiscountAmounts(_vipCoupon);
            foreach (var info in goodsArray)
            {
                // Example: a price of 29.9 gives 29.9 / 30 = 0.9966…, which rounds to 1.00 per
                // day.
                info.Desc1 = $"折合: ￥{Math.Round(info.Price / 30, 2)}元/天";
                if (info.VipType == VipType.Permanent)
                {
                    CouponAmount = amounts.FirstOrDefault(x => x.VipType == VipType.Permanent).Amount;
                    info.Name = "永久";
                    // Example: a price of 198 with a permanent amount of 50 gives an original
                    // price of 248, shown with Desc2 "立减50".
                    info.OrgPrice = info.Price + CouponAmount;
                    info.Recommended = true;
                    info.Desc2 = $"立减{CouponAmount}";
                    // This replaces the per-day text computed above for the permanent plan.
                    info.Desc1 = "折合: ￥0.01元/天";
                }
                if (info.VipType == VipType.OneYear)
                {
                    info.Name = "一年";
                    var discount = amounts.FirstOrDefault(x => x.VipType == VipType.OneYear).Amount;
                    info.OrgPrice = info.Price + discount;
                }
                if (info.VipType == VipType.Month)
                {
                    var discount = amounts.FirstOrDefault(x => x.VipType == VipType.Month).Amount;
                    info.OrgPrice = info.Price + discount;
                    info.Name = "一个月";
                    // Holds the month price before the non-VIP reset below, so it is not the
                    // reverted original price.
                    MonthlyPrice = info.Price;
                }
                #region A/B实验-2026异常人群运营降价方案
                // Subscription goods other than the monthly one become the trial entry, while a
                // subscribed month good keeps the month naming above. The null check guards goods
                // that carry no tag.
                if (((dynamic)info.Tag) != null && ((dynamic)info.Tag)?.IsSubscribe == true && (info.VipType != VipType.Month))
                {
                    info.Name = "7天体验";
                    info.Recommended = true;
                    info.Desc2 = "新用户专享";
                }
                #endregion

                // Until the coupon flag is stored, non-VIP users see the original price;
                // ContentRendered later subtracts the discounts again.
                if (!AppManager.Current.Account.User.IsVip)
                {
                    if (!AppManager.Current.DataManager.LocalStore.GetOrCreate(RegistryHelper.IsShowCouponReceived, () => false))
                    {
                        #region A/B实验-优惠券

                        if (ABTestInfo.Coupons20251225Role == Coupons20251225Type.New)
                        {
                            if (info.VipType == VipType.Permanent)
                            {
                                // In the New group only the permanent plan is reverted, e.g. 198
                                // becomes 248, and the other plans keep their discounted price.
                                info.Price = info.OrgPrice;
                            }
                        }

                        #endregion
                        else
                        {
                            // The #endregion line between does not affect pairing; this else
                            // belongs to the Coupons20251225 check, so every good is reverted.
                            info.Price = info.OrgPrice;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Async void with its own catch, like OnClose, so rendering is not held up by the delay or
        /// the dialog.
        /// </summary>
        protected override async void ContentRendered()
        {
            try
            {
                if (!AppManager.Current.Account.User.IsVip && !AppManager.Current.DataManager.LocalStore.GetOrCreate(RegistryHelper.IsShowCouponReceived, () => false))
                {
                    #region A/B实验-优惠券

                    if (ABTestInfo.Coupons20251225Role == Coupons20251225Type.New)
                    {
                        // Waits 500 ms and then checks that the window is still loaded, because it
                        // may have closed in the meantime.
                        await Task.Delay(500);
                        if (Window is { IsLoaded: true })
                        {
                            // The dialog result is ignored, so the price is recalculated whether
                            // the coupon was accepted or dismissed.
                            await Dialog.Show<CouponReceiveView>("Vip").GetResultAsync<bool>();
                            // Always takes the non-coupon table, whatever _vipCoupon holds.
                            var amounts = DiscountAmountHelper.GetDiscountAmounts(false);
                            var good = GoodsCollection.FirstOrDefault(x => x.VipType == VipType.Permanent);
                            //原先优惠，减少优惠券
                            good.Price = good.OrgPrice - amounts.FirstOrDefault(x => x.VipType == VipType.Permanent).Amount;
                        }
                    }
                    else
                    {
                        await Task.Delay(500);
                        if (Window is { IsLoaded: true })
                        {
                            await Dialog.Show<LimitedTimeDiscountView>("Vip")
                                .Initialize<LimitedTimeDiscountViewModel>(vm =>
                                {

                                })
                                .GetResultAsync<bool>();

                            var amounts = DiscountAmountHelper.GetDiscountAmounts(false);
                            foreach (var good in GoodsCollection)
                            {
                                // Price equals OrgPrice here after the reset in ChangeGoodsInfo,
                                // so for example 248 − 50 brings the permanent plan back to 198;
                                // other VIP types keep their price.
                                good.Price = good.VipType switch
                                {
                                    VipType.Permanent => good.Price - amounts.FirstOrDefault(x => x.VipType == VipType.Permanent).Amount,
                                    VipType.OneYear => good.Price - amounts.FirstOrDefault(x => x.VipType == VipType.OneYear).Amount,
                                    VipType.Month => good.Price - amounts.FirstOrDefault(x => x.VipType == VipType.Month).Amount,
                                    _ => good.Price
                                };
                            }
                        }
                    }

                    #endregion

                    //重新加载二维码
                    await LoadQrcodeAsync();
                    // Stored even when the window was no longer loaded. From then on
                    // ChangeGoodsInfo keeps the discounted prices and this block is skipped.
                    AppManager.Current.DataManager.LocalStore.TrySet(RegistryHelper.IsShowCouponReceived, true);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
    }
}
