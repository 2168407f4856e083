/*
 * Drives the retention offer view. Loading sends a show event. LoadGoodsAsync then reads whether
 * the coupon was received and fetches the VIP page goods for that case. From them it derives the
 * coupon amount, the original permanent price and the gap to the retain good. The retain good is
 * then loaded into GoodsCollection and selected, and IsGoodsLoading is cleared in finally whether
 * loading completes or throws.
 */
using CADViewer.Common.Analysis;
using CADViewer.Common.Helper;
using CADViewer.Common.Utils;
using CADViewer.Pay.Helper;
using CADViewer.Pay.Utils;
using CADViewer.Pay.ViewModel;
using Torlavex.AppBase;
using Torlavex.Models.App;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace CADViewer.Pay.ViewModel
{
    public class RetainTestViewModel : RetainPurchaseBaseModel
    {
        public override string WindowName { get => "挽留弹窗"; }
        public override Task LoadedAsync()
        {
            EventTrack.SendVipCloseRetainShowEvent(Source);
            return base.LoadedAsync();
        }

        protected override async Task LoadGoodsAsync()
        {
            try
            {
                var hasCoupon = await AppManager.Current.DataManager.LocalStore
                    .GetAsync<bool>(RegistryHelper.IsShowSubTenCouponReceived);
                var goodIds = PaymentIdManage.GetVipPagePriceIds(hasCoupon);
                var good = await AppManager.Current.Payment.GetGoodsByIdsAsync(goodIds);
                if (good.Length > 0)
                {
                    var discounts = DiscountAmountHelper.GetDiscountAmounts(hasCoupon);

                    CouponAmount = discounts.First(x => x.VipType == VipType.PermanentDiscount).Amount;
                    // Both First calls throw when no PermanentDiscount entry exists, and the catch
                    // below then ends loading with nothing added. Example: a price of 98 and a
                    // coupon of 10 give an original price of 108.
                    ForeverOriginalPrice = good.First(x => x.VipType == VipType.PermanentDiscount).Price + CouponAmount;
                    var goodId = PaymentIdManage.GetRetainId();
                    if (!string.IsNullOrEmpty(goodId))
                    {
                        var retainGoods = await AppManager.Current.Payment.GetGoodsByIdsAsync(new[] { goodId });
                        // ContinueOffer is the permanent price less the retain price, e.g. 98 - 68
                        // = 30. LimitedOfferPrice comes back to the permanent price itself, 108 -
                        // 10 = 98.
                        ContinueOffer = good.First(x => x.VipType == VipType.PermanentDiscount).Price - retainGoods.First().Price;
                        LimitedOfferPrice = ForeverOriginalPrice - CouponAmount;
                    }
                }
                var goodCodes = PaymentIdManage.GetRetainId();
                if (!string.IsNullOrEmpty(goodCodes))
                {
                    var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync(new[] { goodCodes });
                    // The goods are sorted by price descending, so the item selected below is the
                    // dearest one.
                    foreach (var item in goods.OrderByDescending(p => p.Price))
                    {
                        GoodsCollection.Add(item);
                    }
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

        public override void OnClose()
        {
            base.OnClose();
            AdsUtil.DisplayAds("AD_SLOT_ID_PLACEHOLDER", showCloseNotice: true, ownerWindow: null);
        }
    }
}
