/*
 * Builds one demo form holding an image button that counts clicks, a bordered label, a red line
 * and a toolbar docked at the bottom with one toggling button. Two menu items open the file dialog
 * and show a notification. Every handler reports through Write, which prints to standard output
 * and overwrites the label, so the label always shows the latest event. The notification is made
 * on first use and kept, so its handlers are attached once. Plain draws every image the controls
 * use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Belvovik.WindowsMobile.Forms.Example
{
    /// <summary>
    /// One form with each control of the library; its menu opens the OpenFileDialog and shows a
    /// Notification, and every event it receives is written to the label and standard output.
    /// </summary>
    public class ExampleForm : Form
    {
        /// <summary>
        /// A field rather than a local, because Write changes its text from every handler.
        /// </summary>
        private readonly Label _label = new Label();
        private readonly ToolBar _toolBar = new ToolBar();
        private readonly ToolBarButton _toolBarButton = new ToolBarButton();
        /// <summary>
        /// Null until the first ShowNotification; the same instance is reused after that.
        /// </summary>
        private Notification _notification;
        private int _clicks;

        public ExampleForm()
        {
            Text = "Przykład";
            ClientSize = new Size(240, 268);

            ImageButton imageButton = new ImageButton();
            imageButton.Location = new Point(8, 8);
            imageButton.Size = new Size(96, 32);
            imageButton.ImageNormal = Plain(48, 16, Color.RoyalBlue, Color.Magenta);
            imageButton.ImagePressed = Plain(48, 16, Color.Orange, Color.Magenta);
            // Auto keys out the colour of the top-left pixel, here the magenta frame Plain draws,
            // so the 3-pixel border shows the white BackColor.
            imageButton.TransparencyMode = TransparencyMode.Auto;
            imageButton.BackColor = Color.White;
            // The pre-increment runs before the text is built, so the first click reports 1.
            imageButton.Click += delegate { Write("Kliknięto " + (++_clicks) + " raz(y)"); };

            _label.Location = new Point(8, 56);
            _label.BorderStyle = LabelBorderStyle.Single;
            _label.BackColor = Color.White;
            _label.Text = "Witaj";

            Line line = new Line();
            line.Location = new Point(0, 100);
            line.Size = new Size(240, 10);
            line.ForeColor = Color.Red;
            // Anchored left and right, the line keeps the form's width when the form is resized.
            line.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;

            // Key and fill are the same colour, so these images are solid, with no visible frame.
            _toolBarButton.ImageNormal = Plain(32, 32, Color.SeaGreen, Color.SeaGreen);
            _toolBarButton.ImagePressed = Plain(32, 32, Color.Gold, Color.Gold);
            _toolBarButton.CheckOnClick = true;
            _toolBar.ToolBarButtons.Add(_toolBarButton);
            _toolBar.ImageBackground = Plain(240, 32, Color.DimGray, Color.DimGray);
            _toolBar.Dock = DockStyle.Bottom;
            // Matches the 32-pixel height of the button and background images.
            _toolBar.Height = 32;
            _toolBar.ButtonClick += delegate(object sender, ToolBarButtonEventArgs e)
            {
                Write(e.Button.Checked ? "Przycisk włączony" : "Przycisk wyłączony");
            };

            MenuItem open = new MenuItem("Otwórz...", delegate { OpenFile(); });
            MenuItem notify = new MenuItem("Powiadomienie", delegate { ShowNotification(); });
            Menu = new MainMenu(new[] { open, notify });

            Controls.Add(imageButton);
            Controls.Add(_label);
            Controls.Add(line);
            Controls.Add(_toolBar);
        }

        private void OpenFile()
        {
            // The using block disposes the dialog only after FileName has been read inside it.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Obrazy|*.png;*.jpg;*.bmp|Wszystkie pliki|*.*";
                if (dialog.ShowDialog() == DialogResult.OK)
                    Write("Wybrano: " + System.IO.Path.GetFileName(dialog.FileName));
                else
                    Write("Anulowano");
            }
        }

        private void ShowNotification()
        {
            // Properties and handlers are set once, on the first call.
            if (_notification == null)
            {
                _notification = new Notification();
                _notification.Caption = "Przykład";
                _notification.Text = "<html><body>Nowa wiadomość. <a href=\"cmd:open\">Otwórz</a></body></html>";
                _notification.LeftSoftKey = new NotificationSoftKey(NotificationSoftKeyType.Dismiss, "Zamknij");
                _notification.RightSoftKey = new NotificationSoftKey(NotificationSoftKeyType.StayOpen, "Dalej");
                _notification.Spinners = true;
                // Passed to the shell as the number of seconds the bubble stays.
                _notification.InitialDuration = 10;
                _notification.BalloonChanged += (s, e) => Write("Dymek widoczny: " + e.Visible);
                _notification.ResponseSubmitted += (s, e) => Write("Link: " + e.Response);
                _notification.SpinnerClick += (s, e) => Write(e.Forward ? "Następny" : "Poprzedni");
                _notification.LeftSoftKeyClick += (s, e) => Write("Lewy klawisz");
                _notification.RightSoftKeyClick += (s, e) => Write("Prawy klawisz");
            }
            // Visible ignores a set to its current value, so hiding first forces a fresh add and
            // shows the bubble again on every menu click.
            _notification.Visible = false;
            _notification.Visible = true;
        }

        private void Write(string text)
        {
            Console.WriteLine(text);
            _label.Text = text;
        }

        /// <summary>
        /// A plain image of one colour inside a frame of the key colour.
        /// </summary>
        private static Bitmap Plain(int width, int height, Color color, Color key)
        {
            // The caller owns the returned bitmap. Clear paints the key colour everywhere, and the
            // fill is inset 3 pixels on each side: for 48 by 16 it is 42 by 10 at (3,3), which
            // leaves a 3-pixel frame.
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Brush brush = new SolidBrush(color))
            {
                g.Clear(key);
                g.FillRectangle(brush, 3, 3, width - 6, height - 6);
            }
            return bitmap;
        }

        /// <summary>
        /// Windows Forms expects its UI thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // Blocks in the message loop until the form is closed.
            Application.Run(new ExampleForm());
        }
    }
}
