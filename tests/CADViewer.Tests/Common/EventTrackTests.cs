/*
 * Points the analytics manager's events file at a new temporary path for each test instance, then
 * fires five EventTrack calls. It reads the file back line by line as JSON objects and checks each
 * event's name and parameters in call order. The constructor swaps the path in, and Dispose puts
 * the previous path back and deletes the temporary folder, so the shared singleton is left as it
 * was found.
 */
using System;
using System.IO;
using System.Linq;
using CADViewer.Common.Analysis;
using Newtonsoft.Json.Linq;
using Torlavex.Analysis;
using Xunit;

namespace CADViewer.Tests.Common
{
    /// <summary>
    /// EventTrack's events reach the analytics stand-in, which writes one JSON line per event.
    /// </summary>
    public class EventTrackTests : IDisposable
    {
        /// <summary>
        /// A new GUID folder for each instance keeps one test from reading another's lines, and
        /// Dispose deletes the whole folder.
        /// </summary>
        private readonly string _eventsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "events.log");
        /// <summary>
        /// Field initialisers run before the constructor body swaps in the test path, so this
        /// captures the old value for Dispose to restore.
        /// </summary>
        private readonly string _oldEventsFile = AnalysisManager.Instance.EventsFile;

        public EventTrackTests() => AnalysisManager.Instance.EventsFile = _eventsFile;

        public void Dispose()
        {
            AnalysisManager.Instance.EventsFile = _oldEventsFile;
            Directory.Delete(Path.GetDirectoryName(_eventsFile), true);
        }

        [Fact]
        public void Events_ReachTheAnalyticsServiceWithNameAndParameters()
        {
            EventTrack.SendLoginEvent(isDeviceLogin: true);
            EventTrack.FunctionReport("VipPage", "Show");
            EventTrack.SendCreateNewFileEvent();
            EventTrack.ReportButtonClick("Toolbar", "Print");
            EventTrack.SendExceptionEvent(new InvalidOperationException("boom"));

            // Each line of the file is parsed as its own JSON object, and the list keeps the order
            // of the calls above.
            var events = File.ReadAllLines(_eventsFile).Select(JObject.Parse).ToList();
            Assert.Equal(new[] { "UserLogin", "VipPage", "CreatNewFile", "Button_Click", "Exception" },
                events.Select(e => (string)e["Event"]));
            Assert.Equal(1, (int)events[0]["Params"]["Login"]);
            Assert.True((bool)events[0]["Params"]["IsDeviceLogin"]);
            Assert.Equal("Show", (string)events[1]["Params"]["Action"]);
            // The create-file event carries no parameters, which shows up as a JSON null rather
            // than an empty object.
            Assert.Equal(JTokenType.Null, events[2]["Params"].Type);
            Assert.Equal("Toolbar", (string)events[3]["Params"]["Loaction"]);
            Assert.Equal("Print", (string)events[3]["Params"]["ActionType"]);
            // The exception event keeps its text under a top-level Exception key, not under
            // Params.
            Assert.Contains("boom", (string)events[4]["Exception"]);
        }
    }
}
