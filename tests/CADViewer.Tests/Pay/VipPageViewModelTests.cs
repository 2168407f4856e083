/*
 * Loads the VIP page view model against the goods served by the base class's server and checks the
 * goods order, labels and prices. The constructor pins the platform, the test-environment flag and
 * three A/B roles, because the goods ids and discount amounts depend on them. Whether the shown
 * prices are discounted turns on the IsShowCouponReceived entry in the local store.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CADViewer.Common.ABTest;
using CADViewer.Common.Helper;
using CADViewer.Pay.ViewModel;
using Torlavex.AppBase;
using Torlavex.Models.App;
using CADViewer.Tests.Framework;
using Xunit;

namespace CADViewer.Tests.Pay
{
    /// <summary>
    /// The VIP page's goods as the page loads them from the goods service stand-in.
    /// </summary>
    public class VipPageViewModelTests : ProgramManagersTestBase
    {
        public VipPageViewModelTests()
        {
            AppManager.Current.IsTestEnvironment = false;
            AppManager.Current.AppInfo.Platform = PublishPlatform.QianCad;
            ABTestInfo.Price20250923Role = Price20250923Type.Default;
            ABTestInfo.Coupons20251225Role = Coupons20251225Type.Contrast;
            ABTestInfo.Subscription20251226Role = Subscription20251226Type.Default;
        }

        [Fact]
        public async Task NonVipSeesPermanentFirstAtTheUndiscountedPrices()
        {
            var vm = new VipPageViewModel { Source = "Test" };

            await vm.LoadedAsync();

            Assert.Equal(new[] { "0910", "0911", "0913" }, vm.GoodsCollection.Select(x => x.Id));
            var permanent = vm.GoodsCollection[0];
            Assert.Equal("永久", permanent.Name);
            Assert.Equal("立减273", permanent.Desc2);
            Assert.True(permanent.Recommended);
            // Until the coupon dialog has been shown, a non-VIP sees the price before the discount.
            Assert.Equal(198 + 273, permanent.Price);
            // With no coupon shown, Price and OrgPrice match: 198 + 273 = 471 for the permanent
            // plan, whose Desc2 carries the same 273.
            Assert.Equal(permanent.OrgPrice, permanent.Price);
            Assert.Equal(128 + 157, vm.GoodsCollection[1].Price);
            Assert.Equal(48 + 83, vm.GoodsCollection[2].Price);
            // MonthlyPrice is the base 48, not the 131 (48 + 83) shown on the monthly goods.
            Assert.Equal(48, vm.MonthlyPrice);
            Assert.Same(permanent, vm.SelectedGoods);
        }

        [Fact]
        public async Task OnceTheCouponWasShownThePricesStayDiscounted()
        {
            // Marking the coupon as shown switches Price to the base amounts, while OrgPrice still
            // carries the added discount, for example 471 for the permanent plan.
            AppManager.Current.DataManager.LocalStore.TrySet(RegistryHelper.IsShowCouponReceived, true);
            var vm = new VipPageViewModel { Source = "Test" };

            await vm.LoadedAsync();

            Assert.Equal(new decimal[] { 198, 128, 48 }, vm.GoodsCollection.Select(x => x.Price));
            Assert.Equal(198 + 273, vm.GoodsCollection[0].OrgPrice);
        }
    }
}
