/*
 * Win32 declarations for registering a system-wide hotkey on a window, and for the global atom
 * table used to pick its id.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace ShortCutHelper
{
    public class RegisterHotKeyMethod
    {
        public const int WM_HOTKEY = 0x0312;
        /// <summary>
        /// WPF's ModifierKeys values (Alt 1, Control 2, Shift 4, Windows 8) match the Win32
        /// modifier flags, so the enum is passed straight through.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, ModifierKeys fsModifuers, int vk);
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);
        [DllImport("kernel32", SetLastError = true)]
        public static extern ushort GlobalAddAtom(string lpString);
        [DllImport("kernel32", SetLastError = true)]
        public static extern ushort GlobalFindAtom(string lpString);
        [DllImport("kernel32", SetLastError = true)]
        public static extern ushort GlobalDeleteAtom(ushort nAtom);


    }
}
