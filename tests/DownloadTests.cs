/*
 * Checks when a subscription download replaces the loaded subscription by pointing config.json at
 * a local HttpListener whose reply the test changes between downloads. A background task answers
 * each request with the current served text, or with half of it and an aborted connection while
 * cut is set. Each download runs under a counting SynchronizationContext, so the test can wait for
 * the download to end and see any exception it threw.
 */
using ShortCutHelper.Util;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace ShortCutHelper.Tests
{
    public class DownloadTests
    {
        [Fact]
        public void OnlyADownloadOfAnotherVersionReplacesTheSubscription()
        {
            string folder = DataFolder.New();
            string subscriptionPath = Path.Combine(folder, "subscription.json");
            // served and cut are captured by the server task, so setting them between downloads
            // changes the next reply.
            string served = "";
            bool cut = false;
            using var server = new HttpListener();
            string url = $"http://127.0.0.1:{FreePort()}/";
            server.Prefixes.Add(url);
            server.Start();
            Task.Run(async () =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext request = await server.GetContextAsync();
                    byte[] body = Encoding.UTF8.GetBytes(served);
                    if (cut)
                    {
                        // The connection drops after half the body that was announced.
                        request.Response.ContentLength64 = body.Length;
                        // ContentLength64 promises the whole body but only half is written before
                        // Abort, so the client gets a truncated response rather than a complete
                        // short one.
                        request.Response.OutputStream.Write(body, 0, body.Length / 2);
                        request.Response.Abort();
                        continue;
                    }
                    request.Response.OutputStream.Write(body);
                    request.Response.Close();
                }
            });

            // A SubUrl that can't be reached leaves the fallback page up.
            Directory.CreateDirectory(folder);
            // FreePort releases the port it finds, so nothing listens on this SubUrl.
            File.WriteAllText(Path.Combine(folder, "config.json"), $"{{\"SubUrl\": \"http://127.0.0.1:{FreePort()}/\"}}");
            var ucenter = new UtilCenter();
            var fallback = ucenter.Jmanager.Djson;
            // The constructor wrote the fallback subscription.json, and its text and Djson object
            // are kept to show that failed downloads leave both untouched.
            string fallbackText = File.ReadAllText(subscriptionPath);
            Download(ucenter);
            Assert.Same(fallback, ucenter.Jmanager.Djson);
            Assert.Equal(fallbackText, File.ReadAllText(subscriptionPath));

            // An empty download has no version; one cut off midway leaves a partial file, which
            // is not judged.
            File.WriteAllText(Path.Combine(folder, "config.json"), $"{{\"SubUrl\": \"{url}\"}}");
            // The same UtilCenter is expected to use the rewritten SubUrl, while served is still
            // empty.
            Download(ucenter);
            Assert.Same(fallback, ucenter.Jmanager.Djson);
            served = "{\"version\":\"2.0.0\",\"apps\":[{\"name\":\"Cut\"}]}";
            cut = true;
            Download(ucenter);
            Assert.Same(fallback, ucenter.Jmanager.Djson);
            Assert.Equal(fallbackText, File.ReadAllText(subscriptionPath));

            cut = false;
            // Version 0.0.1 is the fallback's version, so even a complete download is expected to
            // be ignored.
            served = "{\"version\":\"0.0.1\",\"apps\":[{\"name\":\"Same\"}]}";
            Download(ucenter);
            Assert.Same(fallback, ucenter.Jmanager.Djson);
            Assert.Equal(fallbackText, File.ReadAllText(subscriptionPath));

            // Only a different version replaces both Djson and the file, whose text then equals
            // the served body.
            served = "{\"version\":\"1.0.0\",\"apps\":[{\"name\":\"Notepad\"}]}";
            Download(ucenter);
            Assert.Equal("Notepad", Assert.Single(ucenter.Jmanager.Djson!.Apps!).Name);
            Assert.Equal(served, File.ReadAllText(subscriptionPath));
        }

        /// <summary>
        /// Starts the download as the window does, its completion posted to the context that started
        /// it, and waits until it has ended; what the completion throws fails the test.
        /// </summary>
        private static void Download(UtilCenter ucenter)
        {
            // The context is current only while DownloadSubFile runs, so async void work started
            // there captures it and later posts its continuations and exceptions to it. The
            // previous context is restored at once.
            var context = new StartingContext();
            SynchronizationContext? before = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            ucenter.DownloadSubFile();
            SynchronizationContext.SetSynchronizationContext(before);
            Assert.True(context.Ended.Wait(TimeSpan.FromSeconds(30)), "the download did not finish");
            Assert.Null(context.Error);
        }

        private class StartingContext : SynchronizationContext
        {
            /// <summary>
            /// Counts started operations, and Ended is set when one completion brings the count
            /// from 1 back to 0.
            /// </summary>
            private int running;
            public ManualResetEventSlim Ended { get; } = new ManualResetEventSlim();
            public Exception? Error { get; private set; }

            /// <summary>
            /// Runs each callback inline on the posting thread and keeps what it throws for
            /// Download to assert on.
            /// </summary>
            public override void Post(SendOrPostCallback d, object? state)
            {
                try
                {
                    d(state);
                }
                catch (Exception ex)
                {
                    Error = ex;
                }
            }

            public override void OperationStarted()
            {
                Interlocked.Increment(ref running);
            }

            public override void OperationCompleted()
            {
                if (Interlocked.Decrement(ref running) == 0)
                {
                    Ended.Set();
                }
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port, and stopping at once leaves it for
            // the caller to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
