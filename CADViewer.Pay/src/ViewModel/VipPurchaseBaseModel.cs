using CADViewer.Common.Mvvm;
using CADViewer.Pay.Extended;
using Torlavex.AppBase;
using Torlavex.Models.App;
using System.Threading.Tasks;

namespace CADViewer.Pay.ViewModel
{
    /// <summary>
    /// Base of the VIP purchase pages: the pages relabel their goods in ChangeGoodsInfo, show demo
    /// goods while loading, and open the pay window for the selected good.
    /// </summary>
    public class VipPurchaseBaseModel : CommonPurchaseBaseModel
    {
        public RelayCommand OpenPayWindowCommand => new RelayCommand(() => OpenPayWindow());

        protected virtual void ChangeGoodsInfo(ref GoodsInfo[] goodsArray)
        {
        }

        protected virtual Task OpenPayWindow()
        {
            var orderInfo = new OrderInfo
            {
                GoodsId = SelectedGoods.Id,
                PayType = GetPayTypeInfo().PayType,
                Price = SelectedGoods.Price,
                Source = Source
            };
            return AppManager.Current.Payment.OpenPayWindowAsync(orderInfo, Window);
        }

        /// <summary>
        /// Placeholder plans shown while the goods load, or when loading fails.
        /// </summary>
        protected void ShowDemoGoods()
        {
            GoodsCollection.Clear();
            foreach (var vipType in new[] { VipType.Permanent, VipType.Year1, VipType.Month1 })
            {
                GoodsCollection.Add(new GoodsInfo { VipType = vipType, Name = vipType.GetVipName() });
            }
        }
    }
}
