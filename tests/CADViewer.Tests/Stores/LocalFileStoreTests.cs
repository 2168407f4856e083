/*
 * Tests LocalFileStore against a fresh workspace directory for each test instance, which Dispose
 * deletes with all its contents. The tests show that each key is kept as one file named after the
 * key. A value read with a default falls back to that default when the entry is missing, expired,
 * or stored in a form the store cannot read. Expired and unreadable entries also report false from
 * Exists.
 */
using System;
using System.IO;
using System.Threading;
using Stores.Store;
using Xunit;

namespace CADViewer.Tests.Stores
{
    public class LocalFileStoreTests : IDisposable
    {
        private readonly string _workspace = Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid().ToString("N"));
        private readonly LocalFileStore _store = new LocalFileStore();

        public LocalFileStoreTests() => _store.SetWorkspace(_workspace);

        public void Dispose() => Directory.Delete(_workspace, true);

        [Fact]
        public void SetThenGet_KeepsOneFilePerKey()
        {
            _store.Set("a", new[] { 1, 2 });
            _store.Set("b", "text");

            Assert.Equal(new[] { 1, 2 }, _store.Get<int[]>("a"));
            Assert.Equal("text", _store.Get<string>("b"));
            Assert.Equal(2, Directory.GetFiles(_workspace).Length);
            // A missing key returns the supplied default instead of throwing.
            Assert.Equal("none", _store.Get("missing", "none"));
        }

        [Fact]
        public void ExpiredEntry_ReadsAsDefaultAndIsRemoved()
        {
            // A one-millisecond lifetime followed by a 20 ms sleep ensures the entry has expired
            // before it is read.
            _store.Set("k", 5, TimeSpan.FromMilliseconds(1));
            Thread.Sleep(20);

            Assert.Equal(-1, _store.Get("k", -1));
            Assert.False(_store.Exists("k"));
            // Reading the expired entry also deletes its backing file from the workspace.
            Assert.False(File.Exists(Path.Combine(_workspace, "k")));
        }

        [Fact]
        public void GetOrCreate_RunsFactoryOnlyWhenMissing_AndDeleteRemoves()
        {
            var calls = 0;
            Assert.Equal(7, _store.GetOrCreate("k", () => { calls++; return 7; }));
            // The factory runs only on the first call, so the stored 7 is returned and 8 is never
            // produced.
            Assert.Equal(7, _store.GetOrCreate("k", () => { calls++; return 8; }));
            Assert.Equal(1, calls);

            Assert.True(_store.Delete("k"));
            // A second Delete returns false because the key is already gone.
            Assert.False(_store.Delete("k"));
            // Without a supplied default, a missing int reads as 0, which is default(int).
            Assert.Equal(0, _store.Get<int>("k"));
        }

        [Fact]
        public void UnreadableFile_ReadsAsDefault()
        {
            // This file is written straight to disk with text that is not base64, so the store
            // cannot decode it.
            File.WriteAllText(Path.Combine(_workspace, "bad"), "not base64!");
            Assert.Equal("d", _store.Get("bad", "d"));
            Assert.False(_store.Exists("bad"));
        }
    }
}
