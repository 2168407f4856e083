/*
 * Runs startup setup: it fixes the platform, initializes A/B testing, records a group for each
 * test that applies to the platform, collects download-file fields from NetPowAnalyTool on two
 * platforms, then initializes analytics, account and payment and, on one platform, starts
 * SDK360Helper. Every A/B group and download field is added as an analytics user-info pair before
 * AnalysisManager.Initialize runs. SetAppLanguage separately moves the resource dictionary for the
 * current UI culture, or en-US, to the end of the merged dictionaries.
 */
using ABTestMangage;
using CADViewer.Common.ABTest;
using CADViewer.Common.Analysis;
using CADViewer.Common.Helper;
using CADViewer.Common.Model;
using CADViewer.Common.SemHelp;
using CADViewer.Common.Utils;
using CADViewer.Model;
using CADViewer.Pay.Sdk_360;
using TorlaVex.Account;
using TorlaVex.Analysis;
using TorlaVex.Common.Enums;
using TorlaVex.Payment;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace CADViewer.Config
{
    public class AppStartupConfig
    {
        public static void InitAction(AppInfo appInfo)
        {
            // Set unconditionally; the branches below read AppInfo.Current.Platform and see this
            // value only when appInfo is AppInfo.Current.
            appInfo.Platform = DataServicesPlatform.附加单买32前缀标识管理;

            // 初始化AB测试
            ABTest.Initialize(AppInfo.Current.AppRegPath, $"https://config.example/pc-config/CADReader/CadABTestConfig_{ AppInfo.Current.Platform}.json", Path.Combine(AppInfo.Current.UserConfigDirectory, $"CadABTestConfig_{ AppInfo.Current.Platform}.json"));

            // A platform matching neither branch gets only the font test below.
            if (AppInfo.Current.Platform == DataServicesPlatform.附加单买32前缀标识管理)
            {
                //新版价格测试
                ABTestInfo.CurrentQH360PriceTest = RecordABTestResult<QH360PriceTest>("PriceTest_240521");
            }
            else if (AppInfo.Current.Platform == DataServicesPlatform.EvritraLY)
            {
                //新版价格测试
                ABTestInfo.CurrentEvritraLYPriceTest = RecordABTestResult<EvritraLYPriceTest>("PriceTest_240712");
                //试用次数测试
                ABTestInfo.CurrentTrialCountTest = RecordABTestResult<TrialCountTest>("TrialCountTest_240802");
            }

            //字体测试
            ABTestInfo.CurrentQH360SHXTest = RecordABTestResult<QH360SHXTest>("SHXTest_240612");


            // Stays empty except on QH360 and QH360002, so the loop below then adds nothing.
            var sem = new Dictionary<string, object>();
            if (AppInfo.Current.Platform == DataServicesPlatform.QH360 || AppInfo.Current.Platform == DataServicesPlatform.QH360002)
            {
                // When obj is null the null-conditional checks skip every field; each key is added
                // at most once and only for a non-empty value, so Add never meets a duplicate key.
                var obj = NetPowAnalyTool.GetDownFileData();

                if (!string.IsNullOrEmpty(obj?.keywordId))
                {
                    sem.Add("kid", obj.keywordId);
                }

                if (!string.IsNullOrEmpty(obj?.downExeName))
                {
                    sem.Add("downExexName", obj.downExeName);
                }

                if (!string.IsNullOrEmpty(obj?.creativeid))
                {
                    sem.Add("creativeid", obj.creativeid);
                }

                if (!string.IsNullOrEmpty(obj?.groupid))
                {
                    sem.Add("groupid", obj.groupid);
                }

                if (!string.IsNullOrEmpty(obj?.planid))
                {
                    sem.Add("planid", obj.planid);
                }

                if (!string.IsNullOrEmpty(obj?.qhclickid))
                {
                    sem.Add("qhclickid", obj.qhclickid);
                }

                if (!string.IsNullOrEmpty(obj?.pageVersion))
                {
                    sem.Add("pageVersion", obj.pageVersion);
                }
            }
            foreach (var item in sem)
            {
                AnalysisManager.AddUserInfoKeyValue(item.Key, item.Value.ToString());
            }
            AnalysisManager.Initialize(appInfo.PackageName, appInfo.Version, appInfo.Platform, appInfo.AppInstallTimestamp, appInfo.AppUpdateTimestamp, false, true);
            
            AccountManager.Initialize(appInfo.AliAppId, appInfo.PackageName, appInfo.AuthKey, appInfo.EvritraMchId, appInfo.EvritraAppId, appInfo.EvritraPrivateKey, appInfo.Version);
            
            PaymentManager.Initialize(appInfo.AliAppId, appInfo.PackageName, appInfo.AuthKey, appInfo.EvritraMchId, appInfo.EvritraAppId, appInfo.EvritraPrivateKey, appInfo.Version);

            if (appInfo.Platform == DataServicesPlatform.附加单买32前缀标识管理)
            {
                SDK360Helper.InitAsync();
            }
        }

        /// <summary>
        /// Asks ABTest for the group of the named test, given whether the user is new, and records
        /// it with the test name as key and the enum member's name as value.
        /// </summary>
        public static Enums RecordABTestResult<Enums>(string abTestInfo) where Enums : struct, Enum
        {
            var result = ABTest.NewUserGetRoleGroup<Enums>(abTestInfo, AppInfo.Current.IsNewUser);
            AnalysisManager.AddUserInfoKeyValue(abTestInfo, result.ToString());
            return result;
        }

        public static void SetAppLanguage(string basePath)
        {
            List<ResourceDictionary> list = new System.Collections.Generic.List<ResourceDictionary>();
            foreach (ResourceDictionary res in Application.Current.Resources.MergedDictionaries)
            {
                list.Add(res);
            }
            // Example: basePath "Lang" under zh-CN asks for "Lang/zh-CN.xaml", matched exactly
            // against each dictionary's original Source string.
            var reqUri = basePath + "/" + System.Globalization.CultureInfo.CurrentUICulture.Name + ".xaml";

            var resource = list.FirstOrDefault(d => d.Source.OriginalString.Equals(reqUri));
            if (resource == null)
            {
                reqUri = basePath + "/en-US.xaml";
                resource = list.FirstOrDefault(d => d.Source.OriginalString.Equals(reqUri));
            }
            // Removing and re-adding moves the dictionary last; WPF looks up merged dictionaries
            // from last to first, so its keys override the same keys in the others.
            Application.Current.Resources.MergedDictionaries.Remove(resource);
            Application.Current.Resources.MergedDictionaries.Add(resource);
        }
    }
}
