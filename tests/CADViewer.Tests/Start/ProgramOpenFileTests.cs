/*
 * Checks how Program's private static OpenFile handles command-line arguments. It is reached
 * through reflection, and its effect is read from three places: open events in the analytics log,
 * the tabs in CADContentAreaVM.Current, and RecentDocViewModel.Current. Each test instance gets
 * its own temp directory, and the constructor points AnalysisManager.Instance.EventsFile there, so
 * OpenEvents sees only this test's events. Dispose restores the saved log path, removes the tabs
 * this test opened from the shared content area, and deletes the directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CADViewer.ViewModel;
using Torlavex.Analysis;
using Xunit;

namespace CADViewer.Tests.Start
{
    /// <summary>
    /// The start's last step and the command-line forms of opening a drawing: Program's OpenFile, as the first and a second
    /// launch call it, reaches CADContentAreaVM.ExecuteOpenFileAsync with the file and the source, seen
    /// in the open event the analytics stand-in records.
    /// </summary>
    public class ProgramOpenFileTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "open-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This is read at field initialisation, before the constructor redirects the log, so
        /// Dispose can put back the earlier path.
        /// </summary>
        private readonly string _savedEventsFile = AnalysisManager.Instance.EventsFile;

        public ProgramOpenFileTests()
        {
            Directory.CreateDirectory(_dir);
            AnalysisManager.Instance.EventsFile = Path.Combine(_dir, "events.log");
        }

        public void Dispose()
        {
            AnalysisManager.Instance.EventsFile = _savedEventsFile;
            // ToList takes a snapshot first, because removing tabs while the Where query
            // enumerates CADItems would change the collection mid-enumeration.
            foreach (var item in CADContentAreaVM.Current.CADItems.Where(i => i.FilePath.StartsWith(_dir)).ToList())
            {
                CADContentAreaVM.Current.CADItems.Remove(item);
            }
            Directory.Delete(_dir, true);
        }

        private static void OpenFromCommandLine(params string[] args)
        {
            // The arguments are wrapped in an object array so the whole string array is passed as
            // OpenFile's one parameter rather than spread as separate arguments.
            typeof(CADViewer.Program).GetMethod("OpenFile", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        private string NewFile(string name)
        {
            var path = Path.Combine(_dir, name);
            File.WriteAllText(path, "0\nEOF\n");
            return path;
        }

        /// <summary>
        /// Returns an empty array when nothing has been logged yet, since the events file is only
        /// created once an event is written.
        /// </summary>
        private string[] OpenEvents() => File.Exists(AnalysisManager.Instance.EventsFile)
            ? File.ReadAllLines(AnalysisManager.Instance.EventsFile).Where(l => l.Contains("\"OpenCADFile\"")).ToArray()
            : new string[0];

        [Fact]
        public void ShellOpenForm_OpensThePathAfterTheBar_WithTheShellSource()
        {
            var path = NewFile("plan.dwg");

            // Text before the bar becomes the event's Source, and the path after it is opened; the
            // extra argument must not add a second open event.
            OpenFromCommandLine("ShellOpen_Anomaly|" + path, "ignored");

            var opened = Assert.Single(OpenEvents());
            Assert.Contains("\"Source\":\"ShellOpen_Anomaly\",\"FileName\":\"plan.dwg\"", opened);
        }

        [Fact]
        public void PlainPath_WithAnUppercaseExtension_OpensAsDoubleClick()
        {
            var path = NewFile("PLAN.DXF");

            OpenFromCommandLine(path);

            // The path without a bar is logged as a DoubleClick, and the uppercase ".DXF" is still
            // accepted.
            Assert.Contains("\"Source\":\"DoubleClick\",\"FileName\":\"PLAN.DXF\"", Assert.Single(OpenEvents()));
            var tab = CADContentAreaVM.Current.SelectedItem;
            Assert.IsType<CADViewer.Model.CADImageItem>(tab);
            Assert.Equal(path, tab.FilePath);
            Assert.Contains(RecentDocViewModel.Current.RecentFiles, f => f.PathName == path);
        }

        [Fact]
        public void TaskNameMissingFileOrOtherFormat_NeverReachesTheContentArea()
        {
            var text = NewFile("notes.txt");
            var count = CADContentAreaVM.Current.CADItems.Count;

            // Three rejected inputs: a bare name that is not a path, a shell form naming a missing
            // file, and an existing file with an unsupported extension.
            OpenFromCommandLine("WindowStart_CouponPopup");
            OpenFromCommandLine("ShellOpen_x|" + Path.Combine(_dir, "missing.dwg"));
            OpenFromCommandLine(text);

            Assert.Equal(count, CADContentAreaVM.Current.CADItems.Count);
            Assert.Empty(OpenEvents());
        }
    }
}
