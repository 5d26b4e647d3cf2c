/*
 * Lets the user walk the folder tree from the root and pick one file that matches a chosen filter.
 * ShowDialog turns Filter into combo box entries and selects the first, and the combo box's
 * selection handler fills the list. FillList rebuilds the list view from _currentFolder.
 * Activating a row or the up menu changes that folder and refills the list, while activating a
 * file sets FileName and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Linq;

namespace Belvovik.WindowsMobile.Forms
{
    public partial class OpenFileDialog : Form
    {
        #region TypeEntry

        /// <summary>
        /// A binding row for the type combo box: Text is the shown label and Value holds the
        /// semicolon-separated file patterns.
        /// </summary>
        class TypeEntry
        {
            string _text;
            string _value;

            public string Text
            {
                get { return _text; }
                set { _text = value; }
            }

            public string Value
            {
                get { return _value; }
                set { _value = value; }
            }
        }

        #endregion

        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public OpenFileDialog()
        {
            InitializeComponent();

            // Browsing starts at the root, and _currentFolder always ends with a separator, so
            // entry names can be appended directly.
            _currentFolder = Path.DirectorySeparatorChar.ToString();
        }

        public new DialogResult ShowDialog()
        {
            List<TypeEntry> itemsCB = new List<TypeEntry>();
            // Filter holds label|patterns pairs, and filters[i + 1] is read for each label, so the
            // part count must be even; "Images|*.jpg;*.png|All|*.*" gives two entries.
            string[] filters = _filter.Split('|');
            for (int i = 0; i < filters.Length; i += 2)
                itemsCB.Add(new TypeEntry { Text = filters[i], Value = filters[i + 1] });
            _cbType.DisplayMember = "Text";
            _cbType.ValueMember = "Value";
            _cbType.DataSource = itemsCB;
            _cbType.SelectedIndex = 0;

            return base.ShowDialog();
        }

        private void _cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillList();
        }

        private void _lv_ItemActivate(object sender, EventArgs e)
        {
            if (_lv.SelectedIndices.Count == 0)
                return;
            ListViewItem lvItem = _lv.Items[_lv.SelectedIndices[0]];

            // The Tag strings set in FillList choose the action: go to the parent, enter a folder,
            // or pick a file.
            if (lvItem.Tag.ToString() == "GoToParentDirectory")
            {
                GoToParentDirectory();
                FillList();     
            }
            else if (lvItem.Tag.ToString() == "Directory")
            {
                _currentFolder += lvItem.Text + Path.DirectorySeparatorChar;
                FillList();
            } else if (lvItem.Tag.ToString() == "File")
            {
                // The trailing separator on _currentFolder makes this a full path.
                _fileName = _currentFolder + lvItem.Text;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        void FillList()
        {
            _lv.Items.Clear();

            // The ".." row is offered only below the root.
            if (_currentFolder != Path.DirectorySeparatorChar.ToString())
                _lv.Items.Add(new ListViewItem(new[] { "..", "", "" }) { ImageIndex = 0, Tag = "GoToParentDirectory" });

            string[] folders = Directory.GetDirectories(_currentFolder);
            folders = folders.OrderBy(d => d).ToArray();
            foreach (string folder in folders)
                _lv.Items.Add(new ListViewItem(new[] { Path.GetFileName(folder), "", "" }) { ImageIndex = 1, Tag = "Directory" });

            // A file matched by several patterns is listed once per match.
            string[] patterns = ((TypeEntry)_cbType.SelectedItem).Value.Split(';');
            List<string> files = new List<string>();
            foreach (string pattern in patterns)
                files.AddRange(Directory.GetFiles(_currentFolder, pattern));
            files = files.OrderBy(f => f).ToList<string>();
            foreach (string file in files)
            {
                FileInfo f = new FileInfo(file);
                // Size is in whole kilobytes by integer division, so 1500 bytes shows "1 kB" and
                // anything under 1024 bytes shows "0 kB".
                _lv.Items.Add(new ListViewItem(new[] { Path.GetFileName(file), f.CreationTime.ToString(), (f.Length / 1024).ToString() + " kB" }) { ImageIndex = ImageIndexFromExtension(file), Tag = "File" });
            }
        }

        int ImageIndexFromExtension(string file)
        {
            string extension = Path.GetExtension(file).ToLower();

            // Lowercasing makes the match case-insensitive; these extensions get image index 2 and
            // all others get 3, while 0 and 1 are used for the parent and folder rows.
            if (extension == ".jpg" || extension == ".bmp" || extension == ".gif" || extension == ".jpeg" || extension == ".jif" ||
                extension == ".jiff" || extension == ".png" || extension == ".tga" || extension == ".tif" || extension == ".tiff")
                return 2;
            else
                return 3;
        }

        void GoToParentDirectory()
        {
            if (_currentFolder == Path.DirectorySeparatorChar.ToString())
                return;
            // Drops the trailing separator, then keeps everything up to and including the previous
            // one: "\Storage\Photos\" becomes "\Storage\Photos" and then "\Storage\", and
            // "\Storage\" becomes "\".
            string parentFolder = _currentFolder.Substring(0, _currentFolder.LastIndexOf(Path.DirectorySeparatorChar));
            _currentFolder = parentFolder.Substring(0, parentFolder.LastIndexOf(Path.DirectorySeparatorChar) + 1);
        }

        private void _miUp_Click(object sender, EventArgs e)
        {
            GoToParentDirectory();
            FillList();     
        }

        private void _miCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        string _filter, _fileName;
        string _currentFolder;
    }
}
