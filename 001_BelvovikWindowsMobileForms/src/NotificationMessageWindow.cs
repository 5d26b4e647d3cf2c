/*
 * Routes native alert messages to managed Notification objects held in a dictionary shared with
 * the caller. WM_NOTIFY carries an NMSHN whose idFrom selects the notification and whose code
 * picks a balloon, link or spinner event. WM_COMMAND packs the notification id and the soft key
 * into its wParam. Every message, handled or not, is then passed on to the base window procedure.
 */
using System;
using System.Collections.Generic;
using Microsoft.WindowsCE.Forms;
using System.Runtime.InteropServices;

namespace Belvovik.WindowsMobile.Forms {
    internal class NotificationMessageWindow : MessageWindow {
        private Dictionary<int, Notification> _notifications;

        /// <summary>
        /// Keeps the caller's dictionary itself rather than a copy, so entries added or removed
        /// later are seen here.
        /// </summary>
        public NotificationMessageWindow(Dictionary<int, Notification> notifications) {
            _notifications = notifications;
        }

        protected override void WndProc(ref Message m) {
            switch (m.Msg) {
                case NativeMethods.WM_NOTIFY:
                    NMSHN nshn = (NMSHN)Marshal.PtrToStructure(m.LParam, typeof(NMSHN));
                    // The indexer throws KeyNotFoundException if no notification is registered
                    // under idFrom.
                    var notification = _notifications[nshn.idFrom];
                    
                    switch (nshn.code) {
                        case SHNN.DISMISS:
                            notification.OnBalloonChanged(new BalloonChangedEventArgs(false));
                            break;

                        case SHNN.SHOW:
                            notification.OnBalloonChanged(new BalloonChangedEventArgs(true));
                            break;

                        case SHNN.LINKSEL:
                            // For a link selection, union1 is read as the address of a
                            // null-terminated Unicode string.
                            string href = Marshal.PtrToStringUni((IntPtr)nshn.union1);
                            notification.OnResponseSubmitted(new ResponseSubmittedEventArgs(href));
                            break;

                        case SHNN.NAVNEXT:
                            notification.OnSpinnerClick(new NotificationSpinnerClickEventArgs(true));
                            break;

                        case SHNN.NAVPREV:
                            notification.OnSpinnerClick(new NotificationSpinnerClickEventArgs(false));
                            break;
                    }

                    break;

                case NativeMethods.WM_COMMAND:
                    // Only the low 16 bits count: the high byte is the notification id and the low
                    // byte is the soft key. For example, 0x0301 gives id 3 and key 1, the right
                    // soft key.
                    uint param = ((uint)m.WParam) & 0xffff;
                    int notificationId = (int)(param >> 8);
                    byte softButtonId = (byte)(param & 0xff);
                    var n = _notifications[notificationId];
                    // Zero means the left soft key, and any other value raises the right one.
                    if (softButtonId == 0)
                        n.OnLeftSoftKeyClick(EventArgs.Empty);
                    else
                        n.OnRightSoftKeyClick(EventArgs.Empty);
                    break;
            }

            base.WndProc(ref m);
        }
    }
}
