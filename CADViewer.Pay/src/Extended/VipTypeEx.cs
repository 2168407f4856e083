/*
 * Extension that turns a VipType into a Chinese membership-duration label for display, one fixed
 * string per listed enum value.
 */
using Torlavex.Models.App;

namespace CADViewer.Pay.Extended;

public static class VipTypeEx
{
    public static string GetVipName(this VipType vipType)
    {
        switch (vipType)
        {
            case VipType.Day:
                return "1天会员";
            case VipType.Day3:
                return "3天会员";
            case VipType.Day7:
                return "7天会员";
            case VipType.Day15:
                return "15天会员";
            case VipType.Week1:
                return "周会员";
            case VipType.Month1:
                return "月度会员";
            case VipType.Month2:
                return "2个月会员";
            case VipType.Month3:
                return "季度会员";
            case VipType.Month4:
                return "4个月会员";
            case VipType.Month6:
                return "6个月会员";
            case VipType.Year1:
                return "年度会员";
            case VipType.Year2:
                return "2年会员";
            case VipType.Year3:
                return "3年会员";
            case VipType.Year4:
                return "4年会员";
            case VipType.Year5:
                return "5年会员";
            // Free maps to the permanent-membership label, not to a no-cost tier.
            case VipType.Free:
                return "永久会员";
            // A VipType value without its own case gets the unknown label instead of throwing.
            default:
                return "未知";
        }
    }
}
