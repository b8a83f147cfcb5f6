using System;
using System.Runtime.InteropServices;

namespace ObdaNor
{
    /// <summary>
    /// System-wide hot keys; the window receives WM_HOTKEY with the id it registered.
    /// </summary>
    public static class HotKey
    {
        [Flags]
        public enum HotkeyModifiers
        {
            MOD_ALT = 0x1,
            MOD_CONTROL = 0x2,
            MOD_SHIFT = 0x4,
            MOD_WIN = 0x8
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, HotkeyModifiers fsModifiers, int vk);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        public static bool RegKey(IntPtr hwnd, int hotKey_id, HotkeyModifiers keyModifiers, int key)
        {
            return RegisterHotKey(hwnd, hotKey_id, keyModifiers, key);
        }

        public static bool UnRegKey(IntPtr hwnd, int hotKey_id)
        {
            return UnregisterHotKey(hwnd, hotKey_id);
        }
    }
}
