/*
 * Loads config.json into a ConfigModel at construction. FileManager writes a default file first if
 * none exists, and JSON keys absent from the model are ignored.
 */
namespace ShortCutHelper.Util
{
    public class ConfigManager
    {
        public ConfigModel Config { get { return config; } set { config = value; } }
        FileManager? Fmanager;
        private ConfigModel config = new ConfigModel();
        public ConfigManager()
        {
            Fmanager = new FileManager();
            Config = Newtonsoft.Json.JsonConvert.DeserializeObject<ConfigModel>(Fmanager.ConfigText())!;
        }
    }
}
