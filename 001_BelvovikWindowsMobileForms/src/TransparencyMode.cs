/*
 * Three transparency choices: None, Auto, or a given Color.
 */
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using System.Windows.Forms;

namespace Belvovik.WindowsMobile.Forms {
    public enum TransparencyMode {
        None,
        Auto,
        Color
    }
}
