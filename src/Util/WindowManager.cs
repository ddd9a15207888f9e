/*
 * Reads the title of the window that currently has the foreground, through user32.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ShortCutHelper.Util
{
    public class WindowManager
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow(); //获取当前激活窗口
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(int hWnd, StringBuilder title, int size);
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        public static string GetWindowTitle()
        {
            IntPtr mainHwnd = GetForegroundWindow();
            // One extra character leaves room for the terminating null that GetWindowText writes.
            // A window with no title gives length 0 and an empty string.
            int maxLength = GetWindowTextLength(mainHwnd) + 1;
            StringBuilder strBuilder = new StringBuilder(maxLength);
            GetWindowText(mainHwnd.ToInt32(), strBuilder, maxLength);
            return strBuilder.ToString();
        }

    }
}
