/*
 * Shows the app-close retention goods. LoadGoodsAsync replaces the list with the goods for the
 * close-retain id and preselects the first one. Opening the pay window reports a tracking event
 * first.
 */
using CADViewer.Common.Analysis;
using CADViewer.Pay.Utils;
using Torlavex.AppBase;
using Torlavex.Models.App;
using System.Linq;
using System.Threading.Tasks;


namespace CADViewer.Pay.ViewModel
{
    /// <summary>
    /// 微软应用关闭挽留
    /// </summary>
    public class MicrosoftCloseRetainViewModel : VipPurchaseBaseModel
    {
       

        protected override async Task LoadGoodsAsync()
        {
            try
            {
                // Clearing first keeps repeated loads from stacking goods.
                GoodsCollection.Clear();
                IsGoodsLoading = true;
                var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync(PaymentIdManage.GetAppCloseRetainId());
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
                // Any fetch failure is swallowed by the empty catch, and the loading flag is still
                // turned off here.
                IsGoodsLoading = false;
            }
        }

        protected override Task OpenPayWindow()
        {
            // Reported before the base opens the pay window.
            EventTrack.FunctionReport("OpenPayWindow", "7DayFree");
            return base.OpenPayWindow();
        }
    }
}
