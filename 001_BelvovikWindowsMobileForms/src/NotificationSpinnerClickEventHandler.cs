/*
 * Delegate for handlers that receive a notification spinner click and its direction.
 */
namespace Belvovik.WindowsMobile.Forms {
    public delegate void NotificationSpinnerClickEventHandler(object sender, NotificationSpinnerClickEventArgs e);
}
