/*
 * Win32 interop that posts a registered window message to all top-level windows so a running
 * instance can be signalled.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace MyRouter
{
    class NativeMethods
    {
        public const int HWND_BROADCAST = 0xffff;

        [DllImport("user32")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32")]
        public static extern int RegisterWindowMessage(string message);
        /// <summary>
        /// Registering the same string returns the same id in every process, so sender and receiver
        /// agree on it.
        /// </summary>
        public static readonly int WM_SHOWME = RegisterWindowMessage("WM_SHOWME");
    }
}
