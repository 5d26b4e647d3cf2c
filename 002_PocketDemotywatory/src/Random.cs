using System;
using System.Windows.Forms;
using PocketDemotywatory.Properties;

namespace PocketDemotywatory
{
    /// <summary>
    /// Przeglądarka losowego demotywatora, wybranego przez kanał serwisu.
    /// </summary>
    public class Random : View
    {
        private readonly Demotywator _demotywator;

        public Random()
            : this(Fetch())
        {
        }

        private Random(Demotywator demotywator)
            : base(demotywator)
        {
            _demotywator = demotywator;
        }

        private static Demotywator Fetch()
        {
            Cursor.Current = Cursors.WaitCursor;
            Demotywator demotywator = new DemotywatoryService().GetRandom();
            Cursor.Current = Cursors.Default;
            return demotywator;
        }

        /// <summary>
        /// Without a poster the view never loads: the user is warned and back at the list.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (_demotywator == null)
            {
                MessageBox.Show("Błąd pobierania.", Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                Close();
                return;
            }
            base.OnLoad(e);
        }
    }
}
