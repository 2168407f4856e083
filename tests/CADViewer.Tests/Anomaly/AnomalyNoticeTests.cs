using System;
using System.IO;
using System.Linq;
using CadAnomalyDetection.ViewModel;
using Newtonsoft.Json.Linq;
using Torlavex.Analysis;
using Xunit;

namespace CADViewer.Tests.Anomaly
{
    /// <summary>
    /// CadAnomalyDetection.exe's Open and Close: what the notice reports. Open, Open folder and Close end in
    /// Application.Current.Shutdown (WPF) in the same method bodies as the process start and the stored
    /// flags, so only the report they share runs here.
    /// </summary>
    public class AnomalyNoticeTests : IDisposable
    {
        private readonly string _eventsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "events.log");
        private readonly string _oldEventsFile = AnalysisManager.Instance.EventsFile;

        public AnomalyNoticeTests() => AnalysisManager.Instance.EventsFile = _eventsFile;

        public void Dispose()
        {
            AnalysisManager.Instance.EventsFile = _oldEventsFile;
            Directory.Delete(Path.GetDirectoryName(_eventsFile), true);
        }

        [Fact]
        public void OpenAndClose_ReportZipNotifyWithTheActionAndTheFileType()
        {
            MainWindowVm.ReportCustomEvent("OpenFile", Path.GetExtension(@"C:\drawings\plan.dwg"));
            MainWindowVm.ReportCustomEvent("Close", Path.GetExtension(@"C:\drawings\part.step"));

            var events = File.ReadAllLines(_eventsFile).Select(JObject.Parse).ToList();
            Assert.Equal(new[] { "ZipNotify", "ZipNotify" }, events.Select(e => (string)e["Event"]));
            Assert.Equal("OpenFile", (string)events[0]["Params"]["ActionType"]);
            Assert.Equal(".dwg", (string)events[0]["Params"]["FileType"]);
            Assert.Equal("Close", (string)events[1]["Params"]["ActionType"]);
            Assert.Equal(".step", (string)events[1]["Params"]["FileType"]);
        }
    }
}
