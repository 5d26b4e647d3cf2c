/*
 * Mask bits, each a distinct power of two, so any set of them combines with bitwise OR.
 */
namespace Belvovik.WindowsMobile.Forms {
    internal enum SHNUM {
        PRIORITY = 0x1,
        DURATION = 0x2,
        ICON = 0x4,
        HTML = 0x8,
        TITLE = 0x10,
        SOFTKEYS = 0x20,
        TODAYKEY = 0x40,
        TODAYEXEC = 0x80,
        SOFTKEYCMDS = 0x100,
        FLAGS = 0x200
    }
}
