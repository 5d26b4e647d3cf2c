/*
 * Holds the two Win32 message numbers and the P/Invoke entry points into aygshell.dll that
 * Notification uses to add, update and remove its bubble, each passing the SHNOTIFICATIONDATA it
 * builds by reference.
 */
using System;
using System.Runtime.InteropServices;

namespace Belvovik.WindowsMobile.Forms {
    /// <summary>
    /// Window messages and the shell's notification calls of aygshell.
    /// </summary>
    internal static class NativeMethods {
        internal const int WM_NOTIFY = 0x004E;
        internal const int WM_COMMAND = 0x0111;

        [DllImport("aygshell.dll")]
        internal static extern int SHNotificationAdd(ref SHNOTIFICATIONDATA shinfo);

        [DllImport("aygshell.dll")]
        internal static extern int SHNotificationUpdate(SHNUM grnumUpdateMask, ref SHNOTIFICATIONDATA shinfo);

        [DllImport("aygshell.dll")]
        internal static extern int SHNotificationRemove(ref Guid clsid, int dwID);
    }
}
