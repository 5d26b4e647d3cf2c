/*
 * A form lists items from the demotywatory service and fetches them one page at a time on a
 * background thread. Each fetch merges its page into the shared list, marshals every UI change
 * back to the form with BeginInvoke, then rebuilds the ListView. Items whose thumbnail is found in
 * the common cache get that image, and the rest keep the placeholder at image index 0. A single
 * sentinel entry at the end of the list loads the next page when activated. The menu also persists
 * the cache-location choice through the registry helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PocketDemotywatory.Properties;

namespace PocketDemotywatory
{
    public class Main : Form
    {
        private DemotywatoryService _demotywatoryService;
        /// <summary>
        /// Holds the items in display order with at most one sentinel at the end; its Count,
        /// sentinel included, picks the next page to fetch.
        /// </summary>
        private List<Demotywator> _demotywatory;
        /// <summary>
        /// Written by the worker thread and read on the UI thread, so activations are ignored while
        /// a fetch is running.
        /// </summary>
        private bool _downloading;
        private Thread _thread;
        private const int FirstPage = 1;
        private const int PageSize = 10;
        /// <summary>
        /// One shared instance, so list items can recognise the 'more' row by reference comparison
        /// of their Tag.
        /// </summary>
        private static readonly Demotywator DemotywatorEmpty = new Demotywator { Id = 0, Title = "Więcej..." };
        /// <summary>
        /// Starts true so the first load fetches page one and puts it at the top.
        /// </summary>
        private bool _refreshing = true;

        #region VS

        private MainMenu _mm;
        private MenuItem _miShow;
        private MenuItem _miMenu;
        private MenuItem _miAbout;
        private MenuItem _miExit;
        private MenuItem _miSep1;
        private ListView _lv;
        private ColumnHeader _chTitle;
        private ImageList _il;
        private MenuItem _miClearCache;
        private MenuItem _miSep3;
        private MenuItem _miRefresh;
        private MenuItem _miSep2;
        private MenuItem _miCacheOnDevice;
        private MenuItem _miCacheOnCard;
        private MenuItem _miRandom;
        private MenuItem _miSep4;
        private System.ComponentModel.IContainer components = null;

        public Main()
        {
            InitializeComponent();
            this.Icon = Resources.Icon;
            // 192 is twice the 96 DPI the form was designed at, so the 32x32 thumbnails become
            // 64x64 on such screens.
            if (this.CurrentAutoScaleDimensions.Width == 192)
            {
                _il.ImageSize = new Size(_il.ImageSize.Width * 2, _il.ImageSize.Height * 2);
            }
            _demotywatoryService = new DemotywatoryService();
            _demotywatory = new List<Demotywator>();
            // Restores the stored cache-location choice into the two menu checks, which act as a
            // radio pair.
            bool cacheOnCard = SettingsHelper.GetBoolean(SettingsHelper.Keys.CacheOnCard);
            if (cacheOnCard)
            {
                _miCacheOnDevice.Checked = false;
                _miCacheOnCard.Checked = true;
            }
            else
            {
                _miCacheOnDevice.Checked = true;
                _miCacheOnCard.Checked = false;
            }
        }

        #endregion

        private void Main_Load(object sender, EventArgs e)
        {
            DownloadInvoke();
        }

        /// <summary>
        /// Pobiera nowe demotywatory.
        /// </summary>
        private void DownloadInvoke()
        {
            // Only one worker is tracked; a running fetch is aborted before a new one starts, and
            // an abort failure is only logged.
            if (_thread != null)
            {
                try
                {
                    _thread.Abort();
                    _thread = null;
                }
                catch (Exception exception)
                {
                    Debug.WriteLine(exception.Message);
                }
            }
            _thread = new Thread(this.Download);
            // A background thread does not keep the process alive after the form closes.
            _thread.IsBackground = true;
            _thread.Start();
        }

        /// <summary>
        /// Pobiera nowe demotywatory.
        /// </summary>
        private void Download()
        {
            // This runs on the worker thread, so every control change below is posted to the UI
            // thread through BeginInvoke.
            _downloading = true;
            Action<bool> actionEnableDownload = this.EnableDownload;
            this.BeginInvoke(actionEnableDownload, new object[] { false });
            Action<Cursor> actionCursor = this.CursorCurrent;
            this.BeginInvoke(actionCursor, new object[] { Cursors.WaitCursor });
            int pageIndex;
            // Example: after the first page the list holds 10 items plus the sentinel, so 11 / 10
            // + 1 gives page 2; with 20 items plus the sentinel it gives page 3.
            if (_refreshing)
                pageIndex = Main.FirstPage;
            else pageIndex = _demotywatory.Count / Main.PageSize + 1;
            // A null result is treated as a download failure and leaves the list untouched.
            List<Demotywator> demotywatory = _demotywatoryService.GetMain(pageIndex);
            if (demotywatory != null)
            {
                // An empty page changes nothing, so the sentinel stays where it was, and the list
                // is still redrawn.
                if (demotywatory.Count > 0)
                {
                    // The sentinel is taken out first so new items land before it, and it is
                    // re-added once at the end.
                    _demotywatory.Remove(Main.DemotywatorEmpty);
                    if (_refreshing)
                    {
                        // Walking backwards with Insert(0) keeps the page order at the top: for
                        // page [a, b, c], c goes in first, then b, then a. Items already in the
                        // list, as judged by List.Contains, are skipped.
                        for (int index = demotywatory.Count - 1; index >= 0; index--)
                        {
                            if (!_demotywatory.Contains(demotywatory[index]))
                                _demotywatory.Insert(0, demotywatory[index]);
                        }
                    }
                    else
                    {
                        // A later page is appended in its own order, again skipping items already
                        // present.
                        for (int index = 0; index < demotywatory.Count; index++)
                        {
                            if (!_demotywatory.Contains(demotywatory[index]))
                                _demotywatory.Add(demotywatory[index]);
                        }
                    }
                    _demotywatory.Add(Main.DemotywatorEmpty);
                }
                Action<Cursor> actionCursorUnlock = this.CursorCurrent;
                this.BeginInvoke(actionCursorUnlock, new object[] { Cursors.Default });
                Action actionFillList = this.FillList;
                this.BeginInvoke(actionFillList);
            }
            else
            {
                Action<Cursor> actionCursorUnlock = this.CursorCurrent;
                this.BeginInvoke(actionCursorUnlock, new object[] { Cursors.Default });
                Action actionShowDownloadWarning = this.ShowDownloadWarning;
                this.BeginInvoke(actionShowDownloadWarning);
            }
            // Refresh is re-enabled only after the list has been rebuilt or the warning has been
            // queued.
            this.BeginInvoke(actionEnableDownload, new object[] { true });
            _downloading = false;
        }

        private void EnableDownload(bool enabled)
        {
            _miRefresh.Enabled = enabled;
        }

        private void CursorCurrent(Cursor cursor)
        {
            Cursor.Current = cursor;
        }

        private void ShowDownloadWarning()
        {
            MessageBox.Show("Błąd pobierania.", Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        private void FillList()
        {
            // The focused row index is kept so the same position can be scrolled back into view
            // after the rebuild.
            int current = -1;
            if (_lv.FocusedItem != null)
            {
                current = _lv.FocusedItem.Index;
            }
            _lv.Items.Clear();
            // RemoveAt followed by index-- keeps removing at index 1 until only the placeholder at
            // index 0 is left. For example, 3 images take two removals.
            for (int index = 1; index < _il.Images.Count; index++)
            {
                _il.Images.RemoveAt(index--);
            }
            foreach (Demotywator demotywator in _demotywatory)
            {
                ListViewItem lvi = new ListViewItem(demotywator.Title);
                lvi.Tag = demotywator;
                lvi.ImageIndex = 0;
                if (demotywator.PictureThumb != null)
                {
                    // Thumbnails are looked up in the cache by the file-name part of their URI, so
                    // an item whose thumbnail is not cached keeps the placeholder.
                    Image thumb = CacheManager.Common.Get(Path.GetFileName(demotywator.PictureThumb.AbsoluteUri));
                    if (thumb != null)
                    {
                        _il.Images.Add(thumb);
                        lvi.ImageIndex = _il.Images.Count - 1;
                    }
                }
                _lv.Items.Add(lvi);
            }
            if (current != -1)
            {
                // The old index may not exist in the rebuilt list; any exception is only written
                // to debug output.
                try
                {
                    _lv.EnsureVisible(current);
                }
                catch (Exception exception)
                {
                    Debug.WriteLine(exception.Message);
                }
            }
        }

        /// <summary>
        /// Runs after the viewer dialog closes and fills in thumbnails that have reached the cache
        /// since the last rebuild. Only rows still showing the placeholder are looked up, and the
        /// sentinel row is skipped.
        /// </summary>
        private void ReloadImages()
        {
            foreach (ListViewItem item in _lv.Items)
            {
                if (item.ImageIndex != 0)
                    continue;
                if (item.Tag == Main.DemotywatorEmpty || ((Demotywator)item.Tag).PictureThumb == null)
                    continue;
                Image thumb = CacheManager.Common.Get(Path.GetFileName(((Demotywator)item.Tag).PictureThumb.AbsoluteUri));
                if (thumb != null)
                {
                    _il.Images.Add(thumb);
                    // Added images stay in the image list until the next FillList clears
                    // everything after index 0.
                    item.ImageIndex = _il.Images.Count - 1;
                }
            }
        }

        private void _miAbout_Click(object sender, EventArgs e)
        {
            using (About about = new About())
            {
                Extensions.ShowDialog(about, this);
            }
        }

        private void _miExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void _miShow_Click(object sender, EventArgs e)
        {
            ItemActivated();
        }

        /// <summary>
        /// The first selected row decides what happens: the sentinel fetches the next page, and any
        /// other item opens modally in the viewer.
        /// </summary>
        private void ItemActivated()
        {
            if (_lv.SelectedIndices.Count == 0)
                return;
            if (_downloading)
                return;
            ListViewItem lvi = _lv.Items[_lv.SelectedIndices[0]];
            if (lvi.Tag == Main.DemotywatorEmpty)
            {
                // Clearing the flag makes Download compute the next page number and append the
                // results instead of prepending.
                _refreshing = false;
                DownloadInvoke();
            }
            else if (lvi.Tag is Demotywator)
            {
                using (View view = new View((Demotywator)lvi.Tag))
                {
                    Extensions.ShowDialog(view, this);
                }
                ReloadImages();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // The check covers a resize that arrives before the designer code has created the
            // column. The width is 90% of the screen's working area, not of the form.
            if (_chTitle != null)
                _chTitle.Width = (int)(Screen.PrimaryScreen.WorkingArea.Width * 0.9);
            base.OnResize(e);
        }

        private void _miClearCache_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Clearing runs synchronously on the UI thread, with the wait cursor shown meanwhile.
            CacheManager.Common.Clear();
            Cursor.Current = Cursors.Default;
        }

        private void _miRefresh_Click(object sender, EventArgs e)
        {
            _refreshing = true;
            DownloadInvoke();
        }

        private void _miRandom_Click(object sender, EventArgs e)
        {
            // Random resolves to a dialog type in this namespace, because the C# compiler prefers
            // it over System.Random imported by the using directive.
            using (Random random = new Random())
            {
                Extensions.ShowDialog(random, this);
            }
        }

        private void _lv_SelectedIndexChanged(object sender, EventArgs e)
        {
            _miShow.Enabled = (_lv.SelectedIndices.Count > 0);
            if (_lv.SelectedIndices.Count == 0)
            {
                _miShow.Text = "Pokaż";
                return;
            }
            // The soft key reads 'more' when the sentinel row is selected, matching what
            // activating it will do.
            _miShow.Text = _lv.Items[_lv.SelectedIndices[0]].Tag == Main.DemotywatorEmpty ? "Więcej..." : "Pokaż";
        }

        private void _lv_ItemActivate(object sender, EventArgs e)
        {
            ItemActivated();
        }

        private void _miCacheOnDevice_Click(object sender, EventArgs e)
        {
            // Clicking the option that is already checked changes nothing and writes nothing to
            // the registry.
            if (_miCacheOnDevice.Checked)
                return;
            _miCacheOnDevice.Checked = true;
            _miCacheOnCard.Checked = false;
            SettingsHelper.Set(PocketDemotywatory.SettingsHelper.Keys.CacheOnCard, false);
        }

        private void _miCacheOnCard_Click(object sender, EventArgs e)
        {
            if (_miCacheOnCard.Checked)
                return;
            _miCacheOnCard.Checked = true;
            _miCacheOnDevice.Checked = false;
            // Only the flag is stored here.
            SettingsHelper.Set(PocketDemotywatory.SettingsHelper.Keys.CacheOnCard, true);
        }

        /// <summary> 
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli należy usunąć zarządzane zasoby; Wpp. false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The worker is aborted so it cannot post BeginInvoke calls to a form that has
                // been disposed.
                if (_thread != null)
                {
                    try
                    {
                        _thread.Abort();
                        _thread = null;
                    }
                    catch (Exception exception)
                    {
                        Debug.WriteLine(exception.Message);
                    }
                }
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy Windows

        /// <summary> 
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
        /// jej zawartość w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this._mm = new System.Windows.Forms.MainMenu();
            this._miShow = new System.Windows.Forms.MenuItem();
            this._miMenu = new System.Windows.Forms.MenuItem();
            this._miRefresh = new System.Windows.Forms.MenuItem();
            this._miRandom = new System.Windows.Forms.MenuItem();
            this._miSep1 = new System.Windows.Forms.MenuItem();
            this._miCacheOnDevice = new System.Windows.Forms.MenuItem();
            this._miCacheOnCard = new System.Windows.Forms.MenuItem();
            this._miClearCache = new System.Windows.Forms.MenuItem();
            this._miSep2 = new System.Windows.Forms.MenuItem();
            this._miAbout = new System.Windows.Forms.MenuItem();
            this._miSep3 = new System.Windows.Forms.MenuItem();
            this._miExit = new System.Windows.Forms.MenuItem();
            this._lv = new System.Windows.Forms.ListView();
            this._chTitle = new System.Windows.Forms.ColumnHeader();
            this._il = new System.Windows.Forms.ImageList();
            this._miSep4 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // _mm
            // 
            this._mm.MenuItems.Add(this._miShow);
            this._mm.MenuItems.Add(this._miMenu);
            // 
            // _miShow
            // 
            this._miShow.Enabled = false;
            this._miShow.Text = "Pokaż";
            this._miShow.Click += new System.EventHandler(this._miShow_Click);
            // 
            // _miMenu
            // 
            this._miMenu.MenuItems.Add(this._miRefresh);
            this._miMenu.MenuItems.Add(this._miSep1);
            this._miMenu.MenuItems.Add(this._miRandom);
            this._miMenu.MenuItems.Add(this._miSep2);
            this._miMenu.MenuItems.Add(this._miCacheOnDevice);
            this._miMenu.MenuItems.Add(this._miCacheOnCard);
            this._miMenu.MenuItems.Add(this._miClearCache);
            this._miMenu.MenuItems.Add(this._miSep3);
            this._miMenu.MenuItems.Add(this._miAbout);
            this._miMenu.MenuItems.Add(this._miSep4);
            this._miMenu.MenuItems.Add(this._miExit);
            this._miMenu.Text = "Menu";
            // 
            // _miRefresh
            // 
            this._miRefresh.Text = "Odśwież";
            this._miRefresh.Click += new System.EventHandler(this._miRefresh_Click);
            // 
            // _miRandom
            // 
            this._miRandom.Text = "Losuj";
            this._miRandom.Click += new System.EventHandler(this._miRandom_Click);
            // 
            // _miSep1
            // 
            this._miSep1.Text = "-";
            // 
            // _miCacheOnDevice
            // 
            this._miCacheOnDevice.Checked = true;
            this._miCacheOnDevice.Text = "Cache na urządzeniu";
            this._miCacheOnDevice.Click += new System.EventHandler(this._miCacheOnDevice_Click);
            // 
            // _miCacheOnCard
            // 
            this._miCacheOnCard.Text = "Cache na karcie";
            this._miCacheOnCard.Click += new System.EventHandler(this._miCacheOnCard_Click);
            // 
            // _miClearCache
            // 
            this._miClearCache.Text = "Wyczyść cache";
            this._miClearCache.Click += new System.EventHandler(this._miClearCache_Click);
            // 
            // _miSep2
            // 
            this._miSep2.Text = "-";
            // 
            // _miAbout
            // 
            this._miAbout.Text = "Informacje...";
            this._miAbout.Click += new System.EventHandler(this._miAbout_Click);
            // 
            // _miSep3
            // 
            this._miSep3.Text = "-";
            // 
            // _miExit
            // 
            this._miExit.Text = "Zamknij";
            this._miExit.Click += new System.EventHandler(this._miExit_Click);
            // 
            // _lv
            // 
            this._lv.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this._lv.BackColor = System.Drawing.Color.Black;
            this._lv.Columns.Add(this._chTitle);
            this._lv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lv.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this._lv.ForeColor = System.Drawing.Color.White;
            this._lv.FullRowSelect = true;
            this._lv.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._lv.Location = new System.Drawing.Point(0, 0);
            this._lv.Name = "_lv";
            this._lv.Size = new System.Drawing.Size(240, 268);
            this._lv.SmallImageList = this._il;
            this._lv.TabIndex = 0;
            this._lv.View = System.Windows.Forms.View.Details;
            this._lv.ItemActivate += new System.EventHandler(this._lv_ItemActivate);
            this._lv.SelectedIndexChanged += new System.EventHandler(this._lv_SelectedIndexChanged);
            // 
            // _chTitle
            // 
            this._chTitle.Text = "";
            this._chTitle.Width = 200;
            // 
            // _il
            // 
            this._il.ImageSize = new System.Drawing.Size(32, 32);
            this._il.Images.Clear();
            this._il.Images.Add((System.Drawing.Image)(resources.GetObject("resource")));
            // 
            // _miSep4
            // 
            this._miSep4.Text = "-";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this._lv);
            this.ForeColor = System.Drawing.Color.White;
            this.Menu = this._mm;
            this.Name = "Main";
            this.Text = "Pocket Demotywatory";
            this.Load += new System.EventHandler(this.Main_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
