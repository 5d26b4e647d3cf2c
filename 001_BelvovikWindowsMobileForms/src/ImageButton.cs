/*
 * Draws a button whose face is one of two images, switching between them while the pointer is held
 * down. Mouse down and mouse up set _pressed and repaint at once. OnPaint renders into a reusable
 * off-screen bitmap sized to the client area, then copies it to the screen in one draw. OnResize
 * discards that bitmap so the next paint rebuilds it at the new size. The transparency settings
 * pick a color key that is applied to whichever image is drawn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Belvovik.WindowsMobile.Forms
{
	public class ImageButton : Control
	{
		private Bitmap _backBuffer;

    private Image _imageNormal;
		[DefaultValue(null)]
		public Image ImageNormal
		{
			get
			{
				return this._imageNormal;
			}
			set
			{
				this._imageNormal = value;
				base.Invalidate();
			}
		}

    private Image _imagePressed;
		[DefaultValue(null)]
		public Image ImagePressed
		{
			get
			{
				return this._imagePressed;
			}
			set
			{
				this._imagePressed = value;
				base.Invalidate();
			}
		}

    /// <summary>
    /// True between mouse down and mouse up; OnPaint reads it to choose ImagePressed or
    /// ImageNormal.
    /// </summary>
    private bool _pressed;

    private TransparencyMode _transparencyMode;
		[DefaultValue(TransparencyMode.None)]
		public TransparencyMode TransparencyMode
		{
			get
			{
				return this._transparencyMode;
			}
			set
			{
				this._transparencyMode = value;
				base.Invalidate();
			}
		}

    private Color _transparencytColor;
		[DefaultValue("White")]
		public Color TransparencytColor
		{
			get
			{
				return this._transparencytColor;
			}
			set
			{
				this._transparencytColor = value;
				base.Invalidate();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The assigned images stay the caller's, so an image shared with another control
				// stays usable.
				if (this._imageNormal != null)
				{
					this._imageNormal = null;
				}
				if (this._imagePressed != null)
				{
					this._imagePressed = null;
				}
				if (this._backBuffer != null)
				{
					this._backBuffer.Dispose();
					this._backBuffer = null;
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

		private System.ComponentModel.IContainer components = null;
    public ImageButton()
		{
			this.InitializeComponent();
		}

		protected virtual bool ShouldSerializeImageNormal()
		{
			return this._imageNormal != null;
		}

		protected virtual bool ShouldSerializeImagePressed()
		{
			return this._imagePressed != null;
		}

		/// <summary>
		/// Refresh repaints immediately instead of waiting for an Invalidate, so the pressed image
		/// shows while the pointer is still down.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			this._pressed = true;
			base.OnMouseDown (e);
			base.Refresh();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			this._pressed = false;
			base.OnMouseUp (e);
			base.Refresh();
		}

		protected override void OnPaint(PaintEventArgs e)
		{

			// Created lazily at client size and kept between paints; OnResize nulls it so that a
			// size change gets a fresh buffer.
			if (this._backBuffer == null)
			{
				this._backBuffer = new Bitmap(base.ClientSize.Width, base.ClientSize.Height);
			}
			//バッファグラフィックを作る
			Graphics graphics = Graphics.FromImage(this._backBuffer);
			try
			{
				graphics.Clear(base.BackColor);
				Image image = null;
				// If the image for the current state is null, only the background color is drawn;
				// there is no fallback to the other image.
				if (this._pressed && this._imagePressed != null)
				{
					image = this._imagePressed;
				}
				else if (!this._pressed && this._imageNormal != null)
				{
					image = this._imageNormal;
				}
				//描画
				if (image != null)
				{
					System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
					// Transparency mode.
					switch (this._transparencyMode)
					{
					case TransparencyMode.Auto:
						Color color = BackgroundImageColor(image);
						imageAttributes.SetColorKey(color, color);
						break;
					case TransparencyMode.Color:
						imageAttributes.SetColorKey(this._transparencytColor, this._transparencytColor);
						break;
					}
					// Stretches the whole image over the client rectangle, so a 32x32 image on a
					// 64x48 button is drawn scaled to 64x48.
					graphics.DrawImage(image, new Rectangle(0, 0, base.ClientRectangle.Width, base.ClientRectangle.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttributes);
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

		/// <summary>
		/// Left empty because OnPaint covers every pixel from the back buffer, so a separate erase
		/// would be drawn over anyway.
		/// </summary>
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

		/// <summary>
		/// Image has no per-pixel access, so the image is copied into a temporary Bitmap to read
		/// pixel (0,0); the copy is disposed on return.
		/// </summary>
		private static Color BackgroundImageColor(Image image)
		{
			using (Bitmap bitmap = new Bitmap(image))
				return bitmap.GetPixel(0, 0);
		}
	}
}
