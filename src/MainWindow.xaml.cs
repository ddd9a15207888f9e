/*
 * Hosts the shortcut overlay: it loads subscription data, lists the shortcuts for the current
 * foreground window, and toggles itself with a global hotkey. Construction starts the subscription
 * download and fills the columns. OnSourceInitialized then obtains the window handle and hooks
 * messages, and OnContentRendered registers the hotkey on that handle. Each hotkey press while the
 * window is hidden rebuilds the list before showing it.
 */
using ShortCutHelper.Util;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using static ShortCutHelper.Model.DataJson;

namespace ShortCutHelper
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public  IntPtr Hwnd { get; set; }
        public MainWindowDataContext? MBindData { get; set; }

        public MainWindow()
        {

            InitializeComponent();
            MBindData = new MainWindowDataContext();
            // The download runs asynchronously; its data is used on the next rebuild, not by the
            // list built below.
            MBindData.Ucenter.DownloadSubFile();
            this.DataContext = MBindData;
            this.TopItemControl.DataContext = MBindData;
            if (MBindData.Ucenter.Cmanager.Config.DarkMode)
            {
                this.Background = System.Windows.Media.Brushes.Black;
                this.Foreground = System.Windows.Media.Brushes.White;
                // The label takes its colour from its theme style, so it does not follow the window.
                this.label.Foreground = System.Windows.Media.Brushes.White;
            }
            
            this.MBindData.HandleKeyShort();
            // The item control is bound directly to the column collection, replacing the data
            // context assigned to it above.
            this.TopItemControl.DataContext = this.MBindData.LContainer.Lists;
            this.TopItemControl.ItemsSource = this.MBindData.LContainer.Lists;
            
        }
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wideParam, IntPtr longParam, ref Boolean handled)
        {

            const Int32 WM_HOTKEY = 0x0312;
            switch (msg)
            {
                case WM_HOTKEY:
                    if (wideParam.ToInt32() == MBindData!.Ucenter.RHKmananger.Id)
                    {

                        // While this window is hidden, the foreground window is another
                        // application, so rebuilding here picks up that application's shortcuts.
                        if (this.Visibility == Visibility.Hidden)
                        {
                            MBindData.HandleKeyShort();
                            this.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            this.Visibility = Visibility.Hidden;
                        }

                    }
                    // Marked handled for every WM_HOTKEY, whatever its id.
                    handled = true;
                    break;
            }
            return IntPtr.Zero;
        }
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The handle exists only from this point, which is why hotkey registration waits until
            // content is rendered.
            Hwnd = new WindowInteropHelper(this).Handle;
            HwndSource? hwndSource = HwndSource.FromHwnd(Hwnd);
            hwndSource?.AddHook(WndProc);

        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            MBindData!.Ucenter.RHKmananger.RegisterGlobalHotKey(Hwnd);
        }
        private void OpenConfig(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", MBindData!.Ucenter.Fmanager.FolderPath);
            this.Visibility = Visibility.Hidden;
        }

        private void MouseWheelHandler(object sender, MouseWheelEventArgs e)
        {
            // The vertical wheel scrolls the columns sideways. One notch up (delta 120) moves the
            // offset 60 left, and one notch down (delta -120) moves it 60 right.
            scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - (e.Delta / 2d));
        }
    }
}
