using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;

namespace Belvovik.WindowsMobile.Forms {
    /// <summary>
    /// A bubble of the shell's notification area with a caption, HTML text, two soft keys and
    /// optional spinners. Visible shows and hides it; a property changed while it is shown updates
    /// the bubble. All notifications share one NotificationMessageWindow, which raises the events
    /// of the notification whose id the shell's message names.
    /// </summary>
    public class Notification {
        private static readonly Dictionary<int, Notification> _notifications = new Dictionary<int, Notification>();
        private static NotificationMessageWindow _messageWindow;
        private static Guid _clsid = new Guid("7c3b1e52-5f0a-4c1d-9a43-2f6e8d0b4a71");

        private readonly int _id;
        private string _caption = string.Empty;
        private string _text = string.Empty;
        private NotificationSoftKey _leftSoftKey;
        private NotificationSoftKey _rightSoftKey;
        private bool _spinners;
        private bool _critical;
        private int _initialDuration;
        private bool _visible;

        public event EventHandler<BalloonChangedEventArgs> BalloonChanged;
        public event EventHandler<ResponseSubmittedEventArgs> ResponseSubmitted;
        public event NotificationSpinnerClickEventHandler SpinnerClick;
        public event EventHandler LeftSoftKeyClick;
        public event EventHandler RightSoftKeyClick;

        /// <summary>
        /// Ids count up from 0 in the order the notifications are made; the soft key commands
        /// carry the id in one byte.
        /// </summary>
        public Notification() {
            if (_messageWindow == null)
                _messageWindow = new NotificationMessageWindow(_notifications);
            _id = _notifications.Count;
            _notifications.Add(_id, this);
        }

        public string Caption {
            get { return _caption; }
            set { _caption = value; Update(SHNUM.TITLE); }
        }

        /// <summary>
        /// The bubble's content, a fully qualified HTML string.
        /// </summary>
        public string Text {
            get { return _text; }
            set { _text = value; Update(SHNUM.HTML); }
        }

        public NotificationSoftKey LeftSoftKey {
            get { return _leftSoftKey; }
            set { _leftSoftKey = value; Update(SHNUM.SOFTKEYS | SHNUM.SOFTKEYCMDS); }
        }

        public NotificationSoftKey RightSoftKey {
            get { return _rightSoftKey; }
            set { _rightSoftKey = value; Update(SHNUM.SOFTKEYS | SHNUM.SOFTKEYCMDS); }
        }

        public bool Spinners {
            get { return _spinners; }
            set { _spinners = value; Update(SHNUM.FLAGS); }
        }

        public bool Critical {
            get { return _critical; }
            set { _critical = value; Update(SHNUM.FLAGS); }
        }

        /// <summary>
        /// Seconds the bubble stays; 0 takes the user's default.
        /// </summary>
        public int InitialDuration {
            get { return _initialDuration; }
            set { _initialDuration = value; Update(SHNUM.DURATION); }
        }

        /// <summary>
        /// Whether the program shows the notification; dismissing the bubble only raises
        /// BalloonChanged and leaves this as it is.
        /// </summary>
        public bool Visible {
            get { return _visible; }
            set {
                if (_visible == value)
                    return;
                // Set first: the shell answers SHNN_SHOW while SHNotificationAdd runs.
                _visible = value;
                if (value) {
                    SHNOTIFICATIONDATA data = CreateData();
                    NativeMethods.SHNotificationAdd(ref data);
                } else {
                    NativeMethods.SHNotificationRemove(ref _clsid, _id);
                }
            }
        }

        private void Update(SHNUM mask) {
            if (!_visible)
                return;
            SHNOTIFICATIONDATA data = CreateData();
            NativeMethods.SHNotificationUpdate(mask, ref data);
        }

        private SHNOTIFICATIONDATA CreateData() {
            SHNOTIFICATIONDATA data = new SHNOTIFICATIONDATA();
            data.cbStruct = Marshal.SizeOf(typeof(SHNOTIFICATIONDATA));
            data.dwID = _id;
            data.npPriority = SHNP.INFORM;
            data.csDuration = _initialDuration;
            data.grfFlags = (_critical ? SHNF.CRITICAL : 0) | (_spinners ? SHNF.SPINNERS : 0);
            data.clsid = _clsid;
            data.hwndSink = _messageWindow.Hwnd;
            data.pszHTML = _text;
            data.pszTitle = _caption;
            data.leftSoftKey = CreateSoftKey(_leftSoftKey, 0);
            data.rightSoftKey = CreateSoftKey(_rightSoftKey, 1);
            return data;
        }

        /// <summary>
        /// wpCmd is the id in the high byte and the key, 0 left or 1 right, in the low byte. A
        /// missing key has no title, which clears it from the display.
        /// </summary>
        private SOFTKEYNOTIFY CreateSoftKey(NotificationSoftKey softKey, uint key) {
            SOFTKEYNOTIFY notify = new SOFTKEYNOTIFY();
            if (softKey != null) {
                notify.pszTitle = softKey.Title;
                notify.skc.wpCmd = ((uint)_id << 8) | key;
                notify.skc.grfFlags = (uint)softKey.Type;
            }
            return notify;
        }

        internal void OnBalloonChanged(BalloonChangedEventArgs e) {
            if (BalloonChanged != null)
                BalloonChanged(this, e);
        }

        internal void OnResponseSubmitted(ResponseSubmittedEventArgs e) {
            if (ResponseSubmitted != null)
                ResponseSubmitted(this, e);
        }

        internal void OnSpinnerClick(NotificationSpinnerClickEventArgs e) {
            if (SpinnerClick != null)
                SpinnerClick(this, e);
        }

        internal void OnLeftSoftKeyClick(EventArgs e) {
            if (LeftSoftKeyClick != null)
                LeftSoftKeyClick(this, e);
        }

        internal void OnRightSoftKeyClick(EventArgs e) {
            if (RightSoftKeyClick != null)
                RightSoftKeyClick(this, e);
        }
    }
}
