/*
 * Checks that a first start in an empty data folder writes config.json, subscription.json and an
 * empty subscription_remote.json with default values. It then checks that an existing config.json
 * is read back without being rewritten.
 */
using ShortCutHelper.Util;
using System.IO;
using Xunit;

namespace ShortCutHelper.Tests
{
    public class FirstStartTests
    {
        [Fact]
        public void FirstStartWritesTheDefaultsAndAnExistingConfigIsRead()
        {
            string folder = DataFolder.New();
            var ucenter = new UtilCenter();

            // Only the UtilCenter constructor has run, so it alone created these files.
            Assert.True(File.Exists(Path.Combine(folder, "config.json")));
            Assert.True(File.Exists(Path.Combine(folder, "subscription.json")));
            Assert.Equal("", File.ReadAllText(Path.Combine(folder, "subscription_remote.json")));
            Assert.True(ucenter.Cmanager.Config.Autostart);
            Assert.Equal("https://subscriptions.example/shortcuts/subscription.json", ucenter.Cmanager.Config.SubUrl);
            Assert.Equal("0.0.1", ucenter.Jmanager.Djson!.Version);
            Assert.Empty(ucenter.Jmanager.Djson.Apps!);
            Assert.Single(ucenter.Jmanager.Djson.Default!.Appkeys!);

            // The lower-case autostart key is still expected to set Autostart, and the file text
            // must stay exactly as written.
            string config = "{\"SubUrl\": \"\", \"DarkMode\": true, \"autostart\": false}";
            File.WriteAllText(Path.Combine(folder, "config.json"), config);
            var again = new UtilCenter();

            Assert.Equal(config, File.ReadAllText(Path.Combine(folder, "config.json")));
            Assert.False(again.Cmanager.Config.Autostart);
            Assert.True(again.Cmanager.Config.DarkMode);
            Assert.Equal("", again.Cmanager.Config.SubUrl);
        }
    }
}
