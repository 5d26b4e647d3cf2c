using System.Runtime.InteropServices;

namespace Belvovik.WindowsMobile.Forms {
    /// <summary>
    /// wpCmd is what NotificationMessageWindow decodes: the high byte is the notification id and
    /// the low byte is 0 for the left key. Example: id 5 with the left key is 0x0500.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SOFTKEYCMD {
        //
        // 摘要:
        //     Notification command sent as wParam for the WM_COMMAND message if the corresponding
        //     soft key is tapped.
        public uint wpCmd;
        //
        // 摘要:
        //     Soft key flags.
        public uint grfFlags;
    }

}
