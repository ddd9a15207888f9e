/*
 * Bundles one instance of each helper, so the window reaches settings, files, subscription data
 * and the hotkey through a single object. Each constructor runs its own file checks and reads.
 */
namespace ShortCutHelper.Util
{
    public class UtilCenter
    {
        public ConfigManager Cmanager { get; set; }
        public DelegateManager Dmanager { get; set; }
        public FileManager Fmanager { get; set; }
        public JsonDataManager Jmanager { get; set; }
        public RegisterHotKeyMananger RHKmananger { get; set; }
        public StartManager Smanager { get; set; }


        public UtilCenter() {
            Cmanager = new ConfigManager();
            Dmanager = new DelegateManager();
            Fmanager = new FileManager();
            Jmanager = new JsonDataManager();
            RHKmananger = new RegisterHotKeyMananger();
            Smanager = new StartManager();
        }
        public void DownloadSubFile()
        {
            // The callback belongs to this Jmanager, so a finished download updates the Djson that
            // HandleKeyShort reads.
            SubscriptionManager.DownLoadFile(Jmanager.DownLoadFinishedDelegate);
        }
        public static string GetWindowTitle()
        {
            return WindowManager.GetWindowTitle();
        }


    }
}
