namespace Belvovik.WindowsMobile.Forms {
    //
    // 摘要:
    //     Specifies the type of the notification soft keys.
    public enum NotificationSoftKeyType {
        //
        // 摘要:
        //     The notification dismisses when the soft key is clicked.
        Dismiss = 0,
        //
        // 摘要:
        //     The notification remains open when the soft key is clicked.
        Hide = 1,
        //
        // 摘要:
        //     The notification remains open when the soft key is clicked. Subsequent alerts
        //     stay on the notification rather than being sent to the tray.
        StayOpen = 2,
        //
        // 摘要:
        //     The SHNN_LINKSEL notification should be sent when the soft key is pressed.
        Submit = 4,
        //
        // 摘要:
        //     The soft key is not clickable.
        Disabled = 8
    }

}
