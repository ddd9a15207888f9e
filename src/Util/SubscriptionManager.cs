using System;
using System.Net;

namespace ShortCutHelper.Util
{
    /// <summary>
    /// Starts an async download of SubUrl into the remote file and calls the delegate when it
    /// finishes without error. Nothing is started when SubUrl is null or empty.
    /// </summary>
    public class SubscriptionManager
    {
        public static void DownLoadFile(DelegateManager.DownLoadFinished DFinishedDelegate)
        {
            ConfigManager Cmanager = new ConfigManager();
            FileManager Fmanager = new FileManager();
            WebClient webClient = new WebClient();
            webClient.DownloadFileCompleted += (sender, e) =>
            {
                Console.WriteLine("文件下载完成");
                // Completion fires on failure or cancellation too, with an empty or partial file,
                // which is not handed on.
                if (e.Error == null && !e.Cancelled)
                {
                    DFinishedDelegate();
                }
            };
            if (Cmanager.Config.SubUrl != "" && Cmanager.Config.SubUrl != null)
            {
                Uri uri = new Uri(Cmanager.Config.SubUrl);
                webClient.DownloadFileAsync(uri, Fmanager.ReSubscriptionPath);
            }
        }

    }
}
