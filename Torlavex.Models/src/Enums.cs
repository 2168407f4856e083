namespace Torlavex.Models.App
{
    /// <summary>
    /// The names are sent to the goods and order service (lower-cased), so they are kept as spelled.
    /// </summary>
    public enum GoodsType
    {
        CommonProduct,
        VIP,
        Addon
    }

    public enum PayType
    {
        MicrosoftStore,
        Qh360Pay,
        MicroPayment,
        AliPay
    }

    public enum AccountType
    {
        Device,
        Qh360,
        WxOfficialAccount,
        Microsoft
    }

    public static class AccountTypeEx
    {
        /// <summary>
        /// The platform name a login reports, e.g. "Device" for a device login.
        /// </summary>
        public static string GetLoginPlatformString(this AccountType accountType)
        {
            return accountType.ToString();
        }
    }

    /// <summary>
    /// The names go into folder names and are read from the program's config, so they are kept as
    /// spelled.
    /// </summary>
    public enum PublishPlatform
    {
        Qh360,
        Qh360Vip,
        BeltevikQh360Pay,
        Microsoft,
        MicrosoftStore,
        CADViewerStore,
        Mac,
        Adobe,
        AutoCad,
        AutoCadWps,
        CadEasy,
        CsgCAD,
        DeepCad,
        DwgLookService,
        FS,
        HcCad,
        HuaShuCAD2023,
        HuaShuCAD2024,
        JetCad,
        KjZw,
        MSReader,
        OpenCad,
        PowerPdfSaasEditor,
        PowerPdfVip,
        QianCad,
        QianCad2026,
        QianCad2027,
        QihongPdf,
        TangentCad,
        UzCad,
        WindCad2021,
        WindCad2023,
        WpsVip
    }

    /// <summary>
    /// VIP plan of a goods item. The pages list plans in descending value, with the permanent plan
    /// (0) moved first where wanted. The second group of names are other names for the same plans,
    /// which the pages and the coupon amounts use.
    /// </summary>
    public enum VipType
    {
        Free = 0,
        Month1 = 1,
        Month2 = 2,
        Month3 = 3,
        Month4 = 4,
        Month6 = 5,
        Year1 = 6,
        Year2 = 7,
        Year3 = 8,
        Year4 = 9,
        Year5 = 10,
        Day = 11,
        Day3 = 12,
        Day7 = 13,
        Day15 = 14,
        Week1 = 15,

        Forever = Free,
        Permanent = Free,
        PermanentDiscount = Free,
        EnterpriseTerm = Free,
        OneYear = Year1,
        YearVip = Year1,
        Ordinary = Year1,
        Month = Month1,
        Monthly = Month1,
        FullIntegratedMonth = Month1,
        SingleMonth = Month1,
        OneDay = Day,
        ThreeDay = Day3,
        ShortTerm = Day7
    }

    public static class VipTypeEx
    {
        /// <summary>
        /// Days of a plan; the permanent plan counts as 100 years, so a price per day never divides by zero.
        /// </summary>
        public static int GetDays(this VipType vipType)
        {
            switch (vipType)
            {
                case VipType.Free: return 36500;
                case VipType.Month1: return 30;
                case VipType.Month2: return 60;
                case VipType.Month3: return 90;
                case VipType.Month4: return 120;
                case VipType.Month6: return 180;
                case VipType.Year1: return 365;
                case VipType.Year2: return 730;
                case VipType.Year3: return 1095;
                case VipType.Year4: return 1460;
                case VipType.Year5: return 1825;
                case VipType.Day: return 1;
                case VipType.Day3: return 3;
                case VipType.Day7: return 7;
                case VipType.Day15: return 15;
                case VipType.Week1: return 7;
                default: return 1;
            }
        }
    }
}
