using System;
using System.Runtime.InteropServices;


namespace Belvovik.WindowsMobile.Forms {
    /// <summary>
    /// Read with PtrToStructure by position, so field order and sizes must match the native layout.
    /// The first three fields form the standard notify header.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NMSHN {
        public IntPtr hwndFrom;
        //
        // 摘要:
        //     The identifier of the control sending the message.
        public int idFrom;
        //
        // 摘要:
        //     The alert notification code (SHNN_*).
        public SHNN code;
        //
        // 摘要:
        //     The 32-bit value passed when the alert was created.
        public int lParam;
        //
        // 摘要:
        //     Return value. An HREF or other clickable content returns S_FALSE.
        public int dwReturn;
        //
        // 摘要:
        //     Address of a buffer that contains data to complete a response or SHN_DISMISS.
        public int union1;
        //
        // 摘要:
        //     Size in bytes of the pszRespBuffer buffer.
        public int union2;
    }

}
