/*
 * Initializes the framework in the background at start-up, in a fixed order: analytics with the
 * app's version, install and update times, then the framework's app info and first-run flag, then
 * the A/B groups, then the accounts and pays of the publishing platform. InitABTest configures the
 * A/B manager and then asks it for each group, storing each result in a static ABTestInfo field.
 * All values come from AppStartConfig.Current.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using CADViewer.Common.ABTest;
using CADViewer.Common.Model;
using Torlavex.Analysis;
using Torlavex.AppBase;
using Torlavex.AppBase.Pay;
using Torlavex.AppBase.Qh360Pay;
using Torlavex.Models.App;

namespace CADViewer.Common.Utils
{
    /// <summary>
    /// Background start-up of the framework for the app: analytics, the app's identity for the
    /// framework, the A/B groups, and the platform's pays and accounts.
    /// </summary>
    public static class TorlavexInitializer
    {
        public static Task StartupInit()
        {
            // The work runs on a thread-pool thread, so an exception thrown inside is carried by
            // the returned task rather than raised to the caller.
            return Task.Run(() =>
            {
                // The config is read once, so every step in this lambda uses the same instance.
                var config = AppStartConfig.Current;
                AppManager.Current.Analysis.InitByLocalPC(new AnalysisApiConfig(), new AnalysisAppOptions
                {
                    AppVersion = config.Version,
                    FirstInstall = config.AppInstallTimestamp,
                    LastUpdate = config.AppUpdateTimestamp,
                    Package = config.PackageName,
                    Platform = config.Platform
                });
                AppManager.Current.AppInfo = new AppInfo
                {
                    Platform = config.Platform,
                    Version = config.Version,
                    FirstInstall = config.AppInstallTimestamp,
                    LastUpdate = config.AppUpdateTimestamp
                };
                AppManager.Current.IsFirstRun = config.IsFirstRun;

                // A/B groups are set before any pay is registered; if InitABTest throws, the
                // platform registration below is skipped.
                InitABTest();

                // The Microsoft Store signs in and sells through the Store; the builds run jointly with
                // 360 sell through the 360 pay SDK. The others keep the framework's own sign-in and pays.
                if (config.Platform == PublishPlatform.MicrosoftStore)
                {
                    AppManager.Current.Account.RegisterMicrosoftAccount();
                    AppManager.Current.Payment.RegisterMicrosoftPay();
                }
                else if (config.Platform.IsQh360Intermodal())
                {
                    AppManager.Current.Payment.RegisterQh360QrcodePay(new Qh360PayConfig
                    {
                        AppId = config.QiHuIntermodalAppId,
                        Qid = config.QiHuIntermodalQid
                    });
                }
            });
        }

        /// <summary>
        /// Fetches the A/B config of the platform (once; later starts read the saved copy) and sets every
        /// ABTestInfo group. A new user is drawn into a group, which is kept in the registry.
        /// </summary>
        public static void InitABTest()
        {
            var config = AppStartConfig.Current;
            // The platform enum's name goes into the file name, so each platform keeps its own
            // remote and local copy. Example: MicrosoftStore gives
            // CadABTestConfig_MicrosoftStore.json.
            var fileName = $"CadABTestConfig_{config.Platform}.json";
            // The remote address is the configured base with the file name appended as it is, and
            // the local copy goes under the user config directory. The registry path is handed to
            // the manager. This call runs before every group lookup below.
            ABTestMangage.ABTest.Initialize(config.AppRegPath, config.ABTestConfigUrl + fileName, Path.Combine(config.UserConfigDirectory, fileName));

            ABTestInfo.CurrentQH360PriceTest = RecordABTestResult<QH360PriceTest>(ABTestInfo.ABQH360PriceTest);
            ABTestInfo.CurrentEvritraLYPriceTest = RecordABTestResult<EvritraLYPriceTest>(ABTestInfo.ABEvritraLYPriceTest);
            // Two test names share the EvritraLYPriceTest enum, so their groups are drawn
            // separately but read as the same set of values.
            ABTestInfo.NewCurrentEvritraLYPriceTest = RecordABTestResult<EvritraLYPriceTest>(ABTestInfo.NewABEvritraLYPriceTest);
            ABTestInfo.CurrentQH360SHXTest = RecordABTestResult<QH360SHXTest>(ABTestInfo.ABQH360SHXTest);
            ABTestInfo.CurrentTrialCountTest = RecordABTestResult<TrialCountTest>(ABTestInfo.ABTrialCountTest);
            ABTestInfo.CurrentLimitTwiceTest = RecordABTestResult<LimitTwiceTest>(ABTestInfo.ABLimitTwiceTest);
            ABTestInfo.CurrentQH360LimitTwiceTest = RecordABTestResult<QH360LimitTwiceTest>(ABTestInfo.ABQH360LimitTwiceTest);
            ABTestInfo.CurrentSDKVersionTest = RecordABTestResult<QH360SDKVersionTest>(ABTestInfo.ABSDKVersionTest);
            ABTestInfo.CurrentNoAccountLoginTest = RecordABTestResult<NoAccountLoginTest>(ABTestInfo.ABNoAccountLoginTest);
            ABTestInfo.CurrentFreeOneDayTest = RecordABTestResult<FreeOneDayTest>(ABTestInfo.ABFreeOneDayTest);
            ABTestInfo.HomePageVideo = RecordABTestResult<HomePageVideo>(ABTestInfo.HomePageVideoTest);
            ABTestInfo.CurrentQhuFileAssociation = RecordABTestResult<FileAssociate>(ABTestInfo.QhuFileAssociation);
            ABTestInfo.CurrentHomePageTest = RecordABTestResult<HomePageTest>(ABTestInfo.ABHomePageTest);
            ABTestInfo.CurrentAppCloseRetainTest = RecordABTestResult<AppCloseRetainTest>(ABTestInfo.ABAppCloseRetainTest);
            ABTestInfo.CurrentTrialStrategyTest = RecordABTestResult<TrialStrategyTest>(ABTestInfo.ABTrialStrategyTest);
            ABTestInfo.CurrentDrainageModuleTest = RecordABTestResult<DrainageModuleTest>(ABTestInfo.ABDrainageModuleTest);
            ABTestInfo.CurrentAppStartPageTest = RecordABTestResult<AppStartPageTest>(ABTestInfo.ABAppStartPageTest);
            ABTestInfo.Price20250923Role = RecordABTestResult<Price20250923Type>(ABTestInfo.Price20250923);
            ABTestInfo.Layout20250924Role = RecordABTestResult<Layout20250924Type>(ABTestInfo.Layout20250924);
            ABTestInfo.NewVipAbTest251216Role = RecordABTestResult<NewVipAbTest251216Type>(ABTestInfo.NewVipAbTest251216);
            ABTestInfo.Coupons20251225Role = RecordABTestResult<Coupons20251225Type>(ABTestInfo.Coupons20251225);
            ABTestInfo.Subscription20251226Role = RecordABTestResult<Subscription20251226Type>(ABTestInfo.Subscription20251226);
            ABTestInfo.MonitoringFileAndOpen20260107Role = RecordABTestResult<MonitoringFileAndOpen20260107Type>(ABTestInfo.MonitoringFileAndOpen20260107);
            // Each line pairs a test name with the enum its group is returned as; the enum type
            // decides which values can come back.
            ABTestInfo.PreviewABTest20260121Role = RecordABTestResult<PreviewABTest20260121Type>(ABTestInfo.PreviewABTest20260121);
        }

        /// <summary>
        /// The struct, Enum constraint lets the manager return a group as a typed enum value. The
        /// current IsNewUser flag is passed with every lookup.
        /// </summary>
        private static T RecordABTestResult<T>(string testName) where T : struct, Enum
        {
            return ABTestMangage.ABTest.NewUserGetRoleGroup<T>(testName, AppStartConfig.Current.IsNewUser);
        }
    }
}
