using System.Runtime.InteropServices;
using System;

namespace Belvovik.WindowsMobile.Forms {
    /// <summary>
    /// Passed to native code by position. Field order, field types and the embedded soft key
    /// structs must match the native layout, and cbStruct must equal the marshalled size. Strings
    /// marshal as LPTStr, which is Unicode on Windows CE. Left zeroed, npPriority is ICONIC (0).
    /// For soft key commands, NotificationMessageWindow can only look up ids 0 to 255, because it
    /// takes the id from one byte of wParam.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SHNOTIFICATIONDATA {
        //
        // 摘要:
        //     Size in bytes of the structure.
        public int cbStruct;
        //
        // 摘要:
        //     Value defined by the caller that differentiates multiple active alerts from the
        //     same source.
        public int dwID;
        //
        // 摘要:
        //     A valid SHNP value that specifies the notification priority. SHNP_ICONIC (0) removes
        //     the ability to specify a full-screen window.
        public SHNP npPriority;
        //
        // 摘要:
        //     Period of time in seconds for the notification. If set to zero, the system uses
        //     the default value for the user preferences.
        public int csDuration;
        //
        // 摘要:
        //     IntPtr of an icon to display within the alert window. Can be IntPtr.Zero.
        public IntPtr hicon;
        //
        // 摘要:
        //     Various alert flags.
        public SHNF grfFlags;
        //
        // 摘要:
        //     GUID class whose server window displays the alert.
        public Guid clsid;
        //
        // 摘要:
        //     Handle of the window that receives the response. Can be set to zero.
        public IntPtr hwndSink;
        //
        // 摘要:
        //     HTML for the alert. Must be a fully qualified HTML string.
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pszHTML;
        //
        // 摘要:
        //     Title for the alert. If set to null, the alert has no title bar.
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pszTitle;
        //
        // 摘要:
        //     User-defined LPARAM value included in any callback messages for this notification.
        public int lParam;
        //
        // 摘要:
        //     SOFTKEYNOTIFY structure that provides information about the left soft key. This
        //     member is ignored if the SHNF_SOFTKEYS flag is not set.
        public SOFTKEYNOTIFY leftSoftKey;
        //
        // 摘要:
        //     SOFTKEYNOTIFY structure that provides information about the right soft key. This
        //     member is ignored if the SHNF_SOFTKEYS flag is not set.
        public SOFTKEYNOTIFY rightSoftKey;
        //
        // 摘要:
        //     Title of Today screen notification. If set to null, a default Today screen title
        //     is used.
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pszTodaySK;
        //
        // 摘要:
        //     Application that is run when a user taps the left soft key or Dismiss soft key
        //     on the Today screen.
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pszTodayExec;
    }

}
