namespace Belvovik.WindowsMobile.Forms {
    /// <summary>
    /// Values arrive in NMSHN.code. They are negative, so the underlying type must stay signed.
    /// </summary>
    internal enum SHNN {
        // 摘要:
        //     The user clicked an HREF or other clickable content.
        LINKSEL = -1000,
        //
        // 摘要:
        //     The user dismissed the alert.
        DISMISS = -1001,
        //
        // 摘要:
        //     The alert has been displayed.
        SHOW = -1002,
        //
        // 摘要:
        //     The user clicked the previous spinner control.
        NAVPREV = -1003,
        //
        // 摘要:
        //     The user clicked the next spinner control.
        NAVNEXT = -1004
    }

}
