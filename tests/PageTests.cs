/*
 * Checks that the shown page follows the title of the foreground window. The test renames that
 * window through user32, calls HandleKeyShort, and compares the chosen page name and rows. It
 * needs Windows and a window in front.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;
using static ShortCutHelper.ListContainer;

namespace ShortCutHelper.Tests
{
    public class PageTests
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SetWindowText(IntPtr hWnd, string text);

        private const string Subscription = "{\"version\":\"1.0.0\",\"apps\":["
            + "{\"name\":\"Notepad\",\"appkeys\":[{\"classification\":\"文件\",\"keys\":[{\"key\":\"Ctrl+S\",\"detail\":\"保存\"},{\"key\":\"Ctrl+O\",\"detail\":\"打开\"}]}]},"
            + "{\"name\":\"Notepad++\",\"appkeys\":[{\"classification\":\"宏\",\"keys\":[{\"key\":\"Ctrl+Shift+R\",\"detail\":\"录制\"}]}]}],"
            + "\"default\":{\"appkeys\":[{\"classification\":\"常用\",\"keys\":[{\"key\":\"Alt+S\",\"detail\":\"显示或隐藏\"}]}]}}";

        [Fact]
        public void ThePageFollowsTheTitleOfTheWindowInFront()
        {
            string folder = DataFolder.New();
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "subscription.json"), Subscription);
            var context = new MainWindowDataContext();

            // This title contains both app names in upper case, yet the first entry in list order
            // is expected, so case is ignored and list order decides.
            SetWindowText(GetForegroundWindow(), "notes.txt - NOTEPAD++");
            context.HandleKeyShort();
            Assert.Equal("Notepad", context.TargetName);
            Assert.Equal(new[] { "文件", "Ctrl+S 保存", "Ctrl+O 打开" }, Texts(context.LContainer!));

            // A title that matches no app falls back to the default key groups, shown under the
            // name 默认.
            SetWindowText(GetForegroundWindow(), "Terminal");
            context.HandleKeyShort();
            Assert.Equal("默认", context.TargetName);
            Assert.Equal(new[] { "常用", "Alt+S 显示或隐藏" }, Texts(context.LContainer!));
        }

        private static string[] Texts(ListContainer container)
        {
            // Flattens every column in order: a title gives its classification, and an entry gives
            // its key and detail joined by a space.
            return container.Lists.SelectMany(list => list.Items)
                .Select(item => item is KeyItemContent entry ? entry.Key + " " + entry.Detail : ((KeyItemTitle)item).Classification)
                .ToArray();
        }
    }
}
