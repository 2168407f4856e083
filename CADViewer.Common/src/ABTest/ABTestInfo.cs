namespace CADViewer.Common.ABTest
{
    /// <summary>
    /// The string constants are experiment names, and the static fields below hold the group the
    /// user is currently in for each experiment. The names follow no single format, so always refer
    /// to them through these constants.
    /// </summary>
    public class ABTestInfo
    {
        /// <summary>
        /// 价格调整AB测试 20241108
        /// </summary>
        public const string ABQH360PriceTest = "PriceTest1108";
        /// <summary>
        /// 价格调整AB测试 20240712
        /// </summary>
        public const string ABEvritraLYPriceTest = "PriceTest_240712";
        /// <summary>
        /// 新价格调整AB测试 20250821
        /// </summary>
        public const string NewABEvritraLYPriceTest = "PriceTest20250821";
        /// <summary>
        /// SHX及图框AB测试 20240612
        /// </summary>
        public const string ABQH360SHXTest = "SHXTest_240612";
        /// <summary>
        /// 试用次数AB测试 20240802
        /// </summary>
        public const string ABTrialCountTest = "TrialCountTest_240802";
        /// <summary>
        /// 试用文件打开限次AB测试 20240806
        /// </summary>
        public const string ABLimitTwiceTest = "LimitTwiceTest_240806";
        /// <summary>
        /// 试用文件打开限次AB测试 20240904
        /// </summary>
        public const string ABQH360LimitTwiceTest = "LimitTwiceTest_240904";
        /// <summary>
        /// SDK版本AB测试 20240910
        /// </summary>
        public const string ABSDKVersionTest = "SDKVersionTes_240910";
        /// <summary>
        /// 无账号登录AB测试 20241115
        /// pc端复制老copy出来的，所以测试名称命名过期了
        /// </summary>
        public const string ABNoAccountLoginTest = "NoAccountLoginTest_241115";
        /// <summary>
        /// 优惠券弹窗AB测试 20241119
        /// </summary>
        public const string ABCouponPopupTest = "CouponPopupTest_241119";
        /// <summary>
        /// 免1天AB测试 20241126
        /// </summary>
        public const string ABFreeOneDayTest = "FreeOneDayTest_241126";
        /// <summary>
        /// 首页视频AB测试 20250910
        /// </summary>
        public const string HomePageVideoTest = "HomePageVideoTest20250910";

        /// <summary>
        /// 双赋值关闭 20250919
        /// </summary>
        public const string QhuFileAssociation = "QhuFileAssociation20250919";

        /// <summary>
        /// 首页AB测试 20250418
        /// </summary>
        public const string ABHomePageTest = "HomePageTest250418";
        /// <summary>
        /// 提前关闭挽留弹窗 20250512
        /// </summary>
        public const string ABAppCloseRetainTest = "AppCloseRetainTest20250512";
        /// <summary>
        /// 试用策略AB测试 20250616
        /// </summary>
        public const string ABTrialStrategyTest = "TrialStrategyTest20250616";
        /// <summary>
        /// 主界面新加模块 20250624
        /// </summary>
        public const string ABDrainageModuleTest = "DrainageModuleTest20250624";
        /// <summary>
        /// 窗口启动页AB测试 20250701
        /// </summary>
        public const string ABAppStartPageTest = "AppStartPageTest20250701";

        /// <summary>
        /// 新AB测试  20250923 价格方案AB测试
        /// </summary>
        public const string Price20250923 = "Price20250923";

        /// <summary>
        /// 新AB测试  20250924 UI布局AB测试
        /// </summary>
        public const string Layout20250924 = "Layout20250924";

        /// <summary>
        /// 选中哪组
        /// </summary>
        public const string NewVipAbTest251216 = "NewVipAbTest251216";

        /// <summary>
        /// 新AB测试 优惠券弹窗 20251225
        /// </summary>
        public const string Coupons20251225 = "Coupons20251225";

        /// <summary>
        /// 新AB测试 试用改包月优化 20251226
        /// </summary>
        public const string Subscription20251226 = "Subscription20251226";

        /// <summary>
        /// 新AB测试 监听文件及打开 20260107
        /// </summary>
        public const string MonitoringFileAndOpen20260107 = "MonitoringFileAndOpen20260107";

        /// <summary>
        /// 新AB测试 预览 20260121
        /// </summary>
        public const string PreviewABTest20260121 = "PreviewABTest20260121";

        #region 当前组别
        /// <summary>
        /// 当前价格调整AB测试组别
        /// </summary>
        /// <remarks>
        /// 当前价格调整版本: 1108
        /// </remarks>
        public static QH360PriceTest CurrentQH360PriceTest = QH360PriceTest.Default;
        /// <summary>
        /// 当前价格调整AB测试组别
        /// </summary>
        public static EvritraLYPriceTest CurrentEvritraLYPriceTest = EvritraLYPriceTest.Default;
        /// <summary>
        /// 当前新价格调整AB测试组别
        /// </summary>
        public static EvritraLYPriceTest NewCurrentEvritraLYPriceTest = EvritraLYPriceTest.Default;
        /// <summary>
        /// 当前SHX及图框AB测试组别
        /// </summary>
        public static QH360SHXTest CurrentQH360SHXTest = QH360SHXTest.Default;
        /// <summary>
        /// 试用次数AB测试组别
        /// </summary>
        public static TrialCountTest CurrentTrialCountTest = TrialCountTest.Default;
        /// <summary>
        /// 试用文件打开限次限次AB测试组别
        /// </summary>
        public static LimitTwiceTest CurrentLimitTwiceTest = LimitTwiceTest.Default;
        /// <summary>
        /// 试用文件打开限次限次AB测试组别
        /// </summary>
        public static QH360LimitTwiceTest CurrentQH360LimitTwiceTest = QH360LimitTwiceTest.Default;
        /// <summary>
        /// SDK版本AB测试组别
        /// </summary>
        public static QH360SDKVersionTest CurrentSDKVersionTest = QH360SDKVersionTest.Default;
        /// <summary>
        /// 无账号登录AB测试组别
        /// </summary>
        public static NoAccountLoginTest CurrentNoAccountLoginTest = NoAccountLoginTest.Default;
        /// <summary>
        /// 免1天AB测试组别
        /// </summary>
        public static FreeOneDayTest CurrentFreeOneDayTest = FreeOneDayTest.Default;

        /// <summary>
        /// 首页视频AB测试 20250910
        /// </summary>
        public static HomePageVideo HomePageVideo = HomePageVideo.Default;
       
        /// <summary>
        /// 双赋值关闭 20250919
        /// </summary>
        public static FileAssociate CurrentQhuFileAssociation = FileAssociate.Default;

        /// <summary>
        /// 首页AB测试 20250418
        /// </summary>
        public static HomePageTest CurrentHomePageTest = HomePageTest.A;

        /// <summary>
        /// 提前关闭挽留弹窗 20250512
        /// </summary>
        public static AppCloseRetainTest CurrentAppCloseRetainTest = AppCloseRetainTest.A;

        /// <summary>
        /// 试用策略AB测试 20250616
        /// </summary>
        public static TrialStrategyTest CurrentTrialStrategyTest = TrialStrategyTest.Default;

        /// <summary>
        /// 主界面新加模块 20250624
        /// </summary>
        public static DrainageModuleTest CurrentDrainageModuleTest = DrainageModuleTest.Default;

        /// <summary>
        /// 窗口启动页AB测试 20250701
        /// </summary>
        public static AppStartPageTest CurrentAppStartPageTest = AppStartPageTest.Default;

        /// <summary>
        /// 新AB测试  20250923 价格方案AB测试
        /// </summary>
        public static Price20250923Type Price20250923Role = Price20250923Type.Default;

        /// <summary>
        /// 新AB测试  20250924 UI布局AB测试
        /// </summary>
        public static Layout20250924Type Layout20250924Role = Layout20250924Type.Default;

        /// <summary>
        /// 当前组别 20251216
        /// </summary>
        public static NewVipAbTest251216Type NewVipAbTest251216Role = NewVipAbTest251216Type.Contrast;

        /// <summary>
        /// 新AB测试 优惠券弹窗 20251225
        /// </summary>
        public static Coupons20251225Type Coupons20251225Role = Coupons20251225Type.Contrast;

        /// <summary>
        /// 新AB测试 试用改包月优化 20251226
        /// </summary>
        public static Subscription20251226Type Subscription20251226Role = Subscription20251226Type.Default;

        /// <summary>
        /// 新AB测试 监听文件及打开 20260107
        /// </summary>
        public static MonitoringFileAndOpen20260107Type MonitoringFileAndOpen20260107Role = MonitoringFileAndOpen20260107Type.Contrast;

        /// <summary>
        /// 新AB测试20260121
        /// </summary>
        public static PreviewABTest20260121Type PreviewABTest20260121Role = PreviewABTest20260121Type.Default;
        #endregion
    }
}
