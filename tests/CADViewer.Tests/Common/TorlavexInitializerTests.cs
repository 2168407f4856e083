using System;
using System.IO;
using CADViewer.Common.ABTest;
using CADViewer.Common.Model;
using CADViewer.Common.Utils;
using CADViewer.Tests.ABTest;
using Microsoft.Win32;
using Xunit;

namespace CADViewer.Tests.Common
{
    /// <summary>
    /// A/B groups: the groups are drawn at start from the A/B config, which the program's setting points at
    /// (here a loopback server). InitABTest is the A/B part of StartupInit, and CadAnomalyDetection's start; StartupInit
    /// itself reads the entry assembly's version, which a test host does not have.
    /// </summary>
    public class TorlavexInitializerTests
    {
        private static string Group(string testName, string group) =>
            "{\"ABTestName\":\"" + testName + "\",\"IsOpen\":1,\"Weights\":[{\"ABGroupName\":\"" + group + "\",\"Weight\":1.0}]}";

        [Fact]
        public void InitABTest_AssignsTheRolesFromTheServedConfig_AndPinsThem()
        {
            var config = AppStartConfig.Current;
            var packageName = config.PackageName;
            var configUrl = config.ABTestConfigUrl;
            // A fresh user folder: a new user, and no saved copy of the config yet.
            config.PackageName = "cadviewer-tests-" + Guid.NewGuid().ToString("N");
            config.ClearPathInfo();
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\TorlaVex\" + config.ProgIdPrefix, false);
            var body = "{\"ABGroups\":[" + string.Join(",",
                Group(ABTestInfo.Price20250923, "Test"),
                Group(ABTestInfo.MonitoringFileAndOpen20260107, "Dev1CompleteMonitoring"),
                Group(ABTestInfo.PreviewABTest20260121, "False"),
                Group(ABTestInfo.ABSDKVersionTest, "Spire")) + "]}";

            var server = new LoopbackConfigServer(body);
            try
            {
                config.ABTestConfigUrl = server.Url;

                TorlavexInitializer.InitABTest();

                Assert.Equal(1, server.Requests);
                Assert.Equal(Price20250923Type.Test, ABTestInfo.Price20250923Role);
                Assert.Equal(MonitoringFileAndOpen20260107Type.Dev1CompleteMonitoring, ABTestInfo.MonitoringFileAndOpen20260107Role);
                Assert.Equal(PreviewABTest20260121Type.False, ABTestInfo.PreviewABTest20260121Role);
                Assert.Equal(QH360SDKVersionTest.Spire, ABTestInfo.CurrentSDKVersionTest);
                // A test the config does not name falls to its first group.
                Assert.Equal(HomePageTest.Default, ABTestInfo.CurrentHomePageTest);
                Assert.Equal("Test", Registry.GetValue(config.AppRegPath, ABTestInfo.Price20250923, null));

                // A later start keeps the pinned groups, even when the config has changed since.
                server.Body = "{\"ABGroups\":[" + Group(ABTestInfo.Price20250923, "BasePrice") + "]}";
                ABTestInfo.Price20250923Role = Price20250923Type.Default;
                TorlavexInitializer.InitABTest();
                Assert.Equal(Price20250923Type.Test, ABTestInfo.Price20250923Role);
                Assert.Equal(1, server.Requests);
            }
            finally
            {
                server.Dispose();
                Directory.Delete(config.UserDirectory, true);
                config.ABTestConfigUrl = configUrl;
                config.PackageName = packageName;
                config.ClearPathInfo();
            }
        }
    }
}
