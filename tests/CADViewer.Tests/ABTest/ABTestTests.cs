/*
 * Exercises ABTestMangage.ABTest's group drawing against a local HTTP server that stands in for
 * the config download. Each test uses a fresh registry key, so no earlier draw can pin a group.
 * LoopbackConfigServer answers every request with its current Body and StatusCode and counts the
 * requests, so a test can change both between calls and check how often the config was fetched.
 * Each test calls Initialize before drawing. Later draws are then checked against the values
 * written under the registry path.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using ABTestMangage;
using Microsoft.Win32;
using Xunit;

namespace CADViewer.Tests.ABTest
{
    /// <summary>
    /// Drawn groups come back as members of this enum. A drawn name that is not a member, such as
    /// "Nope", comes back as Default.
    /// </summary>
    public enum TestRole { Default, GroupA, GroupB }

    /// <summary>Serves one JSON body on a loopback port and counts the requests.</summary>
    public sealed class LoopbackConfigServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public string Url { get; }
        public string Body { get; set; }
        public int StatusCode { get; set; } = 200;
        public int Requests;

        public LoopbackConfigServer(string body)
        {
            Body = body;
            // Starts at a random port from 18000 to 19999 and counts upward until Start succeeds.
            // A port already in use throws HttpListenerException, so if 18537 is taken the loop
            // tries 18538.
            for (var port = 18000 + new Random().Next(2000); ; port++)
            {
                try
                {
                    Url = $"http://127.0.0.1:{port}/";
                    // Clearing drops the prefix of the port that failed, so only the current one
                    // is registered.
                    _listener.Prefixes.Clear();
                    _listener.Prefixes.Add(Url);
                    _listener.Start();
                    break;
                }
                catch (HttpListenerException) { }
            }
            // A background thread, so a listener still blocked in GetContext does not keep the
            // test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                // Once Dispose closes the listener, GetContext throws and the catch ends the
                // thread.
                try
                {
                    var ctx = _listener.GetContext();
                    // The count is raised on the server thread and read by the tests, hence
                    // Interlocked.
                    Interlocked.Increment(ref Requests);
                    ctx.Response.StatusCode = StatusCode;
                    var bytes = Encoding.UTF8.GetBytes(Body);
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
                catch { return; }
            }
        }

        public void Dispose() => _listener.Close();

        /// <summary>
        /// Builds a config with one open test (IsOpen 1) whose Weights array is the given JSON
        /// fragment, spliced in as it is.
        /// </summary>
        public static string Config(string testName, string weights) =>
            "{\"ABGroups\":[{\"ABTestName\":\"" + testName + "\",\"IsOpen\":1,\"Weights\":[" + weights + "]}]}";
    }

    public class ABTestTests
    {
        /// <summary>
        /// A new subkey per call, so group values pinned by one test are never seen by another.
        /// </summary>
        private static string NewRegPath() => @"HKEY_CURRENT_USER\Software\CADViewerTests\" + Guid.NewGuid().ToString("N");

        [Fact]
        public void Initialize_DownloadsOnce_DrawsWeightedGroup_AndPinsIt()
        {
            var savePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "ab.json");
            var regPath = NewRegPath();
            using (var server = new LoopbackConfigServer(LoopbackConfigServer.Config("Price",
                       "{\"ABGroupName\":\"GroupA\",\"Weight\":0},{\"ABGroupName\":\"GroupB\",\"Weight\":1.0}")))
            {
                // GroupA has weight 0, so the draw can only give GroupB. GroupB is also written in
                // the registry under the test name.
                ABTestMangage.ABTest.Initialize(regPath, server.Url, savePath);
                Assert.Equal(TestRole.GroupB, ABTestMangage.ABTest.AllUserGetRoleGroup<TestRole>("Price"));
                Assert.Equal("GroupB", Registry.GetValue(regPath, "Price", null));

                // The saved file is read from now on, and the registry value pins the group.
                server.Body = LoopbackConfigServer.Config("Price", "{\"ABGroupName\":\"GroupA\",\"Weight\":1.0}");
                // The body now offers only GroupA. The request count staying at 1 shows that this
                // Initialize read the saved file, and the registry value still gives GroupB.
                ABTestMangage.ABTest.Initialize(regPath, server.Url, savePath);
                Assert.Equal(1, server.Requests);
                Assert.Equal(TestRole.GroupB, ABTestMangage.ABTest.AllUserGetRoleGroup<TestRole>("Price"));
            }
        }

        [Fact]
        public void ConfigThatFailedAtInitialize_IsFetchedAgainWhenAGroupIsDrawn()
        {
            var savePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "ab.json");
            var regPath = NewRegPath();
            using (var server = new LoopbackConfigServer(LoopbackConfigServer.Config("Price", "{\"ABGroupName\":\"GroupB\",\"Weight\":1.0}")))
            {
                server.StatusCode = 500;
                // The server answers 500 here, so Initialize gets no usable config. The draw below
                // makes the second request.
                ABTestMangage.ABTest.Initialize(regPath, server.Url, savePath);

                server.StatusCode = 200;
                Assert.Equal(TestRole.GroupB, ABTestMangage.ABTest.AllUserGetRoleGroup<TestRole>("Price"));
                Assert.Equal(2, server.Requests);
            }
        }

        [Fact]
        public void NewAndOldUserGroups_DrawOnlyForTheirUsers_AndUnknownNamesGiveDefault()
        {
            var savePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "ab.json");
            var regPath = NewRegPath();
            using (var server = new LoopbackConfigServer(
                       "{\"ABGroups\":[{\"ABTestName\":\"T\",\"IsOpen\":1,\"Weights\":[{\"ABGroupName\":\"GroupA\",\"Weight\":1.0}]}," +
                       "{\"ABTestName\":\"Closed\",\"IsOpen\":0,\"Weights\":[{\"ABGroupName\":\"GroupA\",\"Weight\":1.0}]}," +
                       "{\"ABTestName\":\"Odd\",\"IsOpen\":1,\"Weights\":[{\"ABGroupName\":\"Nope\",\"Weight\":1.0}]}]}"))
            {
                ABTestMangage.ABTest.Initialize(regPath, server.Url, savePath);
                // An old user asking for a new-user test gets Default, and Default is pinned in
                // the registry.
                Assert.Equal(TestRole.Default, ABTestMangage.ABTest.NewUserGetRoleGroup<TestRole>("T", isNewUser: false));
                Assert.Equal("Default", Registry.GetValue(regPath, "T", null));

                var regPath2 = NewRegPath();
                // A second registry path is a user with nothing pinned, so test T can be drawn
                // again, this time as a new user.
                ABTestMangage.ABTest.Initialize(regPath2, server.Url, savePath);
                Assert.Equal(TestRole.GroupA, ABTestMangage.ABTest.NewUserGetRoleGroup<TestRole>("T", isNewUser: true));
                Assert.Equal(TestRole.Default, ABTestMangage.ABTest.OldUserGetRoleGroup<TestRole>("Closed", isNewUser: false));
                // "Nope" is not a TestRole member, so Default is returned, while the registry
                // keeps the drawn name as it was.
                Assert.Equal(TestRole.Default, ABTestMangage.ABTest.AllUserGetRoleGroup<TestRole>("Odd"));
                Assert.Equal("Nope", Registry.GetValue(regPath2, "Odd", null));
            }
        }

        [Fact]
        public void Initialize_RequiresAllArguments()
        {
            // An empty registry path must throw; any exception type passes.
            Assert.ThrowsAny<Exception>(() => ABTestMangage.ABTest.Initialize("", "http://127.0.0.1/", "x"));
        }
    }
}
