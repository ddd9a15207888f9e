/*
 * Settings read from config.json: subscription address, dark theme flag and auto-start flag.
 */
namespace ShortCutHelper
{
    public class ConfigModel
    {
        public string? SubUrl { get; set; }
        public bool DarkMode { get; set; }
        public bool Autostart { get; set; }
    }
}
