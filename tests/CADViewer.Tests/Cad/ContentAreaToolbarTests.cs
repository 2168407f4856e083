/*
 * Drives the toolbar commands of CADContentAreaVM.Current on a DXF opened from a temp directory.
 * The constructor points the user data directory and the analysis events file at that directory.
 * Dispose closes the tabs opened from it, restores both settings and deletes the directory.
 */
using System;
using System.IO;
using System.Linq;
using CADViewer.Common.Model;
using CADViewer.Enums;
using CADViewer.Model;
using CADViewer.ViewModel;
using Torlavex.Analysis;
using Xunit;

namespace CADViewer.Tests.Cad
{
    /// <summary>
    /// The content area's toolbar commands, as the toolbar buttons run them, reach the
    /// selected tab's drawing.
    /// </summary>
    public class ContentAreaToolbarTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "toolbar-" + Guid.NewGuid().ToString("N"));
        private readonly string _previousDirectory = AppStartConfig.Current._userDataDirectory;
        private readonly string _savedEventsFile = AnalysisManager.Instance.EventsFile;

        public ContentAreaToolbarTests()
        {
            Directory.CreateDirectory(_dir);
            AppStartConfig.Current._userDataDirectory = _dir;
            AnalysisManager.Instance.EventsFile = Path.Combine(_dir, "events.log");
        }

        public void Dispose()
        {
            foreach (var item in CADContentAreaVM.Current.CADItems.Where(i => i.FilePath.StartsWith(_dir)).ToList())
            {
                CADContentAreaVM.Current.CADItems.Remove(item);
            }
            AnalysisManager.Instance.EventsFile = _savedEventsFile;
            AppStartConfig.Current._userDataDirectory = _previousDirectory;
            Directory.Delete(_dir, true);
        }

        private CADImageItem OpenDxf(string acadVer)
        {
            var path = Path.Combine(_dir, "plan.dxf");
            // A minimal DXF: the header's $ACADVER holds acadVer. The entities, in order, are a
            // LINE on layer 0, a CIRCLE on layer Walls and an ARC on layer Doors.
            File.WriteAllText(path, string.Join("\r\n", "0", "SECTION", "2", "HEADER", "9", "$ACADVER", "1", acadVer, "0", "ENDSEC",
                "0", "SECTION", "2", "ENTITIES", "0", "LINE", "8", "0", "10", "0", "20", "0", "11", "10", "21", "10",
                "0", "CIRCLE", "8", "Walls", "10", "5", "20", "5", "40", "2", "0", "ARC", "8", "Doors", "10", "0", "20", "0", "40", "3", "50", "0", "51", "90",
                "0", "ENDSEC", "0", "EOF"));
            // Waiting on the task lets the open finish before SelectedItem, which must be the new
            // CADImageItem, is read.
            CADContentAreaVM.Current.ExecuteOpenFileAsync(path, "Test").Wait();
            return Assert.IsType<CADImageItem>(CADContentAreaVM.Current.SelectedItem);
        }

        [Fact]
        public void PenButton_PicksThePencilToolOfTheSelectedDrawing()
        {
            var tab = OpenDxf("AC1018");

            // The toolbar's Pen value is expected to select the editor's PolyPencil creator.
            CADContentAreaVM.Current.SetEditModeCommand.Execute(CreatorType.Pen);

            Assert.Equal(CADImport.Professional.CreatorType.PolyPencil, tab.CADEditor.EntitiesCreator.Type);
        }

        [Fact]
        public void SaveButton_WritesTheEditedDxfBackAsAutoCad2000()
        {
            var tab = OpenDxf("AC1018");
            // Index 1 is the CIRCLE, the only entity on layer Walls.
            tab.CADEditor.Image.Entities.RemoveAt(1);

            CADContentAreaVM.Current.SaveCommand.Execute(null);

            var lines = File.ReadAllLines(tab.FilePath);
            // In DXF a value follows its group code line, so it sits two lines after the $ACADVER
            // name. AC1015 is the AutoCAD 2000 code, replacing the AC1018 that OpenDxf wrote.
            Assert.Equal("AC1015", lines[Array.IndexOf(lines, "$ACADVER") + 2]);
            // The tab is removed before reopening, and NotSame below checks that the reopen gave a
            // new item rather than the old one.
            CADContentAreaVM.Current.CADItems.Remove(tab);
            CADContentAreaVM.Current.ExecuteOpenFileAsync(tab.FilePath, "Test").Wait();
            var reopened = Assert.IsType<CADImageItem>(CADContentAreaVM.Current.SelectedItem);
            Assert.NotSame(tab, reopened);
            Assert.Equal(new[] { "LINE", "ARC" }, reopened.CADEditor.Image.Entities.Select(e => e.EntType));
            // The Walls layer name is gone from the saved file, while Doors, still used by the
            // ARC, remains.
            Assert.DoesNotContain("Walls", lines);
            Assert.Contains("Doors", lines);
        }
    }
}
