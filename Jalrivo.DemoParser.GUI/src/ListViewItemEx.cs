/*
 * Shows one demo or directory as a row in a list view whose columns come from the shared
 * DemoBrowser.Columns set. Cell text is read by reflection from the property each column names on
 * the wrapped GUIDemo. The row rebuilds itself whenever DemoBrowser raises ColumnsChanged.
 * DoUpdate refreshes the demo, rewrites its length cell and picks a status icon, first moving to
 * the list view's thread when it is called from another thread.
 */
namespace Jalrivo.DemoParser.GUI
{
    using System.Drawing;
    using System.Windows.Forms;

    using Jalrivo.Gaming.Decoder;

    /// <summary>
    /// Item Interface for DemoBrowser
    /// </summary>
    public class ListViewItemEx : ListViewItem, IListViewItem
    {
        /// <summary>
        /// The bold font of the directory rows, one for all of them.
        /// </summary>
        private static readonly Font BoldFont = new Font("Segoe UI", 9f, FontStyle.Bold);

        /// <summary>
        /// Gets the Demo Object associated with this ListViewItem.
        /// </summary>
        /// <value>
        /// The demo.
        /// </value>
        public GUIDemo Demo { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is directory item.
        /// </summary>
        /// <value><c>true</c> if this instance is directory item; otherwise, <c>false</c>.</value>
        public bool IsDirectoryItem { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListViewItemEx"/> class.
        /// </summary>
        /// <param name="item">The demo.</param>
        /// <param name="imgIndex">Index of the img.</param>
        public ListViewItemEx(GUIDemo item, int imgIndex)
        {
            this.Demo = item;
            this.ImageIndex = imgIndex;
            // Needed so that the per-cell ForeColor set in UpdateColumns takes effect instead of
            // the row's own style.
            this.UseItemStyleForSubItems = false;
            this.IsDirectoryItem = item.IsDirectory;

            // ImageIndex is set before this call because UpdateColumns checks it to decide whether
            // a directory row gets the bold font.
            this.UpdateColumns();

            // The handler is attached to a static event; DemoBrowser drops it with the row on its
            // next listing.
            DemoBrowser.ColumnsChanged += DemoBrowser_ColumnsChanged;
        }

        /// <summary>
        /// Does the update.
        /// </summary>
        public void DoUpdate()
        {
            // An item that has not been added to a list view has no columns to update, so it is
            // skipped.
            if (this.ListView == null)
            {
                return;
            }

            // Invoke reruns this same method on the UI thread and blocks until it finishes. The
            // early return stops the rest from running a second time on the calling thread.
            if (this.ListView.InvokeRequired)
            {
                this.ListView.Invoke(new MethodInvoker(this.DoUpdate));
                return;
            }

            this.Demo.UpdateDemo();

            this.UpdateDemoLength(this.Demo.Demo.DemoLength);

            // Gray Icon or warning icon
            if (!this.Demo.Demo.IsSupported)
            {
                // States are tested in priority order: unsupported beats incomplete (cancelled).
                // Only a demo in neither state gets its file-type icon back.
                this.ImageIndex = 1;
            }
            else if (this.Demo.Demo.IsState(DemoState.Canceled))
            {
                this.ImageIndex = 3;
            }
            else
            {
                // Restore normal icon anyway.
                this.ImageIndex = GUITools.GetIconInfo(this.Demo.Demo.DemoFullPath, this.ImageList);
            }
        }

        /// <summary>
        /// Update
        /// </summary>
        public void UpdateDemoLength(string length)
        {
            if (this.ListView == null)
            {
                return;
            }

            // The cell is written only when the named column is shown in this list view, and its
            // position there gives the sub-item index.
            if (this.ListView.Columns.Contains(DemoBrowser.Columns["Demo Length"]))
            {
                this.SubItems[ListView.Columns.IndexOf(DemoBrowser.Columns["Demo Length"])].Text = length;
            }
        }

        /// <summary>
        /// Update
        /// </summary>
        private void UpdateColumns()
        {
            // This can be called before any columns are defined, and then the row is left as it
            // is.
            if (DemoBrowser.Columns == null || this.Demo == null)
            {
                return;
            }

            // The cells are cleared and rebuilt each time so that they follow the current column
            // set.
            this.SubItems.Clear();
            this.Text = string.Empty;

            // Cells are appended in the enumeration order of Columns.Values. Hidden columns that
            // are not the main column add no cell.
            foreach (ListViewColumnEx col in DemoBrowser.Columns.Values)
            {
                if (col.IsMainColumn)
                {
                    // The main column fills the item's own Text, which is its first cell, rather
                    // than a sub-item.
                    this.Text = col.Property.GetValue(this.Demo, null).ToString();
                    ForeColor = SystemColors.ControlText;

                    // Only directory rows that use image 0 are shown in bold.
                    if (this.IsDirectoryItem && this.ImageIndex == 0)
                    {
                        Font = BoldFont;
                    }
                }
                else if (col.Visible)
                {
                    // Directory rows get empty cells so that their columns still line up with the
                    // demo rows.
                    if (!this.Demo.IsDirectory)
                    {
                        string s = string.Empty;

                        // A null property value becomes an empty cell instead of failing on
                        // ToString.
                        if (col.Property.GetValue(this.Demo, null) != null)
                        {
                            s = col.Property.GetValue(this.Demo, null).ToString();
                        }

                        ListViewItem.ListViewSubItem l = this.SubItems.Add(s);
                        l.ForeColor = SystemColors.ControlDarkDark;
                    }
                    else
                    {
                        ListViewItem.ListViewSubItem l = this.SubItems.Add(string.Empty);
                        l.ForeColor = SystemColors.ControlDarkDark;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the ColumnsChanged event of the DemoBrowser control.
        /// </summary>
        private void DemoBrowser_ColumnsChanged()
        {
            this.UpdateColumns();
        }
    }
}
