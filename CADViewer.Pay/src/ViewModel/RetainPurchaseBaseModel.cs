/*
 * Base for retention purchase pages. It derives the offer figures it displays from two price
 * lookups, lists the retain goods from highest price down and preselects the top one. The four
 * decimal fields hold display defaults until LoadGoodsAsync overwrites the ones it computes.
 * PurchaseCommand buys the selection with the Microsoft payment type.
 */
using CADViewer.Common.Mvvm;
using CADViewer.Pay.Utils;
using Torlavex.AppBase;
using System;
using System.Linq;
using System.Threading.Tasks;
namespace CADViewer.Pay.ViewModel
{
    public class RetainPurchaseBaseModel : CommonPurchaseBaseModel
    {
        /// <summary>
        /// Display defaults. ForeverOriginalPrice is replaced once the third-id lookup returns
        /// goods, and ContinueOffer and LimitedOfferPrice are replaced once the retain lookup also
        /// succeeds.
        /// </summary>
        private decimal limitedOffer =50;
        private decimal limitedOfferPrice = 35;
        private decimal foreverOriginalPrice = 0;
        private decimal continueOffer=6;
        public decimal ForeverOriginalPrice
        {
            get => foreverOriginalPrice;
            set => SetValue(ref foreverOriginalPrice, value);
        }

        public decimal LimitedOffer
        {
            get => limitedOffer;
            set => SetValue(ref limitedOffer, value);
        }

        public decimal LimitedOfferPrice
        {
            get => limitedOfferPrice;
            set => SetValue(ref limitedOfferPrice, value);
        }
        public decimal ContinueOffer { get => continueOffer; set => SetValue(ref continueOffer, value); }

        public RelayCommand PurchaseCommand => new RelayCommand(Purchase);

        protected override async Task LoadGoodsAsync()
        {
            try
            {
                var goodId = PaymentIdManage.GetThirdId();
                if (!string.IsNullOrEmpty(goodId))
                {
                    var good = await AppManager.Current.Payment.GetGoodsByIdsAsync(goodId);
                    if (good.Any())
                    { 
                        // The original price is shown as the third good's price plus the coupon,
                        // for example 88 + 20 = 108.
                        ForeverOriginalPrice=good.First().Price+CouponAmount;

                        goodId = PaymentIdManage.GetRetainId();
                        if (!string.IsNullOrEmpty(goodId))
                        {
                            var retainGoods = await AppManager.Current.Payment.GetGoodsByIdsAsync(goodId);
                            // The continuing offer is the gap between the third good and the first
                            // retain good, for example 88 − 68 = 20. An empty retain result makes
                            // First throw, and the catch then skips the listing below.
                            ContinueOffer = good.First().Price- retainGoods.First().Price;
                            // Takes back the coupon added above, so this equals the third good's
                            // price: 108 − 20 = 88.
                            LimitedOfferPrice=ForeverOriginalPrice-CouponAmount;
                        }
                    }
                }
                // The retain id is looked up again here to build the list itself, whether or not
                // the third id existed.
                var goodCodes = PaymentIdManage.GetRetainId();
                if (!string.IsNullOrEmpty(goodCodes))
                {
                    var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync(goodCodes);
                    foreach (var info in goods.OrderByDescending(p => p.Price))
                    {
                        GoodsCollection.Add(info);
                    }
                    SelectGoods(GoodsCollection?.FirstOrDefault());
                }


            }
            catch
            {

            }
            finally
            {
                // Every path, including a swallowed failure, clears the loading flag.
                IsGoodsLoading = false;
            }
        }

        /// <summary>
        /// Builds a MicroPayment order for SelectedGoods, which must be non-null, and awaits the
        /// pay window owned by Window.
        /// </summary>
        private async void Purchase()
        {
            var orderInfo = new OrderInfo
            {
                PayType = Torlavex.Models.App.PayType.MicroPayment,
                GoodsId = SelectedGoods.Id
            };
            var ret = await AppManager.Current.Payment.OpenPayWindowAsync(orderInfo, Window);
            if (ret)
            {
            }
        }
    }
}
