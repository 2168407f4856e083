/*
 * Looks up the opaque price IDs the payment pages use, keyed on the current publish platform. Most
 * platforms have fixed IDs. Some arms also depend on an A/B test price role, on the VersionCore
 * string from AppStartConfig, or on a coupon flag that only swaps the third VIP-page ID. The test
 * environment short-circuits the VIP-page and subscription lookups with a single ID, and
 * GetThirdId relies on the VIP-page array having three entries.
 */
using System;
using Torlavex.AppBase;
using CADViewer.Common.ABTest;
using CADViewer.Common.Model;
using Torlavex.Models.App;

namespace CADViewer.Pay.Utils;

public class PaymentIdManage
{

    /// <summary>
    /// Every non-test arm returns exactly three IDs, while the test environment returns one, so
    /// callers indexing past the first entry must expect that.
    /// </summary>
    public static string[] GetVipPagePriceIds(bool coupon = false)
    {
        // Checked first, so platform, A/B role and coupon have no effect in the test environment.
        if (AppManager.Current.IsTestEnvironment)
        {
            return ["02646"];
        }

        // Arms without a coupon choice ignore the flag; where it is used, only the third ID
        // changes, e.g. coupon true on the FS arm gives 03236, 03237, 03233. VersionCore arms
        // match exact strings and otherwise take their discard arm, and in one of them that
        // discard arm further splits on the A/B price role.
        return AppManager.Current.AppInfo.Platform switch
        {
            PublishPlatform.AutoCadWps => ["03243", "03242", coupon ? "03239" : "03238"],
            PublishPlatform.FS => ["03236", "03237", coupon ? "03233" : "03232"],
            PublishPlatform.HuaShuCAD2023 => ["0565", "0566", "0567"],
            PublishPlatform.HuaShuCAD2024 => ["0031", "0032", "0033"],
            PublishPlatform.KjZw => ["0909", "0907", "0906"],
            PublishPlatform.MSReader => ["0039", "0040", "0041"],
            PublishPlatform.OpenCad => ["0905", "0903", "0902"],
            PublishPlatform.QianCad => ABTestInfo.Price20250923Role == Price20250923Type.Test ? ["02736", "02735", coupon ? "0910" : "02734"] : ["0913", "0911", "0910"],
            PublishPlatform.QianCad2026 => ["0913", "0911", "0910"],
            PublishPlatform.QianCad2027 => ABTestInfo.Price20250923Role == Price20250923Type.Test? ["02933","02934",coupon?"0886":"02932"] : ["0889","0888","0886"],
            PublishPlatform.TangentCad => AppStartConfig.Current.VersionCore switch
            {
                "1020" => ["03348", "03347", "03349"],
                "1030" => ["03357", "03356", "03353"],
                _ => ABTestInfo.Price20250923Role == Price20250923Type.Test ? ["02972", "02971", coupon ? "0918" : "02970"] : ["0921", "0919", "0918"]
            },
            PublishPlatform.WindCad2021 => AppStartConfig.Current.VersionCore switch
            {
                "1011" => ["03438", "03437", "03434"],
                _ => ["0917", "0915", "0914"]
            },
            PublishPlatform.WindCad2023 => ["03259", "03258", coupon ? "03255" : "03254"],
            PublishPlatform.JetCad => ["01194", "01192", "01191"],
            PublishPlatform.UzCad => ["01710", "01708", "01707"],
            PublishPlatform.CsgCAD => ABTestInfo.Price20250923Role == Price20250923Type.Test ? ["02969", "02968", coupon ? "01735" : "02967"] : ["01738", "01736", "01735"],
            PublishPlatform.WpsVip => ["01898", "01897", "01896"],
            PublishPlatform.MicrosoftStore => ["9P8WN35CLDFW", "9P9D4DQKGD6N", "9PKMMLQWH54V"],
            PublishPlatform.DwgLookService => ["02090", "02089", "02087"],
            PublishPlatform.QihongPdf => ["02167", "02166", "02164"],
            PublishPlatform.PowerPdfSaasEditor => ["02594", "02593",  "02590"],
            PublishPlatform.PowerPdfVip => ["02784", "02783", "02780"],
            PublishPlatform.HcCad => ["03080", "03079", "03076"],
            PublishPlatform.Adobe => ["02995", "02994", coupon ? "02999" : "02991"],
            PublishPlatform.AutoCad => ["03176", "03175", coupon ? "03173": "03172"],
            _ => (["01303", "01301", "01300"])
        };
    }

