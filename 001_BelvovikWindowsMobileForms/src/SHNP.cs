namespace Belvovik.WindowsMobile.Forms {
    /// <summary>
    /// ICONIC is 0, so a zeroed SHNOTIFICATIONDATA gets iconic priority.
    /// </summary>
    internal enum SHNP {
        // 摘要:
        //     Informing priority.
        INFORM = 433,
        //
        // 摘要:
        //     Iconic notification priority.
        ICONIC = 0
    }

}
