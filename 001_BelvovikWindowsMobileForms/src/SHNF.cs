/*
 * Alert flag bits, each a distinct power of two, so several combine by bitwise OR.
 */
namespace Belvovik.WindowsMobile.Forms {
    internal enum SHNF {
        STRAIGHTTOTRAY = 0x1,
        CRITICAL = 0x2,
        FORCEMESSAGE = 0x8,
        DISPLAYON = 0x10,
        SILENT = 0x20,
        TITLETIME = 0x80,
        SPINNERS = 0x100,
        SHNF_ALERTONUPDATE = 0x200
    }

}
