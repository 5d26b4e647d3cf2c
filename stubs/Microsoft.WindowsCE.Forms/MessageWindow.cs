// Stand-in for Microsoft.WindowsCE.Forms of the .NET Compact Framework (a device assembly): only the
// members that the library calls. There are no window handles here: Hwnd is a native callback into
// WndProc, which the shell's stand-in (stubs/aygshell) calls to "send" a message.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        public IntPtr HWnd { get; set; }
        public int Msg { get; set; }
        public IntPtr WParam { get; set; }
        public IntPtr LParam { get; set; }
        public IntPtr Result { get; set; }
    }

    public class MessageWindow
    {
        private delegate IntPtr WndProcCallback(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

        // Kept in a field so that the collector does not take the delegate behind Hwnd.
        private readonly WndProcCallback _callback;
        private readonly IntPtr _hwnd;

        public MessageWindow()
        {
            _callback = Dispatch;
            _hwnd = Marshal.GetFunctionPointerForDelegate(_callback);
        }

        public IntPtr Hwnd
        {
            get { return _hwnd; }
        }

        protected virtual void WndProc(ref Message m)
        {
        }

        private IntPtr Dispatch(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            Message m = new Message { HWnd = hwnd, Msg = msg, WParam = wParam, LParam = lParam };
            WndProc(ref m);
            return m.Result;
        }
    }

    public class BalloonChangedEventArgs : EventArgs
    {
        private readonly bool _visible;

        public BalloonChangedEventArgs(bool visible)
        {
            _visible = visible;
        }

        public bool Visible
        {
            get { return _visible; }
        }
    }

    public class ResponseSubmittedEventArgs : EventArgs
    {
        private readonly string _response;

        public ResponseSubmittedEventArgs(string response)
        {
            _response = response;
        }

        public string Response
        {
            get { return _response; }
        }
    }
}
