/*
 * Lays out a row of image buttons from left to right and raises ButtonClick when one is released.
 * Mouse down hit-tests the buttons by their normal image widths and records the index in _pressed.
 * Mouse up clears it, toggles Checked for CheckOnClick buttons, repaints and then raises the
 * event. Painting draws the background image and then each button into an off-screen bitmap, each
 * button starting where the previously drawn image ended.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;


namespace Belvovik.WindowsMobile.Forms
{
	[DefaultMember("ToolBarButtons")]
	public class ToolBar : Control
	{
		private Bitmap _backBuffer;

		private ToolBarButtonCollection _toolBarButtons;

		/// <summary>
		/// Index of the button under the last mouse down, or Int32.MinValue when no button is
		/// pressed.
		/// </summary>
		private int _pressed;

		private Image _imageBackground;
		[DefaultValue(null)]
		public Image ImageBackground
		{
			get
			{
				return this._imageBackground;
			}
			set
			{
				this._imageBackground = value;
				base.Invalidate();
			}
		}

		public ToolBarButtonCollection ToolBarButtons
		{
			get
			{
				return this._toolBarButtons;
			}
		}

		private System.ComponentModel.IContainer components = null;

		public ToolBar()
		{
			this.InitializeComponent();
			this._toolBarButtons = new ToolBarButtonCollection(this);
			this._pressed = Int32.MinValue;

		}

		//Button Click

		/// <summary>
		/// This event occurs when the ToolBar button is clicked.
		/// </summary>
		public event EventHandler<ToolBarButtonEventArgs> ButtonClick;

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (this._toolBarButtons.Count > 0)
			{
				// Running left edge of the current button; a button without ImageNormal adds no
				// width and cannot be hit.
				int x = 0;
				for (int i = 0; i < this._toolBarButtons.Count; i++)
				{
					if (this._toolBarButtons[i].ImageNormal != null)
					{
						// Bounds are inclusive, so with two 24-pixel buttons X = 24 matches the
						// first and X = 25 the second; the loop stops at the first match.
						if (e.X >= x && e.X <= x + this._toolBarButtons[i].ImageNormal.Width && e.Y >= 0 && e.Y <= this._toolBarButtons[i].ImageNormal.Height)
						{
							this._pressed = i;
							break;
						}
						else
						{
							x += this._toolBarButtons[i].ImageNormal.Width;
						}
					}
				}
			}
			base.OnMouseDown (e);
			base.Refresh();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// A release with no button pressed only repaints; no event is raised.
			if(this._pressed == Int32.MinValue)
			{
				base.OnMouseUp (e);
				base.Refresh();
				return;
			}
			// The event fires for the button pressed at mouse down, wherever the release happens,
			// and only after Refresh, so the released look is already drawn.
			int index = this._pressed;
			this._pressed = Int32.MinValue;
			if(this._toolBarButtons[index].CheckOnClick)
			{
				this._toolBarButtons[index].Checked = !this._toolBarButtons[index].Checked;
			}
			base.OnMouseUp (e);
			base.Refresh();
			//ボタンクリック発生
			this.OnButtonClick(new ToolBarButtonEventArgs(this._toolBarButtons[index]));
		}

		protected override void OnPaint(PaintEventArgs e)
		{

			if (this._backBuffer == null)
			{
				this._backBuffer = new Bitmap(base.ClientSize.Width, base.ClientSize.Height);
			}
			Graphics graphics = Graphics.FromImage(this._backBuffer);
			try
			{
				graphics.Clear(base.BackColor);
				if (this._imageBackground != null)
				{
					graphics.DrawImage(this._imageBackground, 0, 0);
					
				}

				if (this._toolBarButtons.Count > 0)
				{
					int x = 0;
					for (int i = 0; i < this._toolBarButtons.Count; i++)
					{
						// DrawButton returns the drawn width, which becomes the next button's left
						// edge.
						x += this.DrawButton(graphics, i, x);
					}
				}
				
			}
			finally
			{
				if (graphics != null)
				{
					graphics.Dispose();
				}
			}
			//描画処理
			e.Graphics.DrawImage(this._backBuffer, 0, 0);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnResize(EventArgs e)
		{
			if (this._backBuffer != null)
			{
				this._backBuffer.Dispose();
				this._backBuffer = null;
			}
			base.OnResize (e);
		}

		private int DrawButton(Graphics g, int index, int x)
		{
			Image image = null;
			// A pressed or checked button uses ImagePressed; if that is null, the button draws
			// nothing and returns 0, so later buttons shift left.
			if ((this._pressed == index || this._toolBarButtons[index].Checked) && this._toolBarButtons[index].ImagePressed != null)
			{
				image = this._toolBarButtons[index].ImagePressed;
			}
			else if (this._pressed != index && !this._toolBarButtons[index].Checked && this._toolBarButtons[index].ImageNormal != null)
			{
				image = this._toolBarButtons[index].ImageNormal;
			}
			if (image != null)
			{
				System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
				switch (this._toolBarButtons[index].TransparencyMode)
				{
				case TransparencyMode.Auto:
					Color color = BackgroundImageColor(image);
					imageAttributes.SetColorKey(color, color);
					break;
				case TransparencyMode.Color:
					imageAttributes.SetColorKey(this._toolBarButtons[index].TransparencytColor, this._toolBarButtons[index].TransparencytColor);
					break;
				}
				// Unlike ImageButton, the image is drawn at its own size and is not stretched.
				g.DrawImage(image, new Rectangle(x, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttributes);
				return image.Width;
			}
			return 0;
		}

		protected virtual bool ShouldSerializeImageBackground()
		{
			return this._imageBackground != null;
		}

		/// <summary>
		/// Raises the ButtonClick event.
		/// </summary>
		/// <param name="e"></param>
		public virtual void OnButtonClick(ToolBarButtonEventArgs e)
		{
			// With no subscribers, the click is dropped silently.
			if (null != this.ButtonClick)
				this.ButtonClick(this, e); // ボタンクリック発生
		}

		private static Color BackgroundImageColor(Image image)
		{
			using (Bitmap bitmap = new Bitmap(image))
				return bitmap.GetPixel(0, 0);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this._backBuffer != null)
				{
					this._backBuffer.Dispose();
					this._backBuffer = null;
				}
				// The background image is disposed along with the toolbar, so it must not be
				// shared with another control that still uses it.
				if (this._imageBackground != null)
				{
					this._imageBackground.Dispose();
					this._imageBackground = null;
				}
			}
			if (disposing && components != null)
			{
        components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
