/*
 * Draws text centered in the control with an optional one-pixel border, and resizes the control to
 * fit the text whenever the text changes. Painting goes through a lazily built off-screen bitmap
 * that OnResize discards. OnTextChanged measures the text and grows the result by Margin. When the
 * control is anchored right, it also moves the control so its right edge stays put.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Belvovik.WindowsMobile.Forms
{
	public class Label : Control
	{
		/// <summary>
		/// Padding in pixels: added on both sides of the measured width and once to the measured
		/// height.
		/// </summary>
		private const int Margin = 5;

		private Bitmap _backBuffer;

		private LabelBorderStyle _borderStyle;
		[DefaultValue(LabelBorderStyle.None)]
		public LabelBorderStyle BorderStyle
		{
			get
			{
				return this._borderStyle;
			}
			set
			{
				this._borderStyle = value;
				base.Invalidate();
			}
		}

    private Color _borderColor;
		[DefaultValue("Black")]
		public Color BorderColor
		{
			get
			{
				return this._borderColor;
			}
			set
			{
				this._borderColor = value;
				base.Invalidate();
			}
		}

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Centers the text both ways within the client rectangle; created in the constructor and
		/// disposed in Dispose.
		/// </summary>
		private StringFormat _sf;

    public Label()
		{
			this.InitializeComponent();
			this._borderStyle = LabelBorderStyle.None;
			this._borderColor = Color.Black;
			this._sf = new System.Drawing.StringFormat();
			this._sf.Alignment = StringAlignment.Center;
			this._sf.LineAlignment = StringAlignment.Center;
		}

		protected override void OnPaint(PaintEventArgs e)
		{

			if (this._backBuffer == null)
			{
				this._backBuffer = new Bitmap(base.ClientSize.Width, base.ClientSize.Height);
			}
			//バッファグラフィックを作る
			Graphics graphics = Graphics.FromImage(this._backBuffer);
			try
			{
				graphics.Clear(base.BackColor);

				//枠線
				if (this._borderStyle == LabelBorderStyle.Single)
				{
					// Width-1 and Height-1 put the rectangle's right and bottom edges on the last
					// pixel row and column inside the bitmap.
					using (Pen pen = new Pen(this._borderColor))
						graphics.DrawRectangle(pen, 0, 0, base.ClientSize.Width - 1, base.ClientSize.Height - 1);
				}

				//描画
				if(base.Text.Length > 0)
				{
					//文字
					using (SolidBrush brush = new SolidBrush(base.ForeColor))
						graphics.DrawString(base.Text, base.Font, brush, new RectangleF(0, 0, base.ClientSize.Width, base.ClientSize.Height), this._sf);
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
			base.OnResize(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			// Empty text leaves the size unchanged, but the control is still repainted.
			if(base.Text.Length > 0)
			{
				//計算用
				Bitmap bitmap = new Bitmap(base.ClientSize.Width, base.ClientSize.Height);
				Graphics graphics = Graphics.FromImage(bitmap);
				try
				{
					//文字列の大きさを取得
					SizeF sizeF = graphics.MeasureString(base.Text, base.Font);
					sizeF.Width += Margin * 2;
					sizeF.Height += Margin;

					if((base.Anchor & AnchorStyles.Right) == AnchorStyles.Right)
					{
						//右端を固定
						int dif = base.Size.Width - (int)sizeF.Width;
						base.Size = new Size((int)sizeF.Width, (int)sizeF.Height);
						base.Location = new Point(base.Location.X + dif, base.Location.Y);
					}
					else
					{
						base.Size = new Size((int)sizeF.Width, (int)sizeF.Height);
					}
				}
				finally
				{
					if(null != graphics)
						graphics.Dispose();
					bitmap.Dispose();
				}
			}
			base.OnTextChanged(e);
			base.Refresh();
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
				if(this._sf != null)
				{
					this._sf.Dispose();
					this._sf = null;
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
			this.SuspendLayout();
			// Label
			this.Size =
			new System.Drawing.Size(100, 20);
			this.ResumeLayout(false);

		}
	}
}
