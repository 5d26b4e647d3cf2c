/*
 * Exercises the picture viewer on the feed's first poster. The constructor deletes that poster's
 * cached big picture so the viewer must download it, shows the viewer, waits for Ready and keeps
 * the loaded image for comparisons. Tests then drive the viewer's protected handlers through
 * Feed.Call with keys, mouse events and dialog keys, and compare the _destRect field with
 * _drawableSize and the picture's size.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Xunit;

namespace PocketDemotywatory.Tests
{
    public class ViewTests : IClassFixture<Feed>, IDisposable
    {
        private readonly View _view;
        private readonly Image _picture;
        private readonly Demotywator _demotywator;

        public ViewTests(Feed feed)
        {
            feed.Reset();
            WebRequest.DefaultWebProxy = feed.Proxy;
            _demotywator = new DemotywatoryService().GetMain(1)[0];
            // Without the cached file, the viewer has to fetch the picture rather than read it
            // from the cache.
            File.Delete(CacheManager.Common.GetPath(Path.GetFileName(_demotywator.PictureBig.AbsoluteUri)));
            _view = new View(_demotywator);
            _view.Show();
            Feed.Pump(() => State == "Ready");
            _picture = Feed.Field<Image>(_view, "_imgBig");
        }

        public void Dispose()
        {
            _view.Dispose();
        }

        string State
        {
            get { return Feed.Field<object>(_view, "_state").ToString(); }
        }

        Rectangle Shown
        {
            get { return Feed.Field<Rectangle>(_view, "_destRect"); }
        }

        Size Area
        {
            get { return Feed.Field<Size>(_view, "_drawableSize"); }
        }

        /// <summary>
        /// Calls the protected handler directly, bypassing focus and real input.
        /// </summary>
        void Press(char key)
        {
            Feed.Call(_view, "OnKeyPress", new KeyPressEventArgs(key));
        }

        void Mouse(object target, string method, int x, int y)
        {
            Feed.Call(target, method, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        [Fact]
        public void ToolbarAndKeys_ZoomFitTheScreenShowTheRealSizeAndFitTheTitle()
        {
            Rectangle fitted = Shown;
            // The picture exceeds the area in both dimensions, so the fitted view is a reduction.
            Assert.True(_picture.Width > Area.Width && _picture.Height > Area.Height);
            Assert.True(new Rectangle(Point.Empty, Area).Contains(fitted));
            Assert.True(fitted.Width == Area.Width || fitted.Height == Area.Height);

            Press('1');
            // Key 1 zooms in by a tenth of the picture's width; for a 600 px wide picture the
            // width grows by 60.
            Assert.Equal(fitted.Width + (int)(_picture.Width * 0.1f), Shown.Width);
            Press('2');
            // Key 2 zooms out by the same step, back to the fitted size.
            Assert.Equal(fitted.Size, Shown.Size);
            for (int step = 0; step < 20; step++)
                Press('2');
            Assert.True(Shown.Width > 0 && Shown.Height > 0, Shown.ToString());
            Press('4');
            // Key 4 shows the real size centred, using integer halves of the area and the picture.
            Assert.Equal(new Rectangle(Area.Width / 2 - _picture.Width / 2, Area.Height / 2 - _picture.Height / 2, _picture.Width, _picture.Height), Shown);
            Press('5');
            // Key 5 shows the real size against the left and bottom edges.
            Assert.Equal(new Rectangle(0, Area.Height - _picture.Height, _picture.Width, _picture.Height), Shown);
            Press('3');
            Assert.Equal(fitted, Shown);

            Belvovik.WindowsMobile.Forms.ToolBar toolBar = Feed.Field<Belvovik.WindowsMobile.Forms.ToolBar>(_view, "_tb");
            foreach (int button in new[] { 0, 3, 2 })
            {
                // Assumes toolbar buttons 32 px wide, so an x of button * 32 + 5 hits buttons 0
                // (zoom in), 3 (real size) and 2 (fit).
                Mouse(toolBar, "OnMouseDown", button * 32 + 5, 5);
                Mouse(toolBar, "OnMouseUp", button * 32 + 5, 5);
                if (button == 0)
                    Assert.Equal(fitted.Width + (int)(_picture.Width * 0.1f), Shown.Width);
                if (button == 3)
                    Assert.Equal(_picture.Size, Shown.Size);
            }
            Assert.Equal(fitted, Shown);
        }

        [Fact]
        public void DragArrowsAndDoubleTap_MoveThePictureAndToggleFitAndRealSize()
        {
            Rectangle fitted = Shown;
            Mouse(_view, "OnMouseDown", 100, 100);
            Mouse(_view, "OnMouseMove", 130, 90);
            Mouse(_view, "OnMouseUp", 130, 90);
            // A drag 30 px right and 10 px up moves the picture by the same offset.
            Assert.Equal(new Point(fitted.X + 30, fitted.Y - 10), Shown.Location);

            // The arrow keys arrive as dialog keys, which move the focus unless the viewer takes them.
            Feed.Call(_view, "ProcessDialogKey", Keys.Left);
            Feed.Call(_view, "ProcessDialogKey", Keys.Down);
            // Each arrow key moves the picture by a tenth of the fitted height: Left shifts it
            // right and Down shifts it up.
            Assert.Equal(new Point(fitted.X + 30 + fitted.Height / 10, fitted.Y - 10 - fitted.Height / 10), Shown.Location);

            // A double tap toggles between the fitted view and the real size.
            Feed.Call(_view, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(_picture.Size, Shown.Size);
            Feed.Call(_view, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(fitted, Shown);
        }

        [Fact]
        public void Save_WritesAJpegToTheChosenFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".jpg");
            string offered = null;
            // Key 6 opens a save dialog. The callback finds the file name box by its ".png"
            // ending, records the offered name, replaces it with a .jpg path and presses Save.
            Feed.WhileModal(() => Press('6'), form =>
            {
                ComboBox name = All(form).OfType<ComboBox>().FirstOrDefault(c => c.Text.EndsWith(".png"));
                if (name == null)
                    return false;
                offered = name.Text;
                name.Text = file;
                All(form).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                return true;
            });
            Assert.Equal(Path.GetFileName(_demotywator.PictureBig.AbsoluteUri), offered);
            using (Image saved = Image.FromFile(file))
            {
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, saved.RawFormat.Guid);
                Assert.Equal(_picture.Size, saved.Size);
            }
            File.Delete(file);
        }

        static Control[] All(Control parent)
        {
            // Flattens the control tree depth-first, so nested dialog controls are found as well.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }

        [Fact]
        public void Send_CachesTheBigPictureAndComposesTheMessageWithIt()
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // The compose form prints the message on standard output, so output is captured, and
            // the finally block restores it even if the key press throws.
            Console.SetOut(output);
            try
            {
                Press('7');
            }
            finally
            {
                Console.SetOut(console);
            }
            // The attachment must be the cached big picture. Its size is read from disk, so the
            // file must exist after Press('7') even though the constructor deleted it.
            string path = CacheManager.Common.GetPath(Path.GetFileName(_demotywator.PictureBig.AbsoluteUri));
            Assert.Equal(
                "Nowa wiadomość" + Environment.NewLine +
                "Temat: Demotywatory.pl - " + _demotywator.Title + Environment.NewLine +
                "Treść: " + Environment.NewLine + Environment.NewLine + "Wysłano z Pocket Demotywatory." + Environment.NewLine +
                "Załącznik: " + path + " (" + new FileInfo(path).Length + " bajtów)" + Environment.NewLine,
                output.ToString());
        }
    }
}
