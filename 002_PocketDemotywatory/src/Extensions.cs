#region

using System.Drawing;
using System.Windows.Forms;
using PocketDemotywatory.Properties;

#endregion

namespace PocketDemotywatory{
  internal static class Extensions{
    /// <summary>
    /// The parent title stays empty while the dialog is open, then is set to the application name
    /// rather than its earlier text.
    /// </summary>
    internal static DialogResult ShowDialog(this Form dialog, Form parent){
      // We nie możemy zachować małego paska u góry, gdy program zostanie zmaksymalizowany, przez co ta sprytna sztuczka jest nieskuteczna
      // Dlatego usuwamy tytuł, aby pasek był jednakowy w każdym oknie
      parent.Text = string.Empty;

      DialogResult dr = dialog.ShowDialog();

      // Aby to działało, nie możemy też rozciągnąć okienka na cały ekran, to juz nie gitara!
      // Przywracamy tytuł, bo jesteśmy dobrzy
      parent.Text = Resources.ApplicationName;
      return dr;
    }

    /// <summary>
    /// Covers the whole image from its top-left corner.
    /// </summary>
    internal static Rectangle Rectangle(this Image image){
      return new Rectangle(0, 0, image.Width, image.Height);
    }
  }
}
