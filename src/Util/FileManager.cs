/*
 * Owns the application's data folder under local application data and the three files in it:
 * settings, the active subscription and a downloaded copy. Every instance creates the folder and
 * seeds any missing file, so a manager that constructs one can read them at once. ReplaceSub
 * promotes the downloaded copy to the active subscription.
 */
using System.IO;

namespace ShortCutHelper.Util
{
    public class FileManager
    {
        public string LocalPath { get; set; }
        public string FolderPath { get; set; }
        public string SubscriptionPath { get; set; }
        public string ConfigPath { get; set; }
        public string ReSubscriptionPath { get; set; }
        public FileManager()
        {
            LocalPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            FolderPath = Path.Combine(LocalPath, "ShortCutHelper");
            SubscriptionPath = Path.Combine(FolderPath, "subscription.json");
            ReSubscriptionPath = Path.Combine(FolderPath, "subscription_remote.json");
            ConfigPath = Path.Combine(FolderPath, "config.json");
            Directory.CreateDirectory(FolderPath);
            if (!File.Exists(ConfigPath))
            {
                // Built-in settings, written only when config.json is missing, so later edits to
                // the file are kept.
                string? text = "{  \"version\": \"0.0.1\",  \"SubUrl\": \"https://subscriptions.example/shortcuts/subscription.json\",  \"DarkMode\": false,  \"autostart\": true,  \"作者\": \"Sample Author\",  \"联系方式\": {    \"QQ\": \"000000000\",    \"邮箱\": \"contact@mail.example\"  },  \"说明\": \"咕咕咕\"}";
                File.WriteAllText(ConfigPath, text);
            }
            if (!File.Exists(SubscriptionPath))
            {
                // Fallback subscription with no apps and a default page, so the window has
                // something to show before any download.
                string? text = "{\"version\":\"0.0.1\",\"apps\":[],\"default\":{\"appkeys\":[{\"classification\":\"此为默认页面\",\"keys\":[{\"key\":\"无快捷键\",\"detail\":\"请检查你的网络\"}]}]}}";
                File.WriteAllText(SubscriptionPath, text);
            }
            if (!File.Exists(ReSubscriptionPath))
            {
                // Empty placeholder, so reading the remote file does not throw before the first
                // download.
                File.Create(ReSubscriptionPath).Close();
            }

        }

        public string FileText()
        {
            return File.ReadAllText(SubscriptionPath);
        }
        public string ConfigText()
        {
            return File.ReadAllText(ConfigPath);
        }
        public string RemoteSubText()
        {
            return File.ReadAllText(ReSubscriptionPath);
        }

        public void ReplaceSub()
        {
            // File.Move throws when the target exists, so the old subscription is deleted first.
            // Afterwards the remote file is gone until the next FileManager recreates it.
            File.Delete(SubscriptionPath);
            File.Move(ReSubscriptionPath, SubscriptionPath);
        }

    }
}
