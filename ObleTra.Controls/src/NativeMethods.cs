using System;
using System.Runtime.InteropServices;

namespace ObleTra.Controls
{
    /// <summary>
    /// Windows API calls used when a control handles window messages itself.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// High-order word of a message parameter; for WM_COMMAND it is the notification code.
        /// </summary>
        public static int HIWORD(int n)
        {
            return (n >> 16) & 0xffff;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
    }
}
