/*
 * Shows one picture in a full-screen form and lets the user pan, zoom, fit, save and e-mail it. On
 * load the large picture is looked up in the shared cache. On a miss, a pool thread fetches the
 * thumbnail and the large picture and posts the outcome back to the UI thread, which moves the
 * form from Downloading to Ready or Error. Painting is double-buffered: OnPaint draws either the
 * status text or the picture into a back bitmap sized to the area above the toolbar, then copies
 * that bitmap to the screen. Each layout command only rewrites _destRect and _resizeState, and its
 * caller then calls Refresh; OnResize reapplies the remembered layout mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Belvovik.WindowsMobile.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using PocketDemotywatory.Properties;

namespace PocketDemotywatory
{
    public class View : Form
    {
        /// <summary>
        /// Status texts drawn centred in the drawable area while the state is Downloading or Error.
        /// </summary>
        private const String LabelDownloading = "Pobieranie obrazka...";
        private const String LabelError = "Obrazek niedostępny.";

        #region Components

        private Belvovik.WindowsMobile.Forms.ToolBar _tb;
        private MainMenu _mm;
        private MenuItem _miBack;
        private ImageList _il;
        private Belvovik.WindowsMobile.Forms.ToolBarButton _tbbZoomIn;
        private Belvovik.WindowsMobile.Forms.ToolBarButton _tbbZoomOut;
        private Belvovik.WindowsMobile.Forms.ToolBarButton _tbbFitScreen;
        private Belvovik.WindowsMobile.Forms.ToolBarButton _tbbRealSize;
        private Belvovik.WindowsMobile.Forms.ToolBarButton _tbbSave;
        private Belvovik.WindowsMobile.Forms.ToolBarButton _tbbSend;
        private Belvovik.WindowsMobile.Forms.ToolBarButton _tbbFitTitle;

        #endregion

        #region Fields

        /// <summary>
        /// Records which layout produced _destRect, so OnResize can recompute it for the new size.
        /// None means the rectangle was changed by hand through Zoom or the arrow keys, so a resize
        /// keeps it as it is.
        /// </summary>
        private enum ResizeState
        {
            None,
            FitScreen,
            RealSize,
            FitTitle,
        }

        /// <summary>
        /// Downloading moves to Ready or Error only through View_Load or the callbacks posted by
        /// Download. Ready is the only state in which _imgBig is read, so every input handler
        /// checks it first.
        /// </summary>
        private enum State
        {
            Downloading,
            Ready,
            Error,
        }

        /// <summary>
        /// Each bitmap is released in its own try block, so a failure on one still lets the others
        /// and the base form be disposed; the fields are nulled so later checks see them as gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_backBuffer != null)
                {
                    try
                    {
                        _backBuffer.Dispose();
                        _backBuffer = null;
                    }
                    catch { }
                }

                if (_imgThumb != null)
                {
                    try
                    {
                        _imgThumb.Dispose();
                        _imgThumb = null;
                    }
                    catch { }
                }

                if (_imgBig != null)
                {
                    try
                    {
                        _imgBig.Dispose();
                        _imgBig = null;
                    }
                    catch { }
                }
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the toolbar is docked at the bottom with seven buttons in the order the
        /// click handler and the digit keys follow, and the menu has one back item. KeyPreview is
        /// set so the form's key handlers see keys before the focused toolbar does.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(View));
            this._tb = new Belvovik.WindowsMobile.Forms.ToolBar();
            this._tbbZoomIn = new Belvovik.WindowsMobile.Forms.ToolBarButton();
            this._tbbZoomOut = new Belvovik.WindowsMobile.Forms.ToolBarButton();
            this._tbbFitScreen = new Belvovik.WindowsMobile.Forms.ToolBarButton();
            this._tbbRealSize = new Belvovik.WindowsMobile.Forms.ToolBarButton();
            this._tbbFitTitle = new Belvovik.WindowsMobile.Forms.ToolBarButton();
            this._tbbSave = new Belvovik.WindowsMobile.Forms.ToolBarButton();
            this._tbbSend = new Belvovik.WindowsMobile.Forms.ToolBarButton();
            this._mm = new System.Windows.Forms.MainMenu();
            this._miBack = new System.Windows.Forms.MenuItem();
            this._il = new System.Windows.Forms.ImageList();
            this.SuspendLayout();
            // 
            // _tb
            // 
            this._tb.BackColor = System.Drawing.Color.Black;
            this._tb.ToolBarButtons.Add(this._tbbZoomIn);
            this._tb.ToolBarButtons.Add(this._tbbZoomOut);
            this._tb.ToolBarButtons.Add(this._tbbFitScreen);
            this._tb.ToolBarButtons.Add(this._tbbRealSize);
            this._tb.ToolBarButtons.Add(this._tbbFitTitle);
            this._tb.ToolBarButtons.Add(this._tbbSave);
            this._tb.ToolBarButtons.Add(this._tbbSend);
            this._tb.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._tb.Location = new System.Drawing.Point(0, 236);
            this._tb.Name = "_tb";
            this._tb.Size = new System.Drawing.Size(240, 32);
            this._tb.TabIndex = 1;
            this._tb.TabStop = false;
            this._tb.ButtonClick += new System.EventHandler<Belvovik.WindowsMobile.Forms.ToolBarButtonEventArgs>(this._tb_ButtonClick);
            // 
            // _tbbZoomIn
            // 
            this._tbbZoomIn.Align = Belvovik.WindowsMobile.Forms.ToolBarButtonAlign.Left;
            this._tbbZoomIn.TransparencyMode = Belvovik.WindowsMobile.Forms.TransparencyMode.None;
            this._tbbZoomIn.TransparencytColor = System.Drawing.Color.Empty;
            // 
            // _tbbZoomOut
            // 
            this._tbbZoomOut.Align = Belvovik.WindowsMobile.Forms.ToolBarButtonAlign.Left;
            this._tbbZoomOut.TransparencyMode = Belvovik.WindowsMobile.Forms.TransparencyMode.None;
            this._tbbZoomOut.TransparencytColor = System.Drawing.Color.Empty;
            // 
            // _tbbFitScreen
            // 
            this._tbbFitScreen.Align = Belvovik.WindowsMobile.Forms.ToolBarButtonAlign.Left;
            this._tbbFitScreen.TransparencyMode = Belvovik.WindowsMobile.Forms.TransparencyMode.None;
            this._tbbFitScreen.TransparencytColor = System.Drawing.Color.Empty;
            // 
            // _tbbRealSize
            // 
            this._tbbRealSize.Align = Belvovik.WindowsMobile.Forms.ToolBarButtonAlign.Left;
            this._tbbRealSize.TransparencyMode = Belvovik.WindowsMobile.Forms.TransparencyMode.None;
            this._tbbRealSize.TransparencytColor = System.Drawing.Color.Empty;
            // 
            // _tbbFitTitle
            // 
            this._tbbFitTitle.Align = Belvovik.WindowsMobile.Forms.ToolBarButtonAlign.Left;
            this._tbbFitTitle.TransparencyMode = Belvovik.WindowsMobile.Forms.TransparencyMode.None;
            this._tbbFitTitle.TransparencytColor = System.Drawing.Color.Empty;
            // 
            // _tbbSave
            // 
            this._tbbSave.Align = Belvovik.WindowsMobile.Forms.ToolBarButtonAlign.Left;
            this._tbbSave.TransparencyMode = Belvovik.WindowsMobile.Forms.TransparencyMode.None;
            this._tbbSave.TransparencytColor = System.Drawing.Color.Empty;
            // 
            // _tbbSend
            // 
            this._tbbSend.Align = Belvovik.WindowsMobile.Forms.ToolBarButtonAlign.Left;
            this._tbbSend.TransparencyMode = Belvovik.WindowsMobile.Forms.TransparencyMode.None;
            this._tbbSend.TransparencytColor = System.Drawing.Color.Empty;
            // 
            // _mm
            // 
            this._mm.MenuItems.Add(this._miBack);
            // 
            // _miBack
            // 
            this._miBack.Text = "Wróć";
            this._miBack.Click += new System.EventHandler(this._miBack_Click);
            // 
            // _il
            // 
            this._il.ImageSize = new System.Drawing.Size(32, 32);
            this._il.Images.Clear();
            this._il.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this._il.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this._il.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this._il.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            // 
            // Viewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this._tb);
            this.ForeColor = System.Drawing.Color.White;
            this.Menu = this._mm;
            this.MinimizeBox = false;
            this.KeyPreview = true;
            this.Name = "Viewer";
            this.Text = "Pocket Demotywatory";
            this.Load += new System.EventHandler(this.View_Load);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Shared by every instance; it centres the status text both horizontally and vertically
        /// inside the drawable rectangle.
        /// </summary>
        private static readonly StringFormat _sf;

        #endregion

        #region Fields

        /// <summary>
        /// Client size minus the toolbar height, set in OnResize. It sizes the back buffer and is
        /// the frame for every layout computation.
        /// </summary>
        private Size _drawableSize;
        /// <summary>
        /// Created lazily by OnPaint and discarded by OnResize, so it always matches the current
        /// drawable size.
        /// </summary>
        private Bitmap _backBuffer;
        private Demotywator _demotywator;
        private ResizeState _resizeState = ResizeState.None;
        private State _state = State.Downloading;
        /// <summary>
        /// Where _imgBig is drawn in back-buffer coordinates. X and Y may be negative and the size
        /// may exceed the drawable area when the picture is panned or enlarged.
        /// </summary>
        private Rectangle _destRect = Rectangle.Empty;
        private Image _imgThumb;
        private Image _imgBig;
        /// <summary>
        /// Drag tracking: _mouseDownPos is replaced on every move, so each move applies only the
        /// delta since the previous event.
        /// </summary>
        private Boolean _mouseDown;
        private Point _mouseDownPos;

        #endregion

        #region Constructors

        public View(Demotywator demotywator)
        {
            InitializeComponent();

            Icon = Resources.Icon;

            // CurrentAutoScaleDimensions reflects the device DPI because AutoScaleMode is Dpi. A
            // width of exactly 192 selects the 64-pixel toolbar images; any other DPI falls back
            // to the 32-pixel set.
            if (CurrentAutoScaleDimensions.Width == 192)
            {
                _tbbZoomIn.ImageNormal = Resources.ZoomIn_64;
                _tbbZoomOut.ImageNormal = Resources.ZoomOut_64;
                _tbbFitScreen.ImageNormal = Resources.FitScreen_64;
                _tbbRealSize.ImageNormal = Resources.RealSize_64;
                _tbbFitTitle.ImageNormal = Resources.FitTitle_64;
                _tbbSave.ImageNormal = Resources.Save_64;
                _tbbSend.ImageNormal = Resources.Send_64;

                _tbbZoomIn.ImagePressed = Resources.ZoomIn_64_Down;
                _tbbZoomOut.ImagePressed = Resources.ZoomOut_64_Down;
                _tbbFitScreen.ImagePressed = Resources.FitScreen_64_Down;
                _tbbRealSize.ImagePressed = Resources.RealSize_64_Down;
                _tbbFitTitle.ImagePressed = Resources.FitTitle_64_Down;
                _tbbSave.ImagePressed = Resources.Save_64_Down;
                _tbbSend.ImagePressed = Resources.Send_64_Down;

                _tb.ImageBackground = Resources.ToolBar_Bg_64;
            }
            else
            {
                _tbbZoomIn.ImageNormal = Resources.ZoomIn_32;
                _tbbZoomOut.ImageNormal = Resources.ZoomOut_32;
                _tbbFitScreen.ImageNormal = Resources.FitScreen_32;
                _tbbRealSize.ImageNormal = Resources.RealSize_32;
                _tbbFitTitle.ImageNormal = Resources.FitTitle_32;
                _tbbSave.ImageNormal = Resources.Save_32;
                _tbbSend.ImageNormal = Resources.Send_32;

                _tbbZoomIn.ImagePressed = Resources.ZoomIn_32_Down;
                _tbbZoomOut.ImagePressed = Resources.ZoomOut_32_Down;
                _tbbFitScreen.ImagePressed = Resources.FitScreen_32_Down;
                _tbbRealSize.ImagePressed = Resources.RealSize_32_Down;
                _tbbFitTitle.ImagePressed = Resources.FitTitle_32_Down;
                _tbbSave.ImagePressed = Resources.Save_32_Down;
                _tbbSend.ImagePressed = Resources.Send_32_Down;
                
                _tb.ImageBackground = Resources.ToolBar_Bg_32;
            }

            _demotywator = demotywator;
        }

        #endregion

        #region Download

        /// <summary>
        /// The cache key is the file name taken from the large picture's URI, the same key Send
        /// writes under. On a hit the form is Ready at once with a fitted layout; on a miss the
        /// download runs on a pool thread so the form stays responsive while showing the
        /// downloading text.
        /// </summary>
        private void View_Load(object sender, EventArgs e)
        {
            _imgBig = CacheManager.Common.Get(Path.GetFileName(_demotywator.PictureBig.AbsoluteUri));

            if (_imgBig != null)
            {
                _state = State.Ready;

                FitScreen();
            }
            else
            {
                ThreadPool.QueueUserWorkItem(Download);
            }
        }

        /// <summary>
        /// Builds the shared centring format once, before any instance can paint.
        /// </summary>
        static View()
        {
            _sf = new StringFormat();
            _sf.Alignment = StringAlignment.Center;
            _sf.LineAlignment = StringAlignment.Center;
        }

        /// <summary>
        /// Runs on a pool thread. It touches controls only through BeginInvoke. It reports success
        /// only when both pictures were obtained; a null from either fetch leads to the Error
        /// state.
        /// </summary>
        private void Download(Object state)
        {
            // Posting throws once the form is closed, which its close button allows during the
            // download. The exception is swallowed, so the pool thread ends without throwing, and
            // the pictures that arrived after Dispose are released here.
            try
            {
                PreDownload();

                _imgThumb = Helpers.ImageFromUri(_demotywator.PictureThumb);
                _imgBig = Helpers.ImageFromUri(_demotywator.PictureBig);

                PostDownload();

                if (_imgThumb == null || _imgBig == null)
                    BeginInvoke(new Action(DownloadError));
                else
                    BeginInvoke(new Action(DownloadSuccess));
            }
            catch
            {
                if (_imgThumb != null)
                    _imgThumb.Dispose();
                if (_imgBig != null)
                    _imgBig.Dispose();
            }
        }

        /// <summary>
        /// Posted to the UI thread, since it runs from the pool thread. Disabling the back item
        /// keeps the menu from closing the form while the fetch is in progress.
        /// </summary>
        private void PreDownload()
        {
            BeginInvoke(new Action(() =>
            {
                _miBack.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;
            }));
        }

        private void PostDownload()
        {
            BeginInvoke(new Action(() =>
            {
                Cursor.Current = Cursors.Default;
                _miBack.Enabled = true;
            }));
        }

        /// <summary>
        /// Runs on the UI thread; Refresh repaints at once so the error text replaces the
        /// downloading text.
        /// </summary>
        private void DownloadError()
        {
            _state = State.Error;

            Refresh();
        }

        /// <summary>
        /// Caches the thumbnail under the file name of its own URI, then computes the fitted layout
        /// before repainting, so the first Ready paint already has a valid _destRect.
        /// </summary>
        private void DownloadSuccess()
        {
            _state = State.Ready;
            CacheManager.Common.Add(Path.GetFileName(_demotywator.PictureThumb.AbsoluteUri), _imgThumb);
            FitScreen();

            Refresh();
        }

        #endregion

        #region Refresh

        /// <summary>
        /// Left empty because OnPaint covers the drawable area with the back buffer; erasing first
        /// would paint that area twice.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Disable background painting.
        }

        /// <summary>
        /// All drawing goes to the back buffer, which is cleared to the form's background colour on
        /// every paint, and is then copied to the top-left corner in a single call.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_backBuffer == null)
                CreateBackBuffer();

            using (var g = Graphics.FromImage(_backBuffer))
            {
                g.Clear(BackColor);

                DrawContent(g);
            }

            e.Graphics.DrawImage(_backBuffer, 0, 0);
        }

        #endregion

        #region Paint

        /// <summary>
        /// Sized to the drawable area only, so the toolbar strip below it is never painted over.
        /// </summary>
        private void CreateBackBuffer()
        {
            _backBuffer = new Bitmap(_drawableSize.Width, _drawableSize.Height);
        }

        private void DrawContent(Graphics g)
        {
            switch (_state)
            {
                case State.Downloading: DrawContentDownloading(g); break;
                case State.Ready: DrawContentDownloaded(g); break;
                case State.Error: DrawContentError(g); break;
            }
        }

        private void DrawContentDownloading(Graphics g)
        {
            using (var brush = new SolidBrush(ForeColor))
                g.DrawString(
                    LabelDownloading,
                    Font,
                    brush,
                    new RectangleF(0, 0, _drawableSize.Width, _drawableSize.Height),
                    _sf);
        }

        /// <summary>
        /// Scales the whole source image into _destRect; parts that fall outside the bitmap are
        /// clipped, which is what makes panning and zooming visible.
        /// </summary>
        private void DrawContentDownloaded(Graphics g)
        {
            g.DrawImage(
                _imgBig,
                _destRect,
                _imgBig.Rectangle(),
                GraphicsUnit.Pixel);
        }

        private void DrawContentError(Graphics g)
        {
            using (var brush = new SolidBrush(ForeColor))
                g.DrawString(
                    LabelError,
                    Font,
                    brush,
                    new RectangleF(0, 0, _drawableSize.Width, _drawableSize.Height),
                    _sf);
        }

        #endregion

        #region Events

        /// <summary>
        /// Dropping the buffer makes the next OnPaint build one at the new size. The remembered
        /// layout is recomputed only when Ready, because the layout methods read _imgBig.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (_backBuffer != null)
            {
                _backBuffer.Dispose();
                _backBuffer = null;
            }

            // Example: a 240x268 client area with a 32-pixel toolbar gives a 240x236 drawable
            // area.
            _drawableSize = new Size(ClientSize.Width, ClientSize.Height - _tb.Height);

            if (_state == State.Ready && _resizeState != ResizeState.None)
                switch (_resizeState)
                {
                    case ResizeState.FitScreen: FitScreen(); break;
                    case ResizeState.RealSize: RealSize(); break;
                    case ResizeState.FitTitle: FitTitle(); break;
                }

            base.OnResize(e);
        }

        /// <summary>
        /// Double-tap toggles between real size and fit-to-screen. A hand-adjusted or initial
        /// layout (None) counts as fitted, and FitTitle counts as real size.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            if (_state == State.Ready)
            {
                switch (_resizeState)
                {
                    case ResizeState.None:
                    case ResizeState.FitScreen:
                        RealSize();
                        break;

                    case ResizeState.RealSize:
                    case ResizeState.FitTitle:
                        FitScreen();
                        break;
                }

                Refresh();
            }

            base.OnDoubleClick(e);
        }

        /// <summary>
        /// Starts a drag; together with OnMouseMove and OnMouseUp it pans the picture by moving
        /// _destRect.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_state == State.Ready)
            {
                _mouseDown = true;
                _mouseDownPos = new Point(e.X, e.Y);
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_state == State.Ready)
            {
                _mouseDown = false;
            }

            base.OnMouseUp(e);
        }

        /// <summary>
        /// Adds the pointer delta to the rectangle's position, so the picture follows the finger
        /// one pixel per pixel; the size is unchanged.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_state == State.Ready)
            {
                if (_mouseDown)
                {
                    var dy = e.Y - _mouseDownPos.Y;
                    var dx = e.X - _mouseDownPos.X;
                    _destRect.Y += dy;
                    _destRect.X += dx;

                    _mouseDownPos = new Point(e.X, e.Y);

                    Refresh();
                }
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// The digit keys 1 to 7 repeat the toolbar buttons in their order, from zoom in to send;
        /// other characters pass through untouched.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (_state == State.Ready)
            {
                if (e.KeyChar == '1')
                {
                    ZoomIn();
                    e.Handled = true;

                    Refresh();
                }
                else if (e.KeyChar == '2')
                {
                    ZoomOut();
                    e.Handled = true;

                    Refresh();
                }
                else if (e.KeyChar == '3')
                {
                    FitScreen();
                    e.Handled = true;

                    Refresh();
                }
                else if (e.KeyChar == '4')
                {
                    RealSize();
                    e.Handled = true;

                    Refresh();
                }
                else if (e.KeyChar == '5')
                {
                    FitTitle();
                    e.Handled = true;

                    Refresh();
                }
                else if (e.KeyChar == '6')
                {
                    Save();
                    e.Handled = true;

                    Refresh();
                }
                else if (e.KeyChar == '7')
                {
                    Send();
                    e.Handled = true;

                    Refresh();
                }
            }

            base.OnKeyPress(e);
        }

        /// <summary>
        /// Up adds a tenth of the drawn height to Y, moving the picture down, and Down subtracts
        /// it. With a drawn height of 160, each press shifts Y by 16. Any arrow press leaves the
        /// layout as set by hand.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (_state == State.Ready)
            {
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                {
                    var dy = e.KeyCode == Keys.Up ? _destRect.Height / 10 : -_destRect.Height / 10;
                    _destRect.Y += dy;
                    _resizeState = ResizeState.None;
                    e.Handled = true;

                    Refresh();
                }
                else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                {
                    var dx = e.KeyCode == Keys.Left ? _destRect.Height / 10 : -_destRect.Height / 10;
                    _destRect.X += dx;
                    _resizeState = ResizeState.None;
                    e.Handled = true;

                    Refresh();
                }
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// The arrow keys move the picture, also while a tap has left the focus on the toolbar,
        /// instead of moving the focus.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData != Keys.Up && keyData != Keys.Down && keyData != Keys.Left && keyData != Keys.Right)
                return base.ProcessDialogKey(keyData);
            // The key is handed to OnKeyDown directly; returning true stops the base class from
            // treating it as a navigation key.
            OnKeyDown(new KeyEventArgs(keyData));
            return true;
        }
        #endregion

        #region Toolbar

        private void ZoomIn()
        {
            Zoom(0.1f);
        }

        private void ZoomOut()
        {
            Zoom(-0.1f);
        }

        /// <summary>
        /// The step is a fraction of the image's natural size, not its current size, so every step
        /// is equal. For a 600x400 image and 0.1, the width grows by 60 and the height by 40, and X
        /// and Y move back by 30 and 20 to keep the centre in place. A step that would leave no
        /// width or height is not taken.
        /// </summary>
        private void Zoom(Single factor)
        {
            if (_destRect.Width + (Int32)(_imgBig.Width * factor) <= 0 || _destRect.Height + (Int32)(_imgBig.Height * factor) <= 0)
                return;
            _destRect.X -= (Int32)(_imgBig.Width * factor / 2);
            _destRect.Y -= (Int32)(_imgBig.Height * factor / 2);
            _destRect.Width += (Int32)(_imgBig.Width * factor);
            _destRect.Height += (Int32)(_imgBig.Height * factor);
            _resizeState = ResizeState.None;
        }

        /// <summary>
        /// Chooses the larger of the two shrink ratios so both sides fit. For a 600x400 image in
        /// 240x236: fw is 2.5 and fh about 1.69, so f is 2.5. That gives a 240x160 rectangle at (0,
        /// 38). An image that already fits is shown at real size instead.
        /// </summary>
        private void FitScreen()
        {
            if (_imgBig.Width <= _drawableSize.Width && _imgBig.Height <= _drawableSize.Height)
            {
                RealSize();
            }
            else
            {
                var fw = (Single)_imgBig.Width / _drawableSize.Width;
                var fh = (Single)_imgBig.Height / _drawableSize.Height;
                var f = Math.Max(fw, fh);

                _destRect.Width = (Int32)(_imgBig.Width / f);
                _destRect.Height = (Int32)(_imgBig.Height / f);
                _destRect.X = (_drawableSize.Width / 2) - (_destRect.Width / 2);
                _destRect.Y = (_drawableSize.Height / 2) - (_destRect.Height / 2);

                _resizeState = ResizeState.FitScreen;
            }
        }

        /// <summary>
        /// Centres the image at its natural size. A 200x100 image in 240x236 lands at (20, 68); a
        /// larger image gets negative X or Y and overflows equally on both sides.
        /// </summary>
        private void RealSize()
        {
            _destRect.X = (_drawableSize.Width / 2) - (_imgBig.Width / 2);
            _destRect.Y = (_drawableSize.Height / 2) - (_imgBig.Height / 2);
            _destRect.Width = _imgBig.Width;
            _destRect.Height = _imgBig.Height;

            _resizeState = ResizeState.RealSize;
        }

        /// <summary>
        /// Draws at natural size with the left edge at the left of the drawable area and the bottom
        /// edge on its bottom edge. A 400-pixel-tall image in a 236-pixel area gets Y = -164, so
        /// only its lower part is visible.
        /// </summary>
        private void FitTitle()
        {
            _destRect.X = 0;
            _destRect.Y = _drawableSize.Height - _imgBig.Height;
            _destRect.Width = _imgBig.Width;
            _destRect.Height = _imgBig.Height;

            _resizeState = ResizeState.FitTitle;
        }

        /// <summary>
        /// Constructing the dialog is the step that can fail on devices without that component, so
        /// it is guarded separately from the save itself. The suggested name is the last segment of
        /// the large picture's URI, and the image is always written as JPEG.
        /// </summary>
        private void Save()
        {
            SaveFileDialog sfd;

            try
            {
                sfd = new SaveFileDialog();
            }
            catch
            {
                MessageBox.Show(
                    "Twoje urządzenie nie wspiera wymaganego komponentu.",
                    Resources.ApplicationName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1);

                return;
            }

            sfd.Filter = "JPEG (*.jpg)|*.jpg";
            sfd.FileName = Path.GetFileName(_demotywator.PictureBig.AbsoluteUri);

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    _imgBig.Save(sfd.FileName, ImageFormat.Jpeg);
                }
                catch
                {
                    MessageBox.Show(
                        "Wystąpił błąd podczas zapisu.",
                        Resources.ApplicationName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation,
                        MessageBoxDefaultButton.Button1);
                }
            }

            sfd.Dispose();
            sfd = null;
        }

        /// <summary>
        /// The attachment needs a file on disk, so the large image is first written to the cache
        /// and then attached by the cache's path for the same key. A failure in either step shows a
        /// message and stops before the compose form opens.
        /// </summary>
        private void Send()
        {
            var msg = new EmailMessage();
            msg.Subject = "Demotywatory.pl - " + _demotywator.Title;
            msg.BodyText = Environment.NewLine + Environment.NewLine
                + "Wysłano z " + Resources.ApplicationName + ".";

            try
            {
                CacheManager.Common.Add(Path.GetFileName(_demotywator.PictureBig.AbsoluteUri), _imgBig);
                msg.Attachments.Add(new Attachment(CacheManager.Common.GetPath(Path.GetFileName(_demotywator.PictureBig.AbsoluteUri))));
            }
            catch
            {
                MessageBox.Show("Wystąpił błąd podczas dodawanie załącznika.", Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            try
            {
                MessagingApplication.DisplayComposeForm(msg);
            }
            catch
            {
                MessageBox.Show("Wystąpił błąd podczas tworzenie wiadomości.", Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Ignored until Ready because every action reads _imgBig. One Refresh after the matched
        /// action repaints whatever layout it produced.
        /// </summary>
        private void _tb_ButtonClick(object sender, ToolBarButtonEventArgs e)
        {
            if (_state != State.Ready)
                return;

            if (e.Button == _tbbZoomIn)
                ZoomIn();
            else if (e.Button == _tbbZoomOut)
                ZoomOut();
            else if (e.Button == _tbbFitScreen)
                FitScreen();
            else if (e.Button == _tbbRealSize)
                RealSize();
            else if (e.Button == _tbbFitTitle)
                FitTitle();
            else if (e.Button == _tbbSave)
                Save();
            else if (e.Button == _tbbSend)
                Send();

            Refresh();
        }
        #endregion

        #region Other

        /// <summary>
        /// Closing is the only way back; during a download the back item is disabled by
        /// PreDownload.
        /// </summary>
        private void _miBack_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
    }
}