    //获取订阅id
    public static string[] GetSubscribePriceIds()
    {
        // Test environment returns one ID instead of two.
        if (AppManager.Current.IsTestEnvironment)
        {
            return ["02638"];
        }

        // Both arms give the same two IDs, so outside the test environment the platform does not
        // change the result.
        return AppManager.Current.AppInfo.Platform switch
        {
            PublishPlatform.QianCad2027 => ["03441", "03278"],
            _ => ["03441", "03278"]
        };
    }

    /// <summary>
    /// Takes the third VIP-page ID without a coupon.
    /// </summary>
    public static string GetThirdId()
    {
        try
        {
            var ids = GetVipPagePriceIds();
            // In the test environment the array has one entry, so this throws
            // IndexOutOfRangeException and the catch returns 01300, which is also the default
            // arm's third ID.
            return ids[2];
        }
        catch (Exception)
        {
            return "01300";
        }
    }

    /// <summary>
    /// One retain ID per platform; unlike the VIP-page lookup there is no test-environment branch,
    /// so the platform table applies in every environment.
    /// </summary>
    public static string GetRetainId()
    {
        return AppManager.Current.AppInfo.Platform switch
        {
            PublishPlatform.AutoCadWps => "03240",
            PublishPlatform.FS => "03234",
            PublishPlatform.HuaShuCAD2023 => "0890",
            PublishPlatform.HuaShuCAD2024 => "0034",
            PublishPlatform.KjZw => "0908",
            PublishPlatform.MSReader => "0042",
            PublishPlatform.OpenCad => "0904",
            PublishPlatform.QianCad => ABTestInfo.Price20250923Role == Price20250923Type.Test ? "01346": "0912",
            PublishPlatform.QianCad2026 => "0912",
            PublishPlatform.QianCad2027 => "0887",
            PublishPlatform.TangentCad => AppStartConfig.Current.VersionCore switch
            {
                "1020" => "03350",
                "1030" => "03354",
                _ => "0920"
            },
            PublishPlatform.WindCad2021 => AppStartConfig.Current.VersionCore switch
            {
                "1011" => "03435",
                _ => "0916"
            },
            PublishPlatform.WindCad2023 => "03256",
            PublishPlatform.JetCad => "01193",
            PublishPlatform.UzCad => "01709",
            PublishPlatform.CsgCAD => "01737",
            PublishPlatform.WpsVip => "01899",
            PublishPlatform.MicrosoftStore => "9N23Q4BZ2L4F",
            PublishPlatform.DwgLookService => "02088",
            PublishPlatform.QihongPdf => "02165",
            PublishPlatform.PowerPdfSaasEditor => "02591",
            PublishPlatform.PowerPdfVip => "02781",
            PublishPlatform.HcCad => "03077",
            PublishPlatform.Adobe => "02992",
            PublishPlatform.AutoCad => "03177",
            _ => "01302"
        };
    }
    /// <summary>
    /// Covers fewer platforms than GetRetainId; unlisted platforms fall to the default, which is
    /// the same ID as one of the listed arms.
    /// </summary>
    public static string GetAppCloseRetainId()
    {
        return AppManager.Current.AppInfo.Platform switch
        {
            PublishPlatform.QianCad2027 => "02168",
            PublishPlatform.UzCad=>"02169",
            PublishPlatform.WindCad2021=> AppStartConfig.Current.VersionCore switch
            {
                "1011" => "03436",
                _ => "02575"
            },
            PublishPlatform.QianCad => ABTestInfo.Price20250923Role == Price20250923Type.Test? "02737" : "02326",
            PublishPlatform.CsgCAD=> "02366",
            PublishPlatform.DwgLookService=>"02576",
            PublishPlatform.TangentCad=> AppStartConfig.Current.VersionCore switch
            {
                "1020" => "03351",
                "1030" => "03355",
                _ => "02574"
            },
            PublishPlatform.PowerPdfSaasEditor=> "02592",
            PublishPlatform.PowerPdfVip=> "02782",
            PublishPlatform.HcCad=> "03078",
            PublishPlatform.AutoCad => "03178",
            PublishPlatform.FS=>"03235",
            PublishPlatform.AutoCadWps=>"03241",
            PublishPlatform.WindCad2023=>"03257",

            PublishPlatform.Adobe => "02993",
            PublishPlatform.MicrosoftStore => "9N4HHZHM2F3B",

             _ => "02169"
        };
    }

    /// <summary>
    /// Three point-price IDs, specific to three platforms and shared by all others, again with no
    /// test-environment branch.
    /// </summary>
    public static string[] GetPointPriceIds()
    {
        return AppManager.Current.AppInfo.Platform switch
        {
            PublishPlatform.PowerPdfVip => ["02787","02786","02785"],
            PublishPlatform.Adobe => ["02998","02997","02996"],
            PublishPlatform.HcCad => ["03083","03082","03081"],
            _ => ["01767", "01766", "01765"]
        };
    }
}
