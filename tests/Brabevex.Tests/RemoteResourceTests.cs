/*
 * Runs the resource lookups and error raising against a separate HTTP service process instead of
 * local files. The class fixture starts one server per test class on a loopback port and kills it
 * after the last test. Each test builds its own thread context, whose session's
 * FullEventProcessingPath points at that address. The tests then expect the same texts and row
 * count that the local tests in ResourceTests get. The "Network" collection keeps these tests from
 * running in parallel with other collections.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Brabevex.Compression;
using Brabevex.Context;
using Brabevex.Primitive;
using Xunit;

namespace Brabevex.Tests
{
    /// <summary>
    /// Starts the resource web service's stand-in on a free loopback port, as the README does.
    /// </summary>
    public class ResourceServerFixture : IDisposable
    {
        /// <summary>
        /// Computed once when the fixture is built, so every test in the class sees the same port.
        /// The trailing slash lets the tests append a page name directly.
        /// </summary>
        public readonly string Address = "http://127.0.0.1:" + FreePort() + "/";
        private readonly Process brabevexServer;

        public ResourceServerFixture()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ResourceServer.exe");
            // The address is passed as the server's only argument, and the executable path is
            // quoted so spaces in the base directory survive.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + Address);
            // Output redirection requires UseShellExecute to be false.
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            brabevexServer = Process.Start(start);
            // Reading the first output line blocks until the server reports it is listening, so no
            // test starts before the port is open.
            Assert.StartsWith("Listening on", brabevexServer.StandardOutput.ReadLine());
        }

        public static int FreePort()
        {
            // Binding to port 0 makes the OS pick an unused port; stopping the listener releases
            // it for the caller.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            brabevexServer.Kill();
            // Waiting for exit ensures the process is gone before the next fixture starts its own
            // server.
            brabevexServer.WaitForExit();
        }
    }

    [Collection("Network")]
    public class RemoteResourceTests : IClassFixture<ResourceServerFixture>
    {
        private readonly ResourceServerFixture brabevexFixture;

        public RemoteResourceTests(ResourceServerFixture fixture)
        {
            brabevexFixture = fixture;
        }

        private static BrabevexThreadContext RemoteThread(string address)
        {
            BrabevexSessionContext session = new BrabevexSessionContext();
            session.Application.FullEventProcessingPath = address;
            return new BrabevexThreadContext(session);
        }

        [Fact]
        public void LookupAndRaisedErrorGoThroughTheService()
        {
            // A fresh context per lookup shows that the service answers without any local state
            // carried between calls.
            Assert.Equal("Spaces are not allowed.",
                RemoteThread(brabevexFixture.Address).ResourceManager.GetValue("BrabevexGn", "8"));

            BrabevexThreadContext thread = RemoteThread(brabevexFixture.Address);
            Assert.Throws<BrabevexInvalidFormatException>(() => new BrabevexWord("V,3", thread).Load("four"));
            Assert.Equal("The length of the value is not allowed. - 4", thread.Exception.FullDescription);
        }

        [Fact]
        public void AsyncCallRaisesCompletedWithTheZippedDataSet()
        {
            localhost.BrabevexResourceSv resSv = new localhost.BrabevexResourceSv();
            resSv.Url = brabevexFixture.Address + "BrabevexResourceSv.asmx";
            localhost.GetValuesSetCompletedEventArgs completed = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // The completed event fires on another thread; the event stores the arguments and
            // signals so the test thread can continue.
            resSv.GetValuesSetCompleted += (sender, e) => { completed = e; done.Set(); };

            resSv.GetValuesSetAsync("BrabevexGn", "");

            // WaitOne returns false after 30 seconds, which fails the test instead of hanging it
            // if the event never fires.
            Assert.True(done.WaitOne(30000));
            Assert.Null(completed.Error);
            // The service result is compressed, so it must be unzipped into a DataSet before its
            // first table can be read.
            DataTable table = BrabevexCompressionBroker.UnZipDataSet(completed.Result).Tables[0];
            Assert.Equal(29, table.Rows.Count);
            Assert.Equal("Spaces are not allowed.", table.Select("name = '8'")[0]["value"]);
        }

        [Fact]
        public void AddressWhereNothingListensGivesTheNotFoundTextWithTheConnectionError()
        {
            // FreePort releases its port before returning, so nothing listens at this address and
            // the connection fails.
            BrabevexThreadContext thread = RemoteThread("http://127.0.0.1:" + ResourceServerFixture.FreePort() + "/");
            thread.Exception.Raise("BrabevexGn", 8);
            Assert.StartsWith("Resource/Number BrabevexGn/8 not found () - ", thread.Exception.FullDescription);
            // The pattern accepts either case because the wording of the connection error is not
            // fixed.
            Assert.Matches("[Cc]onnect", thread.Exception.FullDescription);
        }
    }
}
