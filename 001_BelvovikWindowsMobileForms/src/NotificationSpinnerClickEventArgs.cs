/*
 * Holds the spinner direction: Forward is true for the next control and false for the previous
 * one.
 */
using System;

namespace Belvovik.WindowsMobile.Forms {
    public class NotificationSpinnerClickEventArgs : EventArgs {
        private bool _forward;

        public bool Forward {
            get { return _forward; }
        }

        public NotificationSpinnerClickEventArgs(bool forward) {
            _forward = forward;
        }
    }
}
