/*
 * Holds one toolbar button's images, transparency settings and check state. Setters that change
 * how the button looks invalidate the owning ToolBar once it has been set through the internal
 * ToolBar property; before that they only store the value. The ToolBar reads these values while
 * painting and hit-testing.
 */
using System.ComponentModel;
using System.Drawing;

namespace Belvovik.WindowsMobile.Forms
{
	public class ToolBarButton : System.ComponentModel.Component
	{
		
    /// <summary>
    /// Owning toolbar; it stays null until assigned, and repaint requests are skipped while it is
    /// null.
    /// </summary>
    private ToolBar _toolBar;

		internal ToolBar ToolBar
		{
			set
			{
				this._toolBar = value;
			}
		}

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
				if (this._toolBar != null)
				{
					this._toolBar.Invalidate();
				}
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
				if (this._toolBar != null)
				{
					this._toolBar.Invalidate();
				}
			}
		}

    /// <summary>
    /// Works as in ImageButton: Auto keys on the image's top-left pixel, and Color keys on
    /// TransparencytColor.
    /// </summary>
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
				if (this._toolBar != null)
				{
					this._toolBar.Invalidate();
				}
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
				if (this._toolBar != null)
				{
					this._toolBar.Invalidate();
				}
			}
		}

    /// <summary>
    /// Read by ToolBar.DrawButton: a checked button draws ImagePressed as if it were held down.
    /// </summary>
    private bool _checked;
		[DefaultValue(false)]
		public bool Checked
		{
			get
			{
				return this._checked;
			}
			set
			{
				this._checked = value;
				if (this._toolBar != null)
				{
					this._toolBar.Invalidate();
				}
			}
		}

    /// <summary>
    /// Read only when the button is released; true makes each click flip Checked. There is no
    /// repaint here because the flag itself changes nothing that is drawn.
    /// </summary>
    private bool _checkOnClick;
		[DefaultValue(false)]
    public bool CheckOnClick
		{
			get
			{
				return this._checkOnClick;
			}
			set
			{
				this._checkOnClick = value;
			}
		}

    private object _tag;
		[DefaultValue(null)]
		public object Tag
		{
			get
			{
				return this._tag;
			}
			set
			{
				this._tag = value;
			}
		}

    private ToolBarButtonAlign _align;
		[DefaultValue(ToolBarButtonAlign.Left)]
		public ToolBarButtonAlign Align
		{
			get
			{
				return this._align;
			}
			set
			{
				this._align = value;
				if (this._toolBar != null)
				{
					this._toolBar.Invalidate();
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The assigned images stay the caller's, so an image shared with another button
				// stays usable.
				if (this._imageNormal != null)
				{
					this._imageNormal = null;
				}
				if (this._imagePressed != null)
				{
					this._imagePressed = null;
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
    public ToolBarButton()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// These ShouldSerialize methods tell the designer to write the matching property into
		/// generated code only when it is not null.
		/// </summary>
		protected virtual bool ShouldSerializeImageNormal()
		{
			return this._imageNormal != null;
		}

		protected virtual bool ShouldSerializeImagePressed()
		{
			return this._imagePressed != null;
		}

		protected virtual bool ShouldSerializeTag()
		{
			return this._tag != null;
		}
	}
}
