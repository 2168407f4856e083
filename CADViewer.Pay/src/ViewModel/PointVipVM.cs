/*
 * Points purchase page. LoadGoodsAsync fetches the point price ids, ModifyGoods rewrites each
 * good's labels and marks one as recommended with the coupon shown, and the goods are then listed
 * from highest price down with the top one preselected. Closing sends a tracking event before the
 * base close.
 */
using Torlavex.AppBase;
using Torlavex.Models.App;
using CADViewer.Pay.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CADViewer.Common.Analysis;

namespace CADViewer.Pay.ViewModel
{
    internal class PointVipVM:CommonPurchaseBaseModel
    {
        public override void OnClose()
        {
            EventTrack.SendClosePointsVipEvent();
            base.OnClose();
        }

        protected override async  Task LoadGoodsAsync()
        {
            try
            {
                var ids = PaymentIdManage.GetPointPriceIds();

                var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync(ids);
                ModifyGoods(goods);
                foreach (var info in goods.OrderByDescending(p => p.Price))
                {
                    GoodsCollection.Add(info);
                }
                SelectGoods(GoodsCollection?.FirstOrDefault());


            }
            catch
            {

            }
            finally
            {
                IsGoodsLoading = false;
            }
        }

        protected override void ModifyGoods(IEnumerable<GoodsInfo> infos)
        {
            base.ModifyGoods(infos);
            if (infos?.Count()>0)
            {
                // Sorted by VipType enum value, descending, and the first item becomes the
                // recommended one.
                var orderedGoods = infos.OrderByDescending(x => x.VipType).ToList();
                orderedGoods.FirstOrDefault().Recommended = true;
                foreach (var item in orderedGoods)
                {
                    item.Name = $"{item.BuyCount}点数";
                    // Per-point price rounded to two places: 10 for 3 points gives 3.33. A
                    // BuyCount of zero throws on the division.
                    item.Desc1 = $"折合: ￥{Math.Round(item.Price / item.BuyCount, 2)}元/点";
                    // Only the recommended item's original price is raised by the coupon, so price
                    // 99 with CouponAmount 20 shows 119 and a "reduce 20" line. The other items
                    // keep their OrgPrice and get an empty Desc2.
                    item.OrgPrice = item.Recommended? item.Price + CouponAmount : item.OrgPrice;
                    item.Desc2 = item.Recommended ? $"立减{CouponAmount}" : "";                    
                }
            }
        }
    }
}
