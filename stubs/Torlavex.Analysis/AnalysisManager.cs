// Stand-in for the maker's analytics service client (not available): each event is appended,
// with its parameters and the app's identity, as one JSON line to a local file.
using System;
using System.IO;
using Newtonsoft.Json;
using Torlavex.Analysis.Models;
using Torlavex.Models.App;

namespace Torlavex.Analysis
{
    public class AnalysisManager
    {
        private static readonly object s_lock = new object();

        public static AnalysisManager Instance { get; } = new AnalysisManager();

        /// <summary>
        /// The file events are appended to; set from AnalysisApiConfig.EventsFile by InitByLocalPC.
        /// </summary>
        public string EventsFile { get; set; } = new AnalysisApiConfig().EventsFile;

        public AnalysisAppOptions AppOptions { get; set; } = new AnalysisAppOptions();

        /// <summary>
        /// Identity of this PC, set by InitByLocalPC.
        /// </summary>
        public string DeviceId { get; set; }

        public void SendEvent(CustomEventData eventData)
        {
            Append(new { Time = DateTimeOffset.Now, Event = eventData.EventName, eventData.Params, App = AppOptions, DeviceId });
        }

        public void SendExceptionEvent(Exception exception)
        {
            Append(new { Time = DateTimeOffset.Now, Event = "Exception", Exception = exception?.ToString(), App = AppOptions, DeviceId });
        }

        private void Append(object record)
        {
            lock (s_lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(EventsFile)));
                File.AppendAllText(EventsFile, JsonConvert.SerializeObject(record) + Environment.NewLine);
            }
        }
    }

    public static class AnalysisManagerLocalEx
    {
        /// <summary>
        /// Starts analytics for this PC: the PC's identity comes from the machine and user names.
        /// </summary>
        public static void InitByLocalPC(this AnalysisManager manager, AnalysisApiConfig apiConfig, AnalysisAppOptions appOptions)
        {
            manager.EventsFile = apiConfig.EventsFile;
            manager.AppOptions = appOptions;
            manager.DeviceId = $"{Environment.MachineName}-{Environment.UserName}";
        }
    }

    public class AnalysisApiConfig
    {
        /// <summary>
        /// Where the events go: %LOCALAPPDATA%\Analysis\events.log unless set.
        /// </summary>
        public string EventsFile { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Analysis", "events.log");
    }

    public class AnalysisAppOptions
    {
        public string AppVersion { get; set; }

        public long FirstInstall { get; set; }

        public long FirstLaunch { get; set; }

        public long LastUpdate { get; set; }

        public string Package { get; set; }

        public PublishPlatform Platform { get; set; }
    }
}
