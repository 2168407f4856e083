/*
 * VIP retention view model that MicrosoftVipView2ViewModel opens when it closes. It replaces the
 * goods list with the goods for the retain ids, keeps the order they arrive in and preselects the
 * first.
 */
using CADViewer.Pay.Utils;
using Torlavex.AppBase;
using Torlavex.Models.App;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace CADViewer.Pay.ViewModel
{
    /// <summary>
    /// VIP挽留
    /// </summary>
    public class MicrosoftVipRetainViewModel : VipPurchaseBaseModel
    {
        protected override async Task LoadGoodsAsync()
        {
            try
            {
                GoodsCollection.Clear();
                IsGoodsLoading = true;
                // The retain ids alone decide which goods appear, since no filtering or sorting
                // follows.
                var codes = PaymentIdManage.GetRetainId();
                var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync(codes);
                
               foreach (var good in goods)
                {
                    GoodsCollection.Add(good);
                }
                SelectGoods(GoodsCollection.FirstOrDefault());
            }
            catch
            {
            }
            finally
            {
                IsGoodsLoading = false;
            }
        }
    }
}
