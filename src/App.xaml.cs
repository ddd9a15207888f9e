/*
 * Applies the auto-start setting from config.json when the application starts, and releases the
 * global hotkey when it exits. Exit uses the main window's handle, with the id from this class's
 * own hotkey manager instance.
 */
using System.Windows;
using ShortCutHelper.Util;
using System.Windows.Threading;

namespace ShortCutHelper
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        ConfigManager Cmanager = new ConfigManager();
        RegisterHotKeyMananger RHKmanager = new RegisterHotKeyMananger();

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // With true, SetMeAutoStart keeps exactly one Startup shortcut; with false, it removes
            // every matching one.
            if (Cmanager.Config.Autostart == true)
            {
                StartManager.SetMeAutoStart();
            }
            else
            {
                StartManager.SetMeAutoStart(false);
            }
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            MainWindow? mainWindow = Current.MainWindow as MainWindow;
            // Hwnd is set only in the window's OnSourceInitialized, so this relies on the main
            // window having been shown.
            RHKmanager.UnregisterGlobalHotKey(mainWindow!.Hwnd);

        }


    }
}
