/*
 * Three alignment values for toolbar buttons: Left, Center and Right.
 */
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;

namespace Belvovik.WindowsMobile.Forms {
    public enum ToolBarButtonAlign {
        Left,
        Center,
        Right
    }
}
