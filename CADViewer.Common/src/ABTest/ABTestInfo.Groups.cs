namespace CADViewer.Common.ABTest
{
    /// <summary>
    /// Every value is explicit, so each group keeps its number if members are added or reordered.
    /// Default and Contrast are both described as control groups, but they are distinct values and
    /// compare unequal.
    /// </summary>
    public enum EvritraLYPriceTest
    {
        // 对照组（基线组）
        Default = 0,

        // A组（第一个实验组）
        A = 1,

        // B组（第二个实验组）
        B = 2,

        // 对照组（基线组）2
        Contrast = 3

    }

    /// <summary>
    /// Default means the experiment is off, not a control group. B, C and Contrast are all
    /// described as control variants.
    /// </summary>
    public enum LimitTwiceTest
    {
        // AB关闭
        Default = 0,

        // A组（限制2次打开又保存）
        A = 1,

        // B组（限制2次打开继续编辑-对照组）
        B = 2,

        // C组（限制2次打开就保存-对照组2）
        C = 3,

        // 限制2次打开对照组-优化前一致（对照组3）
        Contrast = 4
    }

    /// <summary>
    /// Here Default is the baseline. Contrast is a separate variant that shows the login screen at
    /// once.
    /// </summary>
    public enum NoAccountLoginTest
    {
        // 对照组（基线组）
        Default = 0,

        // A组（页面调小）
        A = 1,

        // B组（页面调大）
        B = 2,

        // C组（新登录弹窗）
        C = 3,

        // 打开产品立即弹出登录界面
        Contrast = 4
    }

    /// <summary>
    /// Default means the experiment is off, and Contrast is the behaviour before the change.
    /// </summary>
    public enum CouponPopupTest
    {
        // AB关闭
        Default = 0,
        // A组（优惠券弹窗）
        A = 1,
        // B组（活动中心弹窗）
        B = 2,
        // 活动优化前
        Contrast = 3
    }

    /// <summary>
    /// There is no B member. The group described as B is Contrast, with the value 2.
    /// </summary>
    public enum FreeOneDayTest
    {
        // 线上版本，隐藏免一天入口
        Default = 0,
        // A组 开免一天入口检测是否已经领取过免一天入口，也可以多次领取
        A = 1,
        // B组 不开免一天入口检测，不管有没有领取过免一天入口，只能领一次
        Contrast = 2,
        // 开免一天入口
        Open = 3

    }

    /// <summary>
    /// 首页视频AB测试 20250910
    /// </summary>
    public enum HomePageVideo
    {
        // AB关闭
        Default = 0,

        // 组A
        A = 1,

        // 对照组
        Contrast = 2
    }

    /// <summary>
    /// 双赋值关闭 20250919
    /// </summary>
    public enum FileAssociate
    {
        // 默认值
        Default = 0,
        // 关闭双赋值逻辑（仅绑定PDF）
        A = 1,
        // 对照组（沿用原逻辑，同时绑定CAD和PDF）
        Contrast = 2,
        // 显示文件关联设置
        Open = 3
    }

    /// <summary>
    /// HomePage相关
    /// </summary>
    public enum HomePageTest
    {
        // AB关闭
        Default = 0,
        // A组
        A = 1,
        // B组
        B = 2,
        // C组
        C = 3,
        // 优化前一致（对照组）
        Contrast = 4
    }

    /// <summary>
    /// 提前关闭挽留弹窗
    /// </summary>
    public enum AppCloseRetainTest
    {
        // AB关闭
        Default = 0,
        // A组
        A = 1,
        // B组
        B = 2,
        // C组
        C = 3,
        // 优化前一致（对照组）
        Contrast = 4
    }
    /// <summary>
    /// This test has only one variant, A, besides off and control.
    /// </summary>
    public enum DrainageModuleTest
    {
        // AB关闭
        Default = 0,
        // A组
        A = 1,

        // 优化前一致（对照组）
        Contrast = 2
    }

    /// <summary>
    /// 软件启动页AB测试 20250701
    /// </summary>
    public enum AppStartPageTest
    {
        // AB关闭
        Default = 0,
        // A组
        A = 1,
        // B组
        B = 2,
        // C组
        C = 3,
        // 优化前一致（对照组）
        Contrast = 4
    }

    /// <summary>
    /// Default is 0, so an unassigned value of this type reads as Default.
    /// </summary>
    public enum Layout20250924Type
    {
        Default = 0,
        A = 1,
        /// <summary>
        /// Contrast has different numbers across these enums, so compare groups by member name, not
        /// by number.
        /// </summary>
        Contrast = 2
    }

    /// <summary>
    /// 当前组别 20251216
    /// </summary>
    public enum NewVipAbTest251216Type
    {
        // 版本A
        A = 0,

        // 版本对照
        Contrast = 1,
    }

    /// <summary>
    /// 新AB测试 优惠券弹窗 20251225
    /// </summary>
    public enum Coupons20251225Type
    {
        // 组A
        A = 0,
        // 对照组
        Contrast = 1,
        Test = 2,
        // 已领取优惠券
        HadCoupons = 3,
        New = 4,
    }

    /// <summary>
    /// 新AB测试 监听文件及打开 20260107
    /// </summary>
    public enum MonitoringFileAndOpen20260107Type
    {
        // 对照组
        Contrast = 0,
        // A组
        A = 1,
        // 显示监听文件及打开设置
        Open = 2,
        // 监听文件并直接打开
        Dev1CompleteMonitoring = 3,
    }

    /// <summary>
    /// 新AB测试 20260121
    /// </summary>
    public enum PreviewABTest20260121Type
    {
        // 默认
        Default = 0,
        // A组
        A = 1,
        // 取消预览
        False = 2
    }

    /// <summary>
    /// 价格调整AB测试 20241108
    /// </summary>
    public enum QH360PriceTest
    {
        Default = 0,
        Group1 = 1
    }

    /// <summary>
    /// SHX及图框AB测试 20240612
    /// </summary>
    public enum QH360SHXTest
    {
        Default = 0
    }

    /// <summary>
    /// 试用次数AB测试 20240802
    /// </summary>
    public enum TrialCountTest
    {
        Default = 0
    }

    /// <summary>
    /// 试用文件打开限次AB测试 20240904
    /// </summary>
    public enum QH360LimitTwiceTest
    {
        Default = 0
    }

    /// <summary>
    /// SDK版本AB测试 20240910
    /// </summary>
    public enum QH360SDKVersionTest
    {
        Default = 0,
        // CADViewerX SDK
        Spire = 1
    }

    /// <summary>
    /// 试用策略AB测试 20250616
    /// </summary>
    public enum TrialStrategyTest
    {
        Default = 0
    }

    /// <summary>
    /// 新AB测试 20250923 价格方案AB测试
    /// </summary>
    public enum Price20250923Type
    {
        Default = 0,
        Test = 1,
        BasePrice = 2,
        Group3 = 3,
        NewOpen = 4
    }

    /// <summary>
    /// 新AB测试 试用改包月优化 20251226
    /// </summary>
    public enum Subscription20251226Type
    {
        Default = 0,
        New = 1
    }
}
