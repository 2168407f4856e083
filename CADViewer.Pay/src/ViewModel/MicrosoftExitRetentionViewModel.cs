/*
 * Exit retention popup that compares the permanent goods by price. The top three prices set
 * PermanentGood, RetainGood and the two discount figures, and only the third is offered for
 * purchase. OnLoad raises IsGoodsLoading before the base load runs. Closing sends a tracking event
 * after the base close.
 */
using CADViewer.Common.Analysis;
using CADViewer.Pay.Utils;
using Torlavex.AppBase;
using Torlavex.Models.App;
using System;
using System.Linq;
using System.Threading.Tasks;


namespace CADViewer.Pay.ViewModel
{
    public class MicrosoftExitRetentionViewModel : RetainPurchaseBaseModel
    {
        public override string WindowName => "挽留弹窗";
        public override void OnLoad()
        {
            base.IsGoodsLoading = true;

            base.OnLoad();
        }

        private Torlavex.Models.App.GoodsInfo retainGood;
        private Torlavex.Models.App.GoodsInfo permanentGood;
        private decimal limitedDiscount = 0m;
        private decimal reduceAgain = 0m;
        public Torlavex.Models.App.GoodsInfo RetainGood { get => retainGood; set => SetValue(ref retainGood, value); }
        public Torlavex.Models.App.GoodsInfo PermanentGood { get => permanentGood; set => SetValue(ref permanentGood, value); }
        public decimal LimitedDiscount { get => limitedDiscount; set => SetValue(ref limitedDiscount, value); }
        public decimal ReduceAgain { get => reduceAgain; set => SetValue(ref reduceAgain, value); }

       

        protected override async Task LoadGoodsAsync()
        {
            try
            {
                var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync();

                IsGoodsLoading = true;
                // Permanent goods only, most expensive first.
                var permanentGoods = goods.Where(tp => tp.VipType == VipType.Permanent).OrderByDescending(p => p.Price).ToList();

                // Example: prices 298, 198 and 148 give ForeverOriginalPrice 298, LimitedDiscount
                // 100 and ReduceAgain 50.
                if (permanentGoods.Count > 2)
                {
                    PermanentGood = permanentGoods.First();
                    RetainGood = permanentGoods[1];
                    // Reads the field that the PermanentGood setter just stored.
                    ForeverOriginalPrice = permanentGood.Price;
                    if (retainGood != null)
                    {
                        LimitedDiscount = ForeverOriginalPrice - retainGood.Price;
                        ReduceAgain = retainGood.Price - permanentGoods[2].Price;
                    }
                }

                // The third-highest permanent price is the only item listed, so it is also the one
                // selected.
                GoodsCollection.Add(permanentGoods[2]);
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

        public override void OnClose()
        {
            base.OnClose();
            // Sent after the base close has run.
            EventTrack.SendAppCloseRetainCloseEvent();
        }
    }
}
