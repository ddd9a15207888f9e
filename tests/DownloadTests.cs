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
            string served = "";
            using var server = new HttpListener();
            string url = $"http://127.0.0.1:{FreePort()}/";
            server.Prefixes.Add(url);
            server.Start();
            Task.Run(async () =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext request = await server.GetContextAsync();
                    request.Response.OutputStream.Write(Encoding.UTF8.GetBytes(served));
                    request.Response.Close();
                }
            });

            // A SubUrl that can't be reached leaves the fallback page up.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "config.json"), $"{{\"SubUrl\": \"http://127.0.0.1:{FreePort()}/\"}}");
            var ucenter = new UtilCenter();
            var fallback = ucenter.Jmanager.Djson;
            string fallbackText = File.ReadAllText(subscriptionPath);
            Download(ucenter);
            Assert.Same(fallback, ucenter.Jmanager.Djson);
            Assert.Equal(fallbackText, File.ReadAllText(subscriptionPath));

            File.WriteAllText(Path.Combine(folder, "config.json"), $"{{\"SubUrl\": \"{url}\"}}");
            served = "{\"version\":\"0.0.1\",\"apps\":[{\"name\":\"Same\"}]}";
            Download(ucenter);
            Assert.Same(fallback, ucenter.Jmanager.Djson);
            Assert.Equal(fallbackText, File.ReadAllText(subscriptionPath));

            served = "{\"version\":\"1.0.0\",\"apps\":[{\"name\":\"Notepad\"}]}";
            Download(ucenter);
            Assert.Equal("Notepad", Assert.Single(ucenter.Jmanager.Djson!.Apps!).Name);
            Assert.Equal(served, File.ReadAllText(subscriptionPath));
        }

        private static void Download(UtilCenter ucenter)
        {
            using var finished = new ManualResetEventSlim();
            DelegateManager.DownLoadFinished handler = finished.Set;
            ucenter.Jmanager.DownLoadFinishedDelegate += handler;
            ucenter.DownloadSubFile();
            Assert.True(finished.Wait(TimeSpan.FromSeconds(30)), "the download did not finish");
            ucenter.Jmanager.DownLoadFinishedDelegate -= handler;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
