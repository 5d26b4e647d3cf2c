/*
 * Tests each control by drawing it off screen into a bitmap and checking the colours of single
 * pixels. Mouse input reaches the controls through reflection, which calls their protected On
 * handlers directly. Plain, Draw, Raise and AssertColor are internal so the dialog tests can reuse
 * them. Parallel runs are turned off for the whole assembly.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belvovik.WindowsMobile.Forms.Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// A solid image of one colour, with no frame.
        /// </summary>
        internal static Bitmap Plain(int width, int height, Color color)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        /// <summary>
        /// DrawToBitmap renders the control without it ever being shown on screen.
        /// </summary>
        internal static Bitmap Draw(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        /// <summary>
        /// The binding flags include non-public members, so protected handlers such as OnMouseDown
        /// can be called; if there is no method of that name, GetMethod returns null and the Invoke
        /// call throws.
        /// </summary>
        internal static void Raise(object target, string method, EventArgs e)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target, new object[] { e });
        }

        /// <summary>
        /// Compares ARGB values, because Color equality also compares names, and a pixel read back
        /// never equals a named colour such as Color.Blue.
        /// </summary>
        internal static void AssertColor(Color expected, Color actual)
        {
            Assert.Equal(expected.ToArgb(), actual.ToArgb());
        }

        /// <summary>
        /// A single left click with a wheel delta of 0.
        /// </summary>
        static MouseEventArgs At(int x, int y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }

        [Fact]
        public void ImageButton_StretchesNormalImageAndShowsPressedImageWhileHeld()
        {
            // A 20 by 10 image on a 40 by 20 button, so the blue at (36,16) lies outside the
            // image's own size and shows it was stretched.
            ImageButton button = new ImageButton { Size = new Size(40, 20), ImageNormal = Plain(20, 10, Color.Blue), ImagePressed = Plain(20, 10, Color.Red) };
            AssertColor(Color.Blue, Draw(button).GetPixel(36, 16));
            Raise(button, "OnMouseDown", At(5, 5));
            AssertColor(Color.Red, Draw(button).GetPixel(36, 16));
            // Released at (50,50), outside the button, and the normal image still comes back.
            Raise(button, "OnMouseUp", At(50, 50));
            AssertColor(Color.Blue, Draw(button).GetPixel(1, 1));

            // An image shared with another button is still drawn after that button is disposed.
            new ImageButton { ImageNormal = button.ImageNormal }.Dispose();
            // Disposing a second button that shares the image must leave the image drawable here.
            AssertColor(Color.Blue, Draw(button).GetPixel(1, 1));
        }

        [Fact]
        public void ImageButton_TransparencyKeysOutTheTopLeftColourOrTheChosenColour()
        {
            // A magenta background with a blue square covering pixels 5 to 14 on both axes.
            Bitmap image = Plain(20, 20, Color.Magenta);
            using (Graphics g = Graphics.FromImage(image))
                g.FillRectangle(Brushes.Blue, 5, 5, 10, 10);
            ImageButton button = new ImageButton { Size = new Size(20, 20), BackColor = Color.White, ImageNormal = image };

            button.TransparencyMode = TransparencyMode.Auto;
            Bitmap drawn = Draw(button);
            // In Auto mode the top-left magenta is keyed out, so the white BackColor shows through
            // while the blue square stays.
            AssertColor(Color.White, drawn.GetPixel(1, 1));
            AssertColor(Color.Blue, drawn.GetPixel(10, 10));

            button.TransparencyMode = TransparencyMode.Color;
            // The property name is kept exactly as the control spells it.
            button.TransparencytColor = Color.Blue;
            drawn = Draw(button);
            // With blue chosen as the key, the blue square turns white and the magenta stays.
            AssertColor(Color.Magenta, drawn.GetPixel(1, 1));
            AssertColor(Color.White, drawn.GetPixel(10, 10));
        }

        [Fact]
        public void Label_ResizesToItsTextAndKeepsTheRightEdgeWhenAnchoredRight()
        {
            Label free = new Label { Location = new Point(100, 10) };
            Label anchored = new Label { Location = new Point(100, 10), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            free.Text = anchored.Text = "Dłuższy tekst etykiety";

            SizeF text;
            using (Graphics g = Graphics.FromImage(new Bitmap(1, 1)))
                text = g.MeasureString(free.Text, free.Font);
            // The expected size is the measured text plus 10 by 5, with the sum truncated to whole
            // pixels.
            Size expected = new Size((int)(text.Width + 10), (int)(text.Height + 5));
            Assert.Equal(expected, free.Size);
            Assert.Equal(new Point(100, 10), free.Location);
            Assert.Equal(expected, anchored.Size);
            // A right edge of 200 from Location 100 means the label was 100 wide before its text
            // was set, and growing kept that right edge in place.
            Assert.Equal(200, anchored.Right);

            anchored.Text = "";
            // Clearing the text does not shrink the label.
            Assert.Equal(expected, anchored.Size);
        }

        [Fact]
        public void Label_DrawsSingleBorderAndCentredText()
        {
            Label label = new Label { BackColor = Color.White, ForeColor = Color.Black, BorderColor = Color.Red, BorderStyle = LabelBorderStyle.Single };
            label.Text = "Tekst";
            Bitmap drawn = Draw(label);
            AssertColor(Color.Red, drawn.GetPixel(0, 0));
            AssertColor(Color.Red, drawn.GetPixel(label.Width - 1, label.Height - 1));
            AssertColor(Color.White, drawn.GetPixel(2, label.Height / 2));

            // Scans only the inside of the border and records the leftmost and rightmost column
            // that is not white.
            int left = label.Width, right = 0;
            for (int x = 1; x < label.Width - 1; x++)
                for (int y = 1; y < label.Height - 1; y++)
                    if (drawn.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                    {
                        left = Math.Min(left, x);
                        right = Math.Max(right, x);
                    }
            Assert.True(left < right);
            // Compares the left margin with the right margin; for a width of 60 and text spanning
            // columns 20 to 39, both margins are 19 and the difference is 0.
            Assert.InRange(left - 1 - (label.Width - 2 - right), -3, 3);
        }

        [Fact]
        public void Line_DrawsOneLineAcrossAtMidHeightInForeColor()
        {
            // With a height of 11 the middle row is 5; white rows 4 and 6 show the line is one
            // pixel thick.
            Line line = new Line { Size = new Size(50, 11), BackColor = Color.White, ForeColor = Color.Green };
            Bitmap drawn = Draw(line);
            for (int x = 0; x < 50; x++)
            {
                AssertColor(Color.Green, drawn.GetPixel(x, 5));
                AssertColor(Color.White, drawn.GetPixel(x, 4));
                AssertColor(Color.White, drawn.GetPixel(x, 6));
            }
        }

        [Fact]
        public void ToolBar_DrawsButtonsLeftToRightAndRaisesButtonClickForTheButtonHit()
        {
            ToolBar toolBar = new ToolBar { Size = new Size(200, 32), ImageBackground = Plain(200, 32, Color.Gray) };
            ToolBarButton first = new ToolBarButton { ImageNormal = Plain(32, 32, Color.Red) };
            ToolBarButton second = new ToolBarButton { ImageNormal = Plain(48, 24, Color.Blue) };
            toolBar.ToolBarButtons.Add(first);
            toolBar.ToolBarButtons.Add(second);

            Bitmap drawn = Draw(toolBar);
            // The first button's 32 by 32 image covers columns 0 to 31.
            AssertColor(Color.Red, drawn.GetPixel(31, 31));
            AssertColor(Color.Blue, drawn.GetPixel(32, 23));
            // The second button starts at x 32, keeps its 24-pixel height and is not stretched to
            // the bar's 32.
            AssertColor(Color.Gray, drawn.GetPixel(32, 24));
            // Column 80 lies just past the second button (32 + 48), so the background shows there.
            AssertColor(Color.Gray, drawn.GetPixel(80, 0));

            ToolBarButton clicked = null;
            toolBar.ButtonClick += (sender, e) => clicked = e.Button;
            // x 40 falls inside the second button.
            Raise(toolBar, "OnMouseDown", At(40, 10));
            Raise(toolBar, "OnMouseUp", At(40, 10));
            Assert.Same(second, clicked);

            clicked = null;
            // x 120 lies past every button, so no ButtonClick is raised.
            Raise(toolBar, "OnMouseDown", At(120, 10));
            Raise(toolBar, "OnMouseUp", At(120, 10));
            Assert.Null(clicked);
        }

        [Fact]
        public void ToolBar_CheckOnClickTogglesCheckedAndACheckedButtonShowsItsPressedImage()
        {
            ToolBar toolBar = new ToolBar { Size = new Size(100, 32) };
            ToolBarButton button = new ToolBarButton { ImageNormal = Plain(32, 32, Color.Red), ImagePressed = Plain(32, 32, Color.Yellow), CheckOnClick = true };
            toolBar.ToolBarButtons.Add(button);

            Raise(toolBar, "OnMouseDown", At(5, 5));
            // The pressed image shows while the mouse is down.
            AssertColor(Color.Yellow, Draw(toolBar).GetPixel(5, 5));
            Raise(toolBar, "OnMouseUp", At(5, 5));
            Assert.True(button.Checked);
            // Once Checked is set, the pressed image stays after the mouse is released.
            AssertColor(Color.Yellow, Draw(toolBar).GetPixel(5, 5));

            Raise(toolBar, "OnMouseDown", At(5, 5));
            Raise(toolBar, "OnMouseUp", At(5, 5));
            Assert.False(button.Checked);
            AssertColor(Color.Red, Draw(toolBar).GetPixel(5, 5));
        }
    }
}
