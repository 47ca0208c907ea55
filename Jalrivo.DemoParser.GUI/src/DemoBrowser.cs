/*
 * The browser's left side: a menu, a navigation bar (back, forward, up, drive box, path box and
 * search box) and the list of one folder. Every supported recording in the folder becomes a row:
 * its header is parsed and analysed, wrapped in a GUIDemo and shown as a ListViewItemEx that the
 * demo keeps as its ListViewItem. Folder rows and a "Parent Directory" row come first. A click on a
 * recording raises DemoSelected, a double-click raises DemoDoubleClicked, and both are static so
 * GUIManager can listen before the frame has loaded. The parser and the database exist only after
 * Program has created the Manager, so nothing touches them before OnLoad.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Jalrivo.Gaming.Decoder;
using Microsoft.Win32;

namespace Jalrivo.DemoParser.GUI
{
    public partial class DemoBrowser : UserControl
    {
        #region Delegates and Events

        public delegate void BrowserInitializedDelegate(DemoBrowser browser);

        public delegate void DemoEventHandler(IDemo demo);

        public delegate void ColumnsChangedHandler();

        /// <summary>
        /// Raised once from OnLoad, after the first folder has been listed.
        /// </summary>
        public static event BrowserInitializedDelegate DemoBrowserInitialized;

        /// <summary>
        /// Raised on the UI thread when a recording row is selected.
        /// </summary>
        public static event DemoEventHandler DemoSelected;

        /// <summary>
        /// Raised when a recording row is double-clicked (or activated with Enter).
        /// </summary>
        public static event DemoEventHandler DemoDoubleClicked;

        /// <summary>
        /// Raised after Columns has been rebuilt; every ListViewItemEx rebuilds its cells on it.
        /// </summary>
        public static event ColumnsChangedHandler ColumnsChanged;

        #endregion Delegates and Events

        #region Properties

        /// <summary>
        /// Every column of the list, keyed by its header text. The main column comes first, and
        /// the list view shows the main column and the visible ones in this order; search-only
        /// columns are not shown but the search box looks into them.
        /// </summary>
        public static Dictionary<string, ListViewColumnEx> Columns { get; private set; }

        public bool AllowDirChange { get; set; }

        #endregion Properties

        #region Fields

        private const string ParentDirectory = "Parent Directory";

        private const string LastDirectoryKey = "LastDirectory";

        private RegistryManager _registry = new RegistryManager(@"Software\Ultraviolet\DemoParser", Registry.CurrentUser);

        private DirectoryInfo _currentDirectory;

        private List<DirectoryInfo> _history = new List<DirectoryInfo>();

        private int _historyIndex = -1;

        /// <summary>
        /// All rows of the current folder; the list view shows those that pass the filters.
        /// </summary>
        private List<ListViewItemEx> _items = new List<ListViewItemEx>();

        /// <summary>
        /// The MD5 hashes the last database search returned; null shows every recording.
        /// </summary>
        private List<string> _searchResult;

        #endregion Fields

        public DemoBrowser()
        {
            this.InitializeComponent();

            // Fixed image slots that ListViewItemEx.DoUpdate relies on; shell icons follow them.
            this.imgDemos.Images.Add(Properties.Resources.folder_next);
            this.imgDemos.Images.Add(Properties.Resources.cancel);
            this.imgDemos.Images.Add(System.Drawing.SystemIcons.Warning);
            this.imgDemos.Images.Add(Properties.Resources.remove);

            this.InitColumns();
        }

        #region Columns

        private void InitColumns()
        {
            Columns = new Dictionary<string, ListViewColumnEx>();

            this.AddColumn("Demo Name", 200, "Name", false).IsMainColumn = true;
            this.AddColumn("Map", 90, "MapName", false);
            this.AddColumn("Server", 150, "ServerName", false);
            this.AddColumn("Client", 100, "ClientName", false);
            this.AddColumn("Players", 50, "PlayerCount", false);
            this.AddColumn("Team Tags", 120, "TeamTags", false);
            this.AddColumn("Demo Length", 85, "DemoLength", false);
            this.AddColumn("Game", 130, "GameType", false);
            this.AddColumn("Server Config", 100, "ServerConfig", true);
            this.AddColumn("Player Names", 100, "DemoPlayers", true);
            this.AddColumn("Chat", 100, "DemoChat", true);

            // The position in the list view is the sub-item index ListViewItemEx writes to, so
            // the columns go in exactly in the order of Columns.Values.
            this.lstDemos.Columns.Clear();
            foreach (ListViewColumnEx col in Columns.Values)
            {
                if (col.IsMainColumn || col.Visible)
                {
                    this.lstDemos.Columns.Add(col);
                }
            }

            if (ColumnsChanged != null)
            {
                ColumnsChanged();
            }
        }

        private ListViewColumnEx AddColumn(string text, int width, string property, bool isOnlySearchColumn)
        {
            ListViewColumnEx col = new ListViewColumnEx(text, width, typeof(GUIDemo).GetProperty(property), isOnlySearchColumn);
            col.Visible = !isOnlySearchColumn;
            Columns.Add(text, col);
            return col;
        }

        #endregion Columns

        #region Navigation

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.cmbDrive.BuildDriveList();

            // Starts in the folder of the last session, or else in the program's folder.
            string lastDirectory = this._registry.GetStringValue(LastDirectoryKey);
            if (lastDirectory != null && Directory.Exists(lastDirectory))
            {
                this.Navigate(new DirectoryInfo(lastDirectory));
            }
            else
            {
                this.Navigate(new DirectoryInfo(Application.StartupPath));
            }

            if (DemoBrowserInitialized != null)
            {
                DemoBrowserInitialized(this);
            }
        }

        /// <summary>
        /// Opens a folder as a new step in the history; later steps are dropped.
        /// </summary>
        private void Navigate(DirectoryInfo directory)
        {
            if (!this.ChangeDirectory(directory))
            {
                return;
            }

            this._history.RemoveRange(this._historyIndex + 1, this._history.Count - this._historyIndex - 1);
            this._history.Add(directory);
            this._historyIndex = this._history.Count - 1;
            this.UpdateButtons();
        }

        /// <summary>
        /// Lists a folder; the current folder stays when the new one can't be read.
        /// </summary>
        private bool ChangeDirectory(DirectoryInfo directory)
        {
            DirectoryInfo[] directories;
            FileInfo[] files;

            try
            {
                directories = directory.GetDirectories();
                files = directory.GetFiles();
            }
            catch (Exception ex)
            {
                GUIManager.SetStatusmessage(ex.Message, true);
                this.txtPath.Text = this._currentDirectory == null ? string.Empty : this._currentDirectory.FullName;
                return false;
            }

            this._currentDirectory = directory;
            this.txtPath.Text = directory.FullName;

            // Set after the current folder, so the DriveChanged it may raise finds the drive
            // already current.
            this.cmbDrive.SelectedDrive = directory.Root;

            Array.Sort(directories, delegate(DirectoryInfo a, DirectoryInfo b) { return string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase); });
            Array.Sort(files, delegate(FileInfo a, FileInfo b) { return string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase); });

            // The rows of the folder before go, and with them their ColumnsChanged handlers.
            this._items.Clear();
            ColumnsChanged = null;
            this._searchResult = null;

            if (directory.Parent != null)
            {
                this._items.Add(new ListViewItemEx(new GUIDemo(ParentDirectory, true), 0));
            }

            foreach (DirectoryInfo dir in directories)
            {
                this._items.Add(new ListViewItemEx(new GUIDemo(dir.FullName, true), 0));
            }

            foreach (FileInfo file in files)
            {
                Demo demo = new Demo(file.FullName);
                if (!demo.IsSupported)
                {
                    continue;
                }

                Manager.Parser.ParseDemoHeader(demo);
                Manager.Parser.AnalyseDemo(demo);

                ListViewItemEx item = new ListViewItemEx(new GUIDemo(demo), GUITools.GetIconInfo(file.FullName, this.imgDemos));
                demo.ListViewItem = item;
                this._items.Add(item);
            }

            this.ShowItems();
            return true;
        }

        private void UpdateButtons()
        {
            this.btnBack.Enabled = this._historyIndex > 0;
            this.btnForward.Enabled = this._historyIndex < this._history.Count - 1;
            this.btnUp.Enabled = this._currentDirectory.Parent != null;
        }

        private void GoUp()
        {
            if (this._currentDirectory.Parent != null)
            {
                this.Navigate(this._currentDirectory.Parent);
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            if (this._historyIndex > 0 && this.ChangeDirectory(this._history[this._historyIndex - 1]))
            {
                this._historyIndex--;
            }
            this.UpdateButtons();
        }

        private void btnForward_Click(object sender, EventArgs e)
        {
            if (this._historyIndex < this._history.Count - 1 && this.ChangeDirectory(this._history[this._historyIndex + 1]))
            {
                this._historyIndex++;
            }
            this.UpdateButtons();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            this.GoUp();
        }

        private void cmbDrive_DriveChanged(DirectoryInfo directory)
        {
            if (this._currentDirectory != null && this._currentDirectory.Root.FullName.Equals(directory.FullName))
            {
                return;
            }

            this.Navigate(directory);
        }

        private void txtPath_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
            {
                return;
            }

            e.SuppressKeyPress = true;

            string path = this.txtPath.Text.Trim();
            if (!Directory.Exists(path))
            {
                GUIManager.SetStatusmessage("Directory not found: " + path, true);
                this.txtPath.Text = this._currentDirectory.FullName;
                return;
            }

            DirectoryInfo directory = new DirectoryInfo(path);

            // Enter on the current folder lists it again, which also ends a database search.
            if (directory.FullName.TrimEnd(Path.DirectorySeparatorChar).Equals(this._currentDirectory.FullName.TrimEnd(Path.DirectorySeparatorChar)))
            {
                this.ChangeDirectory(this._currentDirectory);
                return;
            }

            this.Navigate(directory);
        }

        #endregion Navigation

        #region Rows

        /// <summary>
        /// Shows the folder rows and the recordings that pass the search box and the last
        /// database search.
        /// </summary>
        private void ShowItems()
        {
            string text = this.txtSearch.Text.Trim();

            this.lstDemos.BeginUpdate();
            this.lstDemos.Items.Clear();

            foreach (ListViewItemEx item in this._items)
            {
                if (item.IsDirectoryItem || this.Matches(item, text))
                {
                    this.lstDemos.Items.Add(item);
                }
            }

            this.lstDemos.EndUpdate();
        }

        private bool Matches(ListViewItemEx item, string text)
        {
            if (this._searchResult != null && !this._searchResult.Contains(item.Demo.Demo.MD5Hash))
            {
                return false;
            }

            if (text.Length == 0)
            {
                return true;
            }

            foreach (ListViewColumnEx col in Columns.Values)
            {
                object value = col.Property.GetValue(item.Demo, null);
                if (value != null && value.ToString().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }
            }

            return false;
        }

        private IDemo SelectedDemo
        {
            get
            {
                if (this.lstDemos.SelectedItems.Count != 1)
                {
                    return null;
                }

                ListViewItemEx item = (ListViewItemEx)this.lstDemos.SelectedItems[0];
                return item.IsDirectoryItem ? null : item.Demo.Demo;
            }
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            this.ShowItems();
        }

        private void lstDemos_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            ListViewItemEx item = (ListViewItemEx)e.Item;
            if (!e.IsSelected || item.IsDirectoryItem)
            {
                return;
            }

            if (DemoSelected != null)
            {
                DemoSelected(item.Demo.Demo);
            }
        }

        private void lstDemos_ItemActivate(object sender, EventArgs e)
        {
            if (this.lstDemos.SelectedItems.Count != 1)
            {
                return;
            }

            ListViewItemEx item = (ListViewItemEx)this.lstDemos.SelectedItems[0];

            if (item.IsDirectoryItem)
            {
                // The "Parent Directory" row has no path of its own.
                if (string.IsNullOrEmpty(item.Demo.FullName))
                {
                    this.GoUp();
                }
                else
                {
                    this.Navigate(new DirectoryInfo(item.Demo.FullName));
                }
                return;
            }

            if (DemoDoubleClicked != null)
            {
                DemoDoubleClicked(item.Demo.Demo);
            }
        }

        #endregion Rows

        #region Menu

        private void playToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IDemo demo = this.SelectedDemo;
            if (demo == null)
            {
                return;
            }

            GUIManager.Games[demo.DemoType].PlayDemo(demo);
        }

        private void searchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SearchWindow window = new SearchWindow(this.SearchQueryReceived);
            window.Show(this.ParentForm);
        }

        /// <summary>
        /// Runs the search window's query against the cache and shows the recordings of this
        /// folder whose MD5 hash is among the returned demoID values.
        /// </summary>
        private void SearchQueryReceived(string query)
        {
            List<string> result = new List<string>();

            using (System.Data.IDataReader reader = Manager.SQLManager.ExecuteReader(query))
            {
                if (reader == null)
                {
                    GUIManager.SetStatusmessage("The search query failed", true);
                    return;
                }

                // GetString: the Popup, Player and ServerCommand tables declare demoID as integer,
                // so GetValue would turn the stored MD5 text into a number.
                int demoID = reader.GetOrdinal("demoID");
                while (reader.Read())
                {
                    result.Add(reader.GetString(demoID));
                }
            }

            foreach (ListViewItemEx item in this._items)
            {
                if (!item.IsDirectoryItem && string.IsNullOrEmpty(item.Demo.Demo.MD5Hash))
                {
                    item.Demo.Demo.MD5Hash = Library.ComputeMD5Hash(item.Demo.Demo.DemoFullPath);
                }
            }

            this._searchResult = result;
            this.ShowItems();

            GUIManager.SetStatusmessage(string.Format("Search found {0} demo(s) in the database", result.Count), false);
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateUtility.CheckForUpdate();
        }

        #endregion Menu

        /// <summary>
        /// Shutdown hook: remembers the current folder for the next start.
        /// </summary>
        public void Closing()
        {
            if (this._currentDirectory != null)
            {
                this._registry.SetStringValue(LastDirectoryKey, this._currentDirectory.FullName);
            }
        }
    }
}
