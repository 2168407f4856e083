/*
 * Wraps one GoodsInfo as an item in the VIP page's goods list.
 */
using Torlavex.Models.App;

namespace CADViewer.Pay.ViewModel
{
    /// <summary>
    /// 视频会员页的商品项
    /// </summary>
    public class GoodItem
    {
        public GoodsInfo GoodsInfo { get; set; }
    }
}
