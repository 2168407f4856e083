/*
 * Checks the per-plan discount amounts the helper returns for the coupon A/B group, with and
 * without the close-page coupon. Each test sets the static group, and Dispose resets it to
 * Contrast because the helper reads it as shared state.
 */
using System.Linq;
using CADViewer.Common.ABTest;
using CADViewer.Pay.Helper;
using Torlavex.Models.App;
using Xunit;

namespace CADViewer.Tests.Pay
{
    /// <summary>
    /// The "立减" amounts per plan, by coupon A/B group and the close-page coupon.
    /// </summary>
    public class DiscountAmountHelperTests : System.IDisposable
    {
        public void Dispose()
        {
            ABTestInfo.Coupons20251225Role = Coupons20251225Type.Contrast;
        }

        /// <summary>
        /// Reduces the results to their amounts in returned order, which runs permanent, one-year,
        /// monthly.
        /// </summary>
        private static int[] Amounts(DiscountAmount[] amounts) => amounts.Select(x => x.Amount).ToArray();

        [Fact]
        public void CouponTestGroupShowsLowerAmountsAndTheCloseCouponAddsToPermanentOnly()
        {
            ABTestInfo.Coupons20251225Role = Coupons20251225Type.Test;

            Assert.Equal(new[] { 50, 30, 20 }, Amounts(DiscountAmountHelper.GetDiscountAmounts()));
            // With the close coupon only the permanent amount rises, from 50 to 70, while the
            // one-year and monthly amounts stay at 30 and 20.
            Assert.Equal(new[] { 70, 30, 20 }, Amounts(DiscountAmountHelper.GetDiscountAmounts(true)));
            // Page 4 ignores the coupon group.
            Assert.Equal(new[] { 273, 157, 83 }, Amounts(DiscountAmountHelper.GetDiscount4Amounts()));
        }

        [Fact]
        public void OtherGroupsShowTheControlAmounts()
        {
            ABTestInfo.Coupons20251225Role = Coupons20251225Type.New;

            var amounts = DiscountAmountHelper.GetDiscountAmounts(true);

            Assert.Equal(new[] { 293, 157, 83 }, Amounts(amounts));
            // The pages look the amounts up under their own plan names.
            Assert.Equal(293, amounts.First(x => x.VipType == VipType.Permanent).Amount);
            // PermanentDiscount resolves to the same 293 as Permanent, so a page asking under
            // either plan name gets it.
            Assert.Equal(293, amounts.First(x => x.VipType == VipType.PermanentDiscount).Amount);
            Assert.Equal(157, amounts.First(x => x.VipType == VipType.OneYear).Amount);
            Assert.Equal(83, amounts.First(x => x.VipType == VipType.Monthly).Amount);
        }
    }
}
