/*
 * Picks the hotkey id, and registers or releases Alt+S on a window.
 */
using System;
using System.Windows.Input;

namespace ShortCutHelper.Util
{
    public class RegisterHotKeyMananger
    {
        public const int WM_HOTKEY = 0x0312;
        public ushort Id { get; set; }
        public RegisterHotKeyMananger()
        {
            // Any atom of that name left from an earlier instance is deleted, so the id comes from
            // a fresh atom.
            if (RegisterHotKeyMethod.GlobalFindAtom("ShortCutHelper") != 0)
            {
                RegisterHotKeyMethod.GlobalDeleteAtom(RegisterHotKeyMethod.GlobalFindAtom("ShortCutHelper"));
            }
            Id = RegisterHotKeyMethod.GlobalAddAtom("ShortCutHelper");
        }
        public void RegisterGlobalHotKey(IntPtr hwnd)
        {
            // 'S' is 0x53, the virtual-key code for the S key.
            RegisterHotKeyMethod.RegisterHotKey(hwnd, Id, ModifierKeys.Alt, (int)'S');
        }

        public void UnregisterGlobalHotKey(IntPtr hwnd)
        {
            RegisterHotKeyMethod.UnregisterHotKey(hwnd, Id);
        }
    }
}
