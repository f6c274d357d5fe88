/*
 * Tests BrabevexProxyContext against real sockets on the loopback address. LoopbackResponder plays
 * a proxy or a web server with one fixed answer, or with no answer at all for timeouts.
 * WrappedProxy stands in for a default proxy that is not a WebProxy. The tests change the
 * process-wide default proxy and the http_proxy variable, so they run in their own collection and
 * put both back afterwards.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Brabevex.Collections;
using Brabevex.Context;
using Xunit;

namespace Brabevex.Tests
{
    /// <summary>
    /// Answers every connection on a loopback port with one fixed HTTP response, or holds it
    /// unanswered until disposed when the response is null.
    /// </summary>
    public sealed class LoopbackResponder : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which the constructor then reads back into
        /// Port.
        /// </summary>
        private readonly TcpListener brabevexListener = new TcpListener(IPAddress.Loopback, 0);
        private readonly ManualResetEvent brabevexStopped = new ManualResetEvent(false);
        public readonly int Port;
        public string RequestLine;

        public LoopbackResponder(string response)
        {
            brabevexListener.Start();
            Port = ((IPEndPoint)brabevexListener.LocalEndpoint).Port;
            // A background thread cannot keep the test process alive if a client never connects.
            Thread server = new Thread(() => Serve(response));
            server.IsBackground = true;
            server.Start();
        }

        private void Serve(string response)
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = brabevexListener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                        RequestLine = reader.ReadLine();
                        // The headers are read up to the blank line, so the answer is sent only
                        // after the whole request has arrived.
                        while (reader.ReadLine().Length > 0) { }
                        // With no response the connection is held open until Dispose, so the
                        // client can only time out.
                        if (response == null)
                        {
                            brabevexStopped.WaitOne();
                            return;
                        }
                        // A two-byte body with Connection: close makes each answer complete on its
                        // own.
                        byte[] answer = Encoding.ASCII.GetBytes(response + "\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                        stream.Write(answer, 0, answer.Length);
                    }
                }
            }
            catch (SocketException)
            {
            }
        }

        /// <summary>
        /// Setting the event frees a held connection. Stopping the listener makes AcceptTcpClient
        /// throw SocketException, which ends Serve.
        /// </summary>
        public void Dispose()
        {
            brabevexStopped.Set();
            brabevexListener.Stop();
        }
    }

    /// <summary>A default proxy that is not a WebProxy, as the system's own is on .NET Framework.</summary>
    public sealed class WrappedProxy : IWebProxy
    {
        /// <summary>
        /// Every member delegates to this inner WebProxy, so only the type seen by the caller
        /// differs.
        /// </summary>
        private readonly WebProxy brabevexInner = new WebProxy("http://proxy.brabevex.test:8080/");

        public ICredentials Credentials
        {
            get { return brabevexInner.Credentials; }
            set { brabevexInner.Credentials = value; }
        }

        public Uri GetProxy(Uri destination)
        {
            return brabevexInner.GetProxy(destination);
        }

        public bool IsBypassed(Uri host)
        {
            return brabevexInner.IsBypassed(host);
        }
    }

    /// <summary>
    /// xUnit runs tests of one collection one after another, which keeps these tests from sharing
    /// the port setup and the process-wide proxy state with other network tests.
    /// </summary>
    [Collection("Network")]
    public class ProxyContextTests
    {
        [Fact]
        public void VerifyUrlGoesThroughTheProxy()
        {
            using (LoopbackResponder proxy = new LoopbackResponder("HTTP/1.1 200 OK"))
            {
                // A request sent through a proxy names the absolute URL in its request line, so
                // the recorded line proves the request went to the proxy.
                BrabevexProxyContext context = new BrabevexProxyContext("127.0.0.1", proxy.Port, "", "user", "pwd");
                Assert.Equal(BrabevexProxyContext.BrabevexHttpStatus.NORMAL, context.VerifyUrl("http://site.brabevex.test/page"));
                Assert.Equal("GET http://site.brabevex.test/page HTTP/1.1", proxy.RequestLine);
            }
        }

        [Fact]
        public void VerifyUrlWithoutProxyTellsNormalFromProxyNeeded()
        {
            // When the request goes direct, 200 means NORMAL and 407 means NEED_PROXY, while any
            // other error status is rethrown as a WebException.
            using (LoopbackResponder page = new LoopbackResponder("HTTP/1.1 200 OK"))
            {
                Assert.Equal(BrabevexProxyContext.BrabevexHttpStatus.NORMAL,
                    BrabevexProxyContext.VerifyUrlWithoutProxy("http://127.0.0.1:" + page.Port + "/page"));
            }
            using (LoopbackResponder page = new LoopbackResponder("HTTP/1.1 407 Proxy Authentication Required"))
            {
                Assert.Equal(BrabevexProxyContext.BrabevexHttpStatus.NEED_PROXY,
                    BrabevexProxyContext.VerifyUrlWithoutProxy("http://127.0.0.1:" + page.Port + "/page"));
            }
            using (LoopbackResponder page = new LoopbackResponder("HTTP/1.1 500 Internal Server Error"))
            {
                Assert.Throws<WebException>(() => BrabevexProxyContext.VerifyUrlWithoutProxy("http://127.0.0.1:" + page.Port + "/page"));
            }
        }

        [Fact]
        public void VerifyHttpGivesWebTimeoutWhenNoAnswerComes()
        {
            // The responder never answers, so the 500 ms timeout expires and is reported as
            // WEB_TIMEOUT instead of being thrown.
            using (LoopbackResponder silent = new LoopbackResponder(null))
            {
                WebRequest request = WebRequest.Create("http://127.0.0.1:" + silent.Port + "/page");
                request.Timeout = 500;
                Assert.Equal(BrabevexProxyContext.BrabevexHttpStatus.WEB_TIMEOUT, BrabevexProxyContext.VerifyHttp(request));
            }
        }

        [Fact]
        public void GetHttpStatusRethrowsOtherErrors()
        {
            // A WebException whose message carries the 407 status maps to NEED_PROXY even without
            // a response. Other web errors and exceptions that are not web errors are rethrown.
            Assert.Equal(BrabevexProxyContext.BrabevexHttpStatus.NEED_PROXY,
                BrabevexProxyContext.GetHttpStatus(new WebException("Error (407) Proxy Authentication Required")));
            Assert.Throws<WebException>(() => BrabevexProxyContext.GetHttpStatus(new WebException("refused", WebExceptionStatus.ConnectFailure)));
            Assert.Throws<InvalidOperationException>(() => BrabevexProxyContext.GetHttpStatus(new InvalidOperationException("other")));
        }

        [Fact]
        public void FillProxySettingsReadsTheDefaultProxyOrLeavesTheTableCleared()
        {
            IWebProxy saved = WebRequest.DefaultWebProxy;
            string savedEnv = Environment.GetEnvironmentVariable("http_proxy");
            BrabevexHashTable settings = new BrabevexHashTable(10);
            try
            {
                // The variable is set before the system proxy is fetched, so that proxy is
                // expected to report its host and port.
                Environment.SetEnvironmentVariable("http_proxy", "http://proxy.brabevex.test:3128/");
                WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                BrabevexProxyContext.FillProxySettings("http://site.brabevex.test/", settings);
                // host and Host find the same entry, because BrabevexHashTable ignores case.
                Assert.Equal("proxy.brabevex.test", settings["host"]);
                Assert.Equal(3128, settings["Port"]);

                WebRequest.DefaultWebProxy = new WrappedProxy();
                BrabevexProxyContext.FillProxySettings("http://site.brabevex.test/", settings);
                Assert.Equal("proxy.brabevex.test", settings["Host"]);
                Assert.Equal(8080, settings["Port"]);

                // A WebProxy with no address empties the table, including entries left by the
                // earlier calls.
                WebRequest.DefaultWebProxy = new WebProxy();
                BrabevexProxyContext.FillProxySettings("http://site.brabevex.test/", settings);
                Assert.Empty(settings);
            }
            finally
            {
                // Both values are process-wide, so they are restored even after a failing assert.
                Environment.SetEnvironmentVariable("http_proxy", savedEnv);
                WebRequest.DefaultWebProxy = saved;
            }
        }
    }
}
