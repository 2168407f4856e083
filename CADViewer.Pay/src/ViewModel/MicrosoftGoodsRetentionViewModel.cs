/*
 * Lists a single permanent good, the second cheapest, and preselects it. Load errors are
 * swallowed, and the loading flag is cleared either way.
 */
using CADViewer.Pay.Utils;
using Torlavex.AppBase;
using Torlavex.Models.App;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace CADViewer.Pay.ViewModel
{
    public class MicrosoftGoodsRetentionViewModel : VipPurchaseBaseModel
    {
       
        protected override async Task LoadGoodsAsync()
        {
            try
            {
                GoodsCollection.Clear();
                IsGoodsLoading = true;
                var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync();

                // Sorted by ascending price, so index 1 is the second-cheapest permanent good:
                // prices 98, 148 and 298 list 148.
                var permanentGoods = goods.Where(tp => tp.VipType == VipType.Permanent).OrderBy(p => p.Price).ToList();

                GoodsCollection.Add(permanentGoods[1]);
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
