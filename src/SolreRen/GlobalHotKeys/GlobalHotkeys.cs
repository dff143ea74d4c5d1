using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SolreRen.GlobalHotKeys
{
    /// <summary>
    /// Registers system wide hot keys on a hidden window of its own and calls the matching callback when one is pressed
    /// </summary>
    public class GlobalHotkeys : Control
    {
        public delegate void NoParms();

        private const int WM_HOTKEY = 0x0312;

        [DllImport("user32", SetLastError = true)]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("user32", SetLastError = true)]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        private readonly Dictionary<int, NoParms> gCallbacks = new Dictionary<int, NoParms>();
        private int gLastID;

        public GlobalHotkeys()
        {
            CreateHandle();
        }

        /// <summary>
        /// Registers a hot key, false if the system refused it (another program may have it)
        /// </summary>
        public bool RegisterHotKey(Constants.stHotKey HotKey, NoParms Callback)
        {
            int ID = ++gLastID;
            if (!RegisterHotKey(Handle, ID, (uint)HotKey.Modifier, (uint)HotKey.Key))
            {
                return false;
            }
            gCallbacks[ID] = Callback;
            return true;
        }

        protected override void WndProc(ref Message m)
        {
            NoParms Callback;
            if (m.Msg == WM_HOTKEY && gCallbacks.TryGetValue(m.WParam.ToInt32(), out Callback))
            {
                Callback();
                return;
            }
            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            foreach (int ID in gCallbacks.Keys)
            {
                UnregisterHotKey(Handle, ID);
            }
            gCallbacks.Clear();
            base.Dispose(disposing);
        }
    }
}
