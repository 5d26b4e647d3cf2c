namespace Belvovik.WindowsMobile.Forms
{
    partial class OpenFileDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Belvovik.WindowsMobile.Forms.OpenFileDialog));
            this._cbType = new System.Windows.Forms.ComboBox();
            this._p = new System.Windows.Forms.Panel();
            this._lv = new System.Windows.Forms.ListView();
            this._chName = new System.Windows.Forms.ColumnHeader();
            this._chDate = new System.Windows.Forms.ColumnHeader();
            this._chSize = new System.Windows.Forms.ColumnHeader();
            this._il = new System.Windows.Forms.ImageList();
            this._mm = new System.Windows.Forms.MainMenu();
            this._miUp = new System.Windows.Forms.MenuItem();
            this._miCancel = new System.Windows.Forms.MenuItem();
            this._p.SuspendLayout();
            this.SuspendLayout();
            // 
            // _cbType
            // 
            this._cbType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbType.Location = new System.Drawing.Point(3, 3);
            this._cbType.Name = "_cbType";
            this._cbType.Size = new System.Drawing.Size(234, 22);
            this._cbType.TabIndex = 0;
            this._cbType.SelectedIndexChanged += new System.EventHandler(this._cbType_SelectedIndexChanged);
            // 
            // _p
            // 
            this._p.Controls.Add(this._cbType);
            this._p.Dock = System.Windows.Forms.DockStyle.Top;
            this._p.Location = new System.Drawing.Point(0, 0);
            this._p.Name = "_p";
            this._p.Size = new System.Drawing.Size(240, 29);
            // 
            // _lv
            // 
            this._lv.Columns.Add(this._chName);
            this._lv.Columns.Add(this._chDate);
            this._lv.Columns.Add(this._chSize);
            this._lv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lv.FullRowSelect = true;
            this._lv.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lv.Location = new System.Drawing.Point(0, 29);
            this._lv.Name = "_lv";
            this._lv.Size = new System.Drawing.Size(240, 239);
            this._lv.SmallImageList = this._il;
            this._lv.TabIndex = 2;
            this._lv.View = System.Windows.Forms.View.Details;
            this._lv.ItemActivate += new System.EventHandler(this._lv_ItemActivate);
            // 
            // _chName
            // 
            this._chName.Text = "Nazwa";
            this._chName.Width = 150;
            // 
            // _chDate
            // 
            this._chDate.Text = "Data utworzenia";
            this._chDate.Width = 150;
            // 
            // _chSize
            // 
            this._chSize.Text = "Rozmiar";
            this._chSize.Width = 100;
            // 
            // _il
            // 
            this._il.Images.Clear();
            this._il.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this._il.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this._il.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this._il.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            // 
            // _mm
            // 
            this._mm.MenuItems.Add(this._miUp);
            this._mm.MenuItems.Add(this._miCancel);
            // 
            // _miUp
            // 
            this._miUp.Text = "W górę";
            this._miUp.Click += new System.EventHandler(this._miUp_Click);
            // 
            // _miCancel
            // 
            this._miCancel.Text = "Anuluj";
            this._miCancel.Click += new System.EventHandler(this._miCancel_Click);
            // 
            // OpenFileDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this._lv);
            this.Controls.Add(this._p);
            this.Menu = this._mm;
            this.MinimizeBox = false;
            this.Name = "OpenFileDialog";
            this.Text = "OpenFileDialog";
            this._p.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox _cbType;
        private System.Windows.Forms.Panel _p;
        private System.Windows.Forms.ListView _lv;
        private System.Windows.Forms.ColumnHeader _chName;
        private System.Windows.Forms.ColumnHeader _chDate;
        private System.Windows.Forms.ColumnHeader _chSize;
        private System.Windows.Forms.ImageList _il;
        private System.Windows.Forms.MainMenu _mm;
        private System.Windows.Forms.MenuItem _miUp;
        private System.Windows.Forms.MenuItem _miCancel;
    }
}
