/*
 * Shows an about window: InitializeComponent lays out fixed-position white-on-black controls on a
 * 240-pixel-wide form, then the constructor fills in the icon, application name and version, and
 * the Ok menu item closes the window.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PocketDemotywatory.Properties;

#endregion

namespace PocketDemotywatory{
  internal class About :Form{
    #region Designer

    private MainMenu _mm;
    private MenuItem _miOk;
    private PictureBox _pb;
    private Label _lblName;
    private Label _lblVersion;
    private Label _lblAuthor;
    private LinkLabel _llAuthorSite;
    private Label _lblCopyrights;
    private Label _lblSite;
    private LinkLabel _llSite;

    protected override void Dispose(bool disposing){
      if (disposing && (components != null)){
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent(){
      var resources = new ComponentResourceManager(typeof (About));
      _mm = new MainMenu();
      _miOk = new MenuItem();
      _pb = new PictureBox();
      _lblName = new Label();
      _lblVersion = new Label();
      _lblAuthor = new Label();
      _llAuthorSite = new LinkLabel();
      _lblCopyrights = new Label();
      _lblSite = new Label();
      _llSite = new LinkLabel();
      SuspendLayout();
      // 
      // _mm
      // 
      _mm.MenuItems.Add(_miOk);
      // 
      // _miOk
      // 
      _miOk.Text = "Ok";
      _miOk.Click += _miOk_Click;
      // 
      // _pb
      // 
      _pb.Image = (Image) resources.GetObject("_pb.Image");
      _pb.Location = new Point(0, 0);
      _pb.Name = "_pb";
      _pb.Size = new Size(240, 40);
      _pb.SizeMode = PictureBoxSizeMode.StretchImage;
      // 
      // _lblName
      // 
      _lblName.Anchor = (AnchorStyles) (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      _lblName.BackColor = Color.Black;
      _lblName.Font = new Font("Tahoma", 14F, FontStyle.Bold);
      _lblName.ForeColor = Color.White;
      _lblName.Location = new Point(3, 43);
      _lblName.Name = "_lblName";
      _lblName.Size = new Size(234, 26);
      // 
      // _lblVersion
      // 
      _lblVersion.Anchor = (AnchorStyles) (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      _lblVersion.ForeColor = Color.White;
      _lblVersion.Location = new Point(3, 69);
      _lblVersion.Name = "_lblVersion";
      _lblVersion.Size = new Size(137, 20);
      _lblVersion.Text = "Wersja: ";
      // 
      // _lblAuthor
      // 
      _lblAuthor.ForeColor = Color.White;
      _lblAuthor.Location = new Point(3, 89);
      _lblAuthor.Name = "_lblAuthor";
      _lblAuthor.Size = new Size(93, 20);
      _lblAuthor.Text = "Autor: Studio Przykład";
      // 
      // _llAuthorSite
      // 
      _llAuthorSite.ForeColor = Color.White;
      _llAuthorSite.Location = new Point(102, 89);
      _llAuthorSite.Name = "_llAuthorSite";
      _llAuthorSite.Size = new Size(104, 20);
      _llAuthorSite.TabIndex = 5;
      _llAuthorSite.Text = "www.studio-przyklad.example";
      // 
      // _lblCopyrights
      // 
      _lblCopyrights.Dock = DockStyle.Bottom;
      _lblCopyrights.ForeColor = Color.White;
      _lblCopyrights.Location = new Point(0, 220);
      _lblCopyrights.Name = "_lblCopyrights";
      _lblCopyrights.Size = new Size(240, 48);
      _lblCopyrights.Text = "© 2010 Studio Przykład. Wszelkie prawa zastrzeżone. Logo użyte za zgodą właścicieli serwisu Demotywatory.pl";
      // 
      // _lblSite
      // 
      _lblSite.ForeColor = Color.White;
      _lblSite.Location = new Point(3, 109);
      _lblSite.Name = "_lblSite";
      _lblSite.Size = new Size(97, 20);
      _lblSite.Text = "Witryna:";
      // 
      // _llSite
      // 
      _llSite.ForeColor = Color.White;
      _llSite.Location = new Point(102, 109);
      _llSite.Name = "_llSite";
      _llSite.Size = new Size(135, 20);
      _llSite.TabIndex = 12;
      _llSite.Text = "www.demotywatory.pl";
      // 
      // About
      // 
      AutoScaleDimensions = new SizeF(96F, 96F);
      AutoScaleMode = AutoScaleMode.Dpi;
      BackColor = Color.Black;
      ClientSize = new Size(240, 268);
      Controls.Add(_llSite);
      Controls.Add(_lblSite);
      Controls.Add(_lblCopyrights);
      Controls.Add(_llAuthorSite);
      Controls.Add(_lblAuthor);
      Controls.Add(_lblVersion);
      Controls.Add(_lblName);
      Controls.Add(_pb);
      ForeColor = Color.White;
      Menu = _mm;
      MinimizeBox = false;
      Name = "About";
      Text = "Pocket Demotywatory";
      ResumeLayout(false);
    }

    private IContainer components = null;
    #endregion

    internal About(){
      InitializeComponent();

      Icon = Resources.Icon; 
      _lblName.Text = Resources.ApplicationName;
      _lblVersion.Text += Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }

    private void _miOk_Click(object sender, EventArgs e){
      Close();
    }
  }
}
