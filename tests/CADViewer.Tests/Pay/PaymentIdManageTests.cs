/*
 * Checks which goods ids the payment id table returns for each platform, price A/B group, version
 * core and test-environment flag. All four are static settings, so the constructor and Dispose
 * both reset them to production, the Default group and an empty version. Each test then sets only
 * what it varies. Every expected array lists ids in the order the getters return them.
 */
using CADViewer.Common.ABTest;
using CADViewer.Common.Model;
using CADViewer.Pay.Utils;
using Torlavex.AppBase;
using Torlavex.Models.App;
using Xunit;

namespace CADViewer.Tests.Pay
{
    /// <summary>
    /// The goods ids the VIP pages ask for, per platform and A/B group.
    /// </summary>
    public class PaymentIdManageTests : System.IDisposable
    {
        /// <summary>
        /// Resetting before the test as well as after means a value left by another test class in
        /// the same process cannot leak in.
        /// </summary>
        public PaymentIdManageTests()
        {
            AppManager.Current.IsTestEnvironment = false;
            ABTestInfo.Price20250923Role = Price20250923Type.Default;
            AppStartConfig.Current.VersionCore = "";
        }

        public void Dispose()
        {
            AppManager.Current.IsTestEnvironment = false;
            ABTestInfo.Price20250923Role = Price20250923Type.Default;
            AppStartConfig.Current.VersionCore = "";
        }

        [Fact]
        public void PriceTestGroupGetsItsOwnIdsAndTheControlCouponId()
        {
            AppManager.Current.AppInfo.Platform = PublishPlatform.QianCad;
            // In the Default group, the true flag still yields three ids, with 0910 in the last
            // slot.
            Assert.Equal(new[] { "0913", "0911", "0910" }, PaymentIdManage.GetVipPagePriceIds(true));

            ABTestInfo.Price20250923Role = Price20250923Type.Test;

            Assert.Equal(new[] { "02736", "02735", "02734" }, PaymentIdManage.GetVipPagePriceIds());
            // With the flag, the last slot keeps the Default group's 0910 while the first two take
            // the Test group's ids.
            Assert.Equal(new[] { "02736", "02735", "0910" }, PaymentIdManage.GetVipPagePriceIds(true));
            Assert.Equal("01346", PaymentIdManage.GetRetainId());
            Assert.Equal("02737", PaymentIdManage.GetAppCloseRetainId());
        }

        [Fact]
        public void VersionCoreSplitsAPlatform()
        {
            AppManager.Current.AppInfo.Platform = PublishPlatform.TangentCad;
            // VersionCore 1030 selects its own rows on this platform; an unlisted value such as
            // 9999 below falls back to the platform's ordinary ids.
            AppStartConfig.Current.VersionCore = "1030";

            Assert.Equal(new[] { "03357", "03356", "03353" }, PaymentIdManage.GetVipPagePriceIds());
            Assert.Equal("03354", PaymentIdManage.GetRetainId());
            Assert.Equal("03355", PaymentIdManage.GetAppCloseRetainId());

            AppStartConfig.Current.VersionCore = "9999";
            Assert.Equal(new[] { "0921", "0919", "0918" }, PaymentIdManage.GetVipPagePriceIds());
        }

        [Fact]
        public void UnlistedPlatformFallsToTheDefaultRows()
        {
            // Qh360 has no rows of its own here, so every getter returns the default rows.
            AppManager.Current.AppInfo.Platform = PublishPlatform.Qh360;

            Assert.Equal(new[] { "01303", "01301", "01300" }, PaymentIdManage.GetVipPagePriceIds(true));
            Assert.Equal("01300", PaymentIdManage.GetThirdId());
            Assert.Equal("01302", PaymentIdManage.GetRetainId());
            Assert.Equal("02169", PaymentIdManage.GetAppCloseRetainId());
            Assert.Equal(new[] { "01767", "01766", "01765" }, PaymentIdManage.GetPointPriceIds());
        }

        [Fact]
        public void TestEnvironmentUsesTheTestGoodsAndThirdIdFallsBack()
        {
            AppManager.Current.AppInfo.Platform = PublishPlatform.HcCad;
            // In the test environment the VIP page and subscription lists shrink to single test
            // goods, and GetThirdId returns 01300, the same id the default rows give.
            AppManager.Current.IsTestEnvironment = true;

            Assert.Equal(new[] { "02646" }, PaymentIdManage.GetVipPagePriceIds());
            Assert.Equal(new[] { "02638" }, PaymentIdManage.GetSubscribePriceIds());
            Assert.Equal("01300", PaymentIdManage.GetThirdId());
            // The points ids have no test-environment branch.
            Assert.Equal(new[] { "03083", "03082", "03081" }, PaymentIdManage.GetPointPriceIds());
        }
    }
}
