/*
 * Supplies the discount amounts shown next to the three membership choices (Free, Year1, Month1,
 * in that order). The figures depend on an A/B test role, and an optional coupon adds an extra
 * amount to the Free entry only.
 */
using CADViewer.Common.ABTest;
using Torlavex.Models.App;

namespace CADViewer.Pay.Helper
{

    public static class DiscountAmountHelper
    {
        /// <summary>
        /// VIP页面优惠券会员选择价格展示
        /// </summary>
        /// <returns></returns>
        public static DiscountAmount[] GetDiscountAmounts(bool vipCoupon=false)
        {
            // Test-role example: vipCoupon true gives 50 + 20 = 70 for Free, while Year1 and
            // Month1 stay at 30 and 20.
            if (ABTestInfo.Coupons20251225Role==Coupons20251225Type.Test)
            {
                return new[]
               {
                 new DiscountAmount(vipCoupon?50+CloseVipPageDiscountAmount(): 50, VipType.Free),
                 new DiscountAmount(30, VipType.Year1),
                 new DiscountAmount(20, VipType.Month1)
             };
            }   


            // Control figures: Free is 273, or 273 + 20 = 293 with vipCoupon.
            return new[]
                    {
                 new DiscountAmount(vipCoupon?273+CloseVipPageDiscountAmount():273, VipType.Free),
                 new DiscountAmount(157, VipType.Year1),
                 new DiscountAmount(83, VipType.Month1)
                        };
        }
        /// <summary>
        /// 优惠券会员选择价格展示
        /// </summary>
        /// <returns></returns>
        public static DiscountAmount[] GetDiscount4Amounts()
        {
            // Same figures as the control branch without a coupon, and the A/B test role does not
            // affect them.
            return new[]
            {
                 new DiscountAmount(273, VipType.Free),
                 new DiscountAmount(157, VipType.Year1),
                 new DiscountAmount(83, VipType.Month1)
            };
        }

        /// <summary>
        /// 额外优惠金额
        /// </summary>
        /// <returns></returns>
        public static int CloseVipPageDiscountAmount()
        {
            // Fixed extra amount added to the Free entry when GetDiscountAmounts gets vipCoupon
            // true.
            return 20;
        }

    }
    /// <summary>
    /// Value type, so reading an array element into a variable copies it, and setting its
    /// properties does not change the array.
    /// </summary>
    public struct DiscountAmount
    {
        public DiscountAmount(int amount, VipType vipType)
        {
            Amount = amount;
            VipType = vipType;
        }

        public int Amount { get; set; }
        public VipType VipType { get; set; }
    }
}
