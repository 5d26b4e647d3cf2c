using System.Linq;
using System.Runtime.InteropServices;

namespace Belvovik.WindowsMobile.Forms {
    /// <summary>
    /// Embedded by value in SHNOTIFICATIONDATA, so any change here shifts the offsets of the fields
    /// after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SOFTKEYNOTIFY {
        //
        // 摘要:
        //     Title of the soft key. If set to null, the title is cleared from the display.
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pszTitle;
        //
        // 摘要:
        //     SOFTKEYCMD structure that contains the command and flags for the soft key.
        public SOFTKEYCMD skc;
    }

}
