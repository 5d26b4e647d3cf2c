/*
 * Runs the library's OpenFileDialog and Notification end to end. The dialog is driven from its own
 * Shown handler, which walks folders, switches the file type and finally activates a file, which
 * ends ShowDialog. The notification test expects the loaded aygshell.dll to write its calls to the
 * file named by AYGSHELL_LOG and to replay the taps listed in AYGSHELL_TAPS, raising events while
 * Visible is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Xunit;

namespace Belvovik.WindowsMobile.Forms.Tests
{
    public class DialogsTests
    {
        /// <summary>
        /// Each row is its subitem texts joined by "|", such as "a.jpg|date|0 kB" or "a||" for a
        /// folder.
        /// </summary>
        static string[] Rows(ListView list)
        {
            return list.Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        /// <summary>
        /// Clears the selection first, so only the named item is selected when OnItemActivate runs;
        /// First throws if no item has that name.
        /// </summary>
        static void Activate(ListView list, string name)
        {
            ListViewItem item = list.Items.Cast<ListViewItem>().First(i => i.Text == name);
            list.SelectedIndices.Clear();
            item.Selected = true;
            ControlsTests.Raise(list, "OnItemActivate", EventArgs.Empty);
        }

        [Fact]
        public void OpenFileDialog_BrowsesFoldersFilesOfTheTypeAndReturnsTheChosenFile()
        {
            // A unique folder name, so leftovers from other runs cannot change the listing.
            string folder = Path.Combine(Path.GetTempPath(), "ofd" + Guid.NewGuid().ToString("N"));
            // b is created before a, so the expected order shows that the dialog sorts the names
            // itself.
            Directory.CreateDirectory(Path.Combine(folder, "b"));
            Directory.CreateDirectory(Path.Combine(folder, "a"));
            // Expected as "1 kB" for 1500 bytes and "0 kB" for 100, so these sizes show as whole
            // kilobytes rounded down.
            File.WriteAllBytes(Path.Combine(folder, "z.png"), new byte[1500]);
            File.WriteAllBytes(Path.Combine(folder, "a.jpg"), new byte[100]);
            // Excluded by the first filter and listed only under "*.*".
            File.WriteAllBytes(Path.Combine(folder, "x.txt"), new byte[10]);
            string date = File.GetCreationTime(Path.Combine(folder, "z.png")).ToString();

            List<string> types = null, atRoot = null, inFolder = null, inA = null, afterUp = null, allFiles = null;
            OpenFileDialog dialog = new OpenFileDialog { Filter = "Obrazy|*.png;*.jpg|Wszystkie|*.*" };
            // Runs while the modal dialog is open; activating z.png at the end closes it with OK.
            dialog.Shown += delegate
            {
                ListView list = dialog.Controls.OfType<ListView>().Single();
                ComboBox type = dialog.Controls.OfType<Panel>().Single().Controls.OfType<ComboBox>().Single();
                types = type.Items.Cast<object>().Select(type.GetItemText).ToList();
                atRoot = Rows(list).ToList();
                // Starting at the root, activating each part of the path in turn walks down to the
                // test folder.
                foreach (string part in folder.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries))
                    Activate(list, part);
                inFolder = Rows(list).ToList();
                Activate(list, "a");
                inA = Rows(list).ToList();
                // ".." goes from a back to the test folder, and the up menu item then goes one
                // level higher, so the test folder appears as an entry.
                Activate(list, "..");
                dialog.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "W górę").PerformClick();
                afterUp = Rows(list).ToList();
                Activate(list, Path.GetFileName(folder));
                // Index 1 is "*.*", which adds x.txt; index 0 is restored before z.png is chosen.
                type.SelectedIndex = 1;
                allFiles = Rows(list).ToList();
                type.SelectedIndex = 0;
                Activate(list, "z.png");
            };

            Assert.Equal(DialogResult.OK, dialog.ShowDialog());
            Assert.Equal(Path.Combine(folder, "z.png"), dialog.FileName);
            Assert.Equal(new[] { "Obrazy", "Wszystkie" }, types);
            Assert.DoesNotContain(atRoot, r => r.StartsWith("..|"));
            // Folders come first with empty date and size, then files, and x.txt is left out by
            // the image filter.
            Assert.Equal(new[] { "..||", "a||", "b||", "a.jpg|" + File.GetCreationTime(Path.Combine(folder, "a.jpg")) + "|0 kB", "z.png|" + date + "|1 kB" }, inFolder);
            Assert.Equal(new[] { "..||" }, inA);
            Assert.Contains(Path.GetFileName(folder) + "||", afterUp);
            Assert.Contains(allFiles, r => r.StartsWith("x.txt|"));

            OpenFileDialog cancelled = new OpenFileDialog { Filter = "Wszystkie|*.*" };
            // Pressing the cancel menu item from Shown makes ShowDialog return Cancel.
            cancelled.Shown += delegate { cancelled.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Anuluj").PerformClick(); };
            Assert.Equal(DialogResult.Cancel, cancelled.ShowDialog());
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Notification_ReachesTheShellAndRaisesEachEventOnTheRightNotification()
        {
            string log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("AYGSHELL_LOG", log);
            List<string> events = new List<string>();
            // While it is not visible, no property set reaches the shell, since Update returns
            // early.
            Notification first = new Notification
            {
                Caption = "Pierwsze",
                Text = "<html><body><a href=\"cmd:1\">Link</a></body></html>",
                LeftSoftKey = new NotificationSoftKey(NotificationSoftKeyType.Dismiss, "Ok"),
                RightSoftKey = new NotificationSoftKey(NotificationSoftKeyType.Submit, "Dalej"),
                Spinners = true,
                Critical = true,
                InitialDuration = 5
            };
            Notification second = new Notification { Caption = "Drugie", RightSoftKey = new NotificationSoftKey(NotificationSoftKeyType.Hide) };
            foreach (Notification n in new[] { first, second })
            {
                // Captured once per notification, so every event is labelled with the caption it
                // had when subscribed.
                string name = n.Caption;
                n.BalloonChanged += (s, e) => events.Add(name + " visible " + e.Visible);
                n.ResponseSubmitted += (s, e) => events.Add(name + " link " + e.Response);
                n.SpinnerClick += (s, e) => events.Add(name + " forward " + e.Forward);
                n.LeftSoftKeyClick += (s, e) => events.Add(name + " left");
                n.RightSoftKeyClick += (s, e) => events.Add(name + " right");
            }

            // Set before each Visible = true, because the taps are replayed while the bubble is
            // being added.
            Environment.SetEnvironmentVariable("AYGSHELL_TAPS", "next prev link=cmd:1 link=cmd:2 left dismiss");
            first.Visible = true;
            Environment.SetEnvironmentVariable("AYGSHELL_TAPS", "left right");
            second.Visible = true;
            Environment.SetEnvironmentVariable("AYGSHELL_TAPS", null);
            // first is still visible, so this goes through SHNotificationUpdate, which the log
            // records with mask 0x10.
            first.Caption = "Zmienione";
            // Only second is removed; first is never removed.
            second.Visible = false;
            Environment.SetEnvironmentVariable("AYGSHELL_LOG", null);

            Assert.Equal(new[] {
                "Pierwsze visible True", "Pierwsze forward True", "Pierwsze forward False", "Pierwsze link cmd:1", "Pierwsze link cmd:2",
                "Pierwsze left", "Pierwsze visible False", "Drugie visible True", "Drugie right" }, events);
            // Dismissing raised "visible False" above, yet Visible stays true.
            Assert.True(first.Visible);
            string shell = File.ReadAllText(log);
            Assert.DoesNotContain("cbStruct", shell);
            // The notification ids, taken from the log in the order they were shown.
            string[] shown = Regex.Matches(shell, @"show #(\d+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(2, shown.Length);
            // Each soft key command is the id as two hex digits followed by 00 for the left key or
            // 01 for the right, so id 3 gives 0x0300 and 0x0301.
            Assert.Contains("title: Pierwsze\naygshell:   html: <html><body><a href=\"cmd:1\">Link</a></body></html>\n" +
                "aygshell:   left key: Ok (type 0, cmd 0x" + int.Parse(shown[0]).ToString("x2") + "00)\n" +
                "aygshell:   right key: Dalej (type 4, cmd 0x" + int.Parse(shown[0]).ToString("x2") + "01)\n" +
                "aygshell:   flags: 0x102, priority 433, duration 5 s", shell);
            Assert.Contains("update #" + shown[0] + " mask 0x10\naygshell:   title: Zmienione", shell);
            Assert.Contains("remove #" + shown[1], shell);
            Assert.DoesNotContain("remove #" + shown[0], shell);
        }
    }
}
