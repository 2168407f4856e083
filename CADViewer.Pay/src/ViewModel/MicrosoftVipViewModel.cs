/*
 * VIP purchase page that lists all goods from highest price down, preselects the top one and buys
 * the selection with the Microsoft payment type. CloseCommand and PurchaseCommand are built anew
 * on every read and route to OnClose and Purchase.
 */
using CADViewer.Common.Analysis;
using CADViewer.Common.Mvvm;
using Torlavex.AppBase;
using Torlavex.Models.App;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace CADViewer.Pay.ViewModel
{
    public class MicrosoftVipViewModel : CommonPurchaseBaseModel
    {

        public override string WindowName => "Vip挽留界面";

        public RelayCommand CloseCommand => new RelayCommand(OnClose);
        public RelayCommand PurchaseCommand => new RelayCommand(Purchase);

        protected override async Task LoadGoodsAsync()
        {
            try
            {
                IsGoodsLoading = true;
                // No ids are passed, and the list is not cleared first, so a second load appends
                // to what is already there.
                var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync();
                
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

        /// <summary>
        /// Builds a MicroPayment order for the selected good and awaits the pay window owned by
        /// Window. SelectedGoods must be non-null because its Id is read directly.
        /// </summary>
        private async void Purchase()
        {
            var info = new OrderInfo
            {
                PayType = PayType.MicroPayment,
                GoodsId = SelectedGoods.Id
            };
            var ret = await AppManager.Current.Payment.OpenPayWindowAsync(info, Window);
            if (ret)
            {
            }
        }
    }
}
