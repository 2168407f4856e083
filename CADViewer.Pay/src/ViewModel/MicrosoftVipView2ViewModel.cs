/*
 * VIP page that lists the most expensive permanent good, followed by the non-permanent goods from
 * highest price down, and preselects the permanent one. Closing it for a user who is not a
 * permanent VIP opens the VIP retention window with MicrosoftVipRetainViewModel, under the same
 * owner as this window.
 */
using CADViewer.Pay.Utils;
using CADViewer.Pay.View;
using Torlavex.AppBase;
using Torlavex.AppBase.Common;
using Torlavex.Models.App;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace CADViewer.Pay.ViewModel
{
    /// <summary>
    /// VIP挽留
    /// </summary>
    public class MicrosoftVipView2ViewModel : VipPurchaseBaseModel
    {
        public override string WindowName => "Vip挽留界面";
        

        protected override async Task LoadGoodsAsync()
        {
            try
            {
                GoodsCollection.Clear();
                IsGoodsLoading = true;

                var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync(PaymentIdManage.GetVipPagePriceIds(false));
                
                // Only the highest-priced permanent good is added, and it goes ahead of every
                // non-permanent good.
                var permanentGood = goods.Where(tp => tp.VipType == VipType.Permanent).OrderByDescending(p => p.Price);
                GoodsCollection.Add(permanentGood.FirstOrDefault());
                var timeGoods = goods.Where(tp => tp.VipType != VipType.Permanent).OrderByDescending(p => p.Price);
                foreach (var info in timeGoods)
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

        public override void OnClose()
        {
            // The base close runs first, and only then is the retention window opened.
            base.OnClose();
            if (!AppManager.Current.Account.User.IsPermanentVip)
            {
                // PageSource passes on the current Source and falls back to the entry assembly
                // name when Source is null.
                AppManager.Current.Payment.OpenCustomGoodsWindow(typeof(MicrosoftVipRetainView),
                    typeof(MicrosoftVipRetainViewModel), Window.Owner, new GoodsWindowSettings
                    {
                        PageSource = Source ?? Assembly.GetEntryAssembly().GetName().Name,
                    });
            }
        }
    }
}
