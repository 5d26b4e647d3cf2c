/*
 * Two label border styles, None or Single.
 */
using Microsoft.WindowsCE.Forms;
using System;
using System.Windows.Forms;

namespace Belvovik.WindowsMobile.Forms {
    public enum LabelBorderStyle {
        None,
        Single
    }
}
