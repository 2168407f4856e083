/*
 * View model for the app-close retention purchase popup, built on the shared purchase base model.
 * On load it sends a show event and sets a one-minute countdown before the base load runs; goods
 * come from one id supplied by PaymentIdManage, and closing runs the base close before sending a
 * close event.
 */
using CADViewer.Common.Analysis;
using CADViewer.Common.Model;
using CADViewer.Pay.Utils;
using Torlavex.AppBase;
using Torlavex.AppBase.Pay;
using Torlavex.Models.App;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace CADViewer.Pay.ViewModel
{
    public class AppCloseRetainViewModel : VipPurchaseBaseModel
    {
        /// <summary>加载数据</summary>
        public override void OnLoad()
        {
            EventTrack.SendAppCloseRetainShowEvent();

            //app关闭弹窗使用60s
            this.CountdownTimeMode = CountdownMode.OneMinute;

            base.OnLoad();
        }

        //加载商品
        protected override async Task LoadGoodsAsync()
        {
            try
            {
                this.IsGoodsLoading = true;

                string goodCodes = PaymentIdManage.GetAppCloseRetainId();
                // An empty id adds and selects nothing; a null id throws here and ends in the
                // catch, which only clears the loading flag.
                if (goodCodes.Length > 0)
                {
                    var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync(new[] { goodCodes });
                    // Sorting by descending price makes the FirstOrDefault selection below pick
                    // the highest-priced item.
                    foreach (var info in goods.OrderByDescending(p => p.Price))
                        this.GoodsCollection.Add(info);

                    SelectGoods(this.GoodsCollection?.FirstOrDefault());
                }

                this.IsGoodsLoading = false;
            }
            catch
            {
                this.IsGoodsLoading = false;
            }
        }

        /// <summary>关闭时</summary>
        public override void OnClose()
        {
            base.OnClose();

            EventTrack.SendAppCloseRetainCloseEvent();
        }



    }
}
