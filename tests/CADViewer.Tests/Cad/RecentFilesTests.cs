/*
 * Tests RecentFiles, a capped list of recently opened files with Save and Load. The constructor
 * points the user data directory at an empty temp folder, so saved lists land there. Dispose
 * restores the directory and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using CADViewer.Common.Model;
using CADViewer.Model;
using Xunit;

namespace CADViewer.Tests.Cad
{
    public class RecentFilesTests : IDisposable
    {
        private readonly string _dataDirectory = Path.Combine(Path.GetTempPath(), "recent-" + Guid.NewGuid().ToString("N"));
        private readonly string _previousDirectory = AppStartConfig.Current._userDataDirectory;

        public RecentFilesTests()
        {
            Directory.CreateDirectory(_dataDirectory);
            AppStartConfig.Current._userDataDirectory = _dataDirectory;
        }

        public void Dispose()
        {
            AppStartConfig.Current._userDataDirectory = _previousDirectory;
            Directory.Delete(_dataDirectory, true);
        }

        /// <summary>
        /// Items are 100 ms apart from 8:00:00, so item 11 is at 8:00:01.100 and twelve items fall
        /// within about one second. Each path is drawings\&lt;i&gt;.dwg.
        /// </summary>
        private static FileItem Item(int i) => new FileItem(new DateTime(2024, 1, 1, 8, 0, 0).AddMilliseconds(i * 100), Path.Combine("drawings", $"{i}.dwg"));

        [Fact]
        public void SavedList_MadeWithinOneSecond_LoadsWithItsMaximum_OldestDropped()
        {
            // With a maximum of 10, adding 12 items drops items 0 and 1, leaving 2 through 11.
            var recentFiles = new RecentFiles(10);
            for (int i = 0; i < 12; i++)
            {
                recentFiles.Add(Item(i));
            }
            recentFiles.Save();

            var loaded = new RecentFiles(10);
            loaded.Load();

            Assert.Equal(Enumerable.Range(2, 10).Select(i => Path.Combine("drawings", $"{i}.dwg")), loaded.Select(f => f.PathName));
            // 11 × 100 ms = 1100 ms, so this matches only if the milliseconds survive the save and
            // load.
            Assert.Equal(new DateTime(2024, 1, 1, 8, 0, 1, 100), loaded.Last().OperationDateTime);
        }

        [Fact]
        public void ReaddedItem_MovesToTheEnd()
        {
            var recentFiles = new RecentFiles(3);
            var first = Item(0);
            recentFiles.Add(first);
            recentFiles.Add(Item(1));
            recentFiles.Add(Item(2));

            recentFiles.Add(first);

            // FileName is the name without folder or extension, so drawings\0.dwg gives "0".
            Assert.Equal(new[] { "1", "2", "0" }, recentFiles.Select(f => f.FileName));
        }

        [Fact]
        public void SecondLoad_DoesNotRepeatEntries()
        {
            var recentFiles = new RecentFiles(10);
            recentFiles.Add(Item(0));
            recentFiles.Add(Item(1));
            recentFiles.Save();

            recentFiles.Load();
            // Both loads go onto a list that already holds the two saved items, yet the count must
            // stay 2.
            recentFiles.Load();

            Assert.Equal(2, recentFiles.Count);
        }

        [Fact]
        public void MissingFile_LoadsEmpty()
        {
            var recentFiles = new RecentFiles(10);

            recentFiles.Load();

            // With no saved list, Load must not throw and the list stays empty.
            Assert.Empty(recentFiles);
        }
    }
}
