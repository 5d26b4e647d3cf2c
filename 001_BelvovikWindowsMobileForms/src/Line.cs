/*
 * Draws a single horizontal line in ForeColor across the vertical middle of the control, over
 * BackColor. It renders through a lazily sized off-screen bitmap that OnResize discards, so the
 * next paint matches the new size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Belvovik.WindowsMobile.Forms
{
	public class Line : Control
	{

		private Bitmap _backBuffer;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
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
			this.SuspendLayout();
			// Line
			this.Size =
			new System.Drawing.Size(100, 20);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;
		public Line()
		{
			this.InitializeComponent();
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

				//描画
				using (Pen pen = new Pen(base.ForeColor))
					graphics.DrawLine(pen, 0, base.ClientSize.Height / 2, base.ClientSize.Width - 1, base.ClientSize.Height / 2);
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
	}
}
