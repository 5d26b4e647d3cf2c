/*
 * Runs the Main form in the message loop until that form is closed.
 */
using System.Windows.Forms;

namespace PocketDemotywatory
{
    internal static class Program
    {
        private static void Main()
        {
            Application.Run(new Main());
        }
    }
}
