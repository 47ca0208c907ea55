/*
 * A drop-down list of the machine's drives, each drawn with a shell icon. BuildDriveList fills the
 * list and reports nothing while it runs. After that, a user pick of a different drive raises
 * DriveChanged with that drive's root. Items are ComboBoxItem objects that carry their drive path
 * and list position.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Jalrivo.DemoParser.GUI
{
    [ToolboxBitmap(typeof(ComboBox))]
    public class DriveComboBox : ComboBox
    {
        /// <summary>
        /// Set between OnDropDown and OnDropDownClosed; it picks how OnDrawItem paints the
        /// background.
        /// </summary>
        private bool isDroppedDown;

        public event DirectoryChangedHandler DriveChanged;

        /// <summary>
        /// The setter matches on DirectoryInfo.Name, which for a root is the full root such as
        /// "C:\", compared case-insensitively. It stops at the first match, leaves an already
        /// selected item as it is, and ignores null and unknown drives.
        /// </summary>
        public DirectoryInfo SelectedDrive
        {
            get
            {
                if (base.SelectedIndex != -1)
                {
                    return new DirectoryInfo((this.SelectedItem as ComboBoxItem).ItemValue);
                }
                return null;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                foreach (ComboBoxItem item in this.Items)
                {
                    if (new DirectoryInfo(item.ItemValue).Name.ToLower().Equals(value.Name.ToLower()))
                    {
                        if (this.SelectedIndex == item.ItemIndex) break;
                        this.SelectedIndex = item.ItemIndex;
                        break;
                    }
                }
            }
        }

        public string SelectedDriveName
        {
            get
            {
                if (base.SelectedIndex != -1)
                {
                    return (this.SelectedItem as ComboBoxItem).Text;
                }

                return null;
            }
        }

        private ImageList _imgLst = new ImageList();
        /// <summary>
        /// Last reported drive. It starts at the startup path's root, so picking that drive raises
        /// no DriveChanged.
        /// </summary>
        DirectoryInfo _currentDir = new DirectoryInfo(System.Windows.Forms.Application.StartupPath).Root;
        /// <summary>
        /// Kept false during BuildDriveList so that filling the list and selecting the first item
        /// raise no DriveChanged.
        /// </summary>
        bool _initialized;

        public DriveComboBox()
        {
            _imgLst.ColorDepth = ColorDepth.Depth32Bit;
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            ItemHeight = 17;
        }

        public void BuildDriveList()
        {
            _initialized = false;
            BeginUpdate();
            Items.Clear();
            System.IO.DriveType driveType;
            
            // CD-ROM and removable drives are skipped; every other type is listed.
            foreach (string drive in Environment.GetLogicalDrives())
            {
                driveType = (System.IO.DriveType)ShellAPI.GetDriveType(drive);

                switch (driveType)
                {
                    case System.IO.DriveType.CDRom:
                        continue;
                    case System.IO.DriveType.Removable:
                        continue;
                }

                string DriveName = string.Empty;
                // Adds the drive's icon to _imgLst and returns its index, with the display name in
                // DriveName.
                int imageindex = GUITools.GetIconInfo(drive, _imgLst, out DriveName);
                
                ComboBoxItem cbItem = new ComboBoxItem(DriveName, imageindex);
                cbItem.ItemValue = drive;
                // Stores the position from Items.Add so the SelectedDrive setter can select by it.
                cbItem.ItemIndex = Items.Add(cbItem);
            }

            if (Items.Count != 0)
            {
                SelectedIndex = 0;
            }
            EndUpdate();
            _initialized = true;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The closed box gets a plain white background; the open list uses the system
            // highlight and focus rectangle.
            if (!this.isDroppedDown)
            {
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            }
            else
            {
                e.DrawBackground();
                e.DrawFocusRectangle();
            }

            // A negative index means no item, so the control's Text is drawn after an icon-wide
            // gap.
            if (e.Index < 0)
            {
                e.Graphics.DrawString(this.Text, e.Font, Brushes.Black, e.Bounds.Left + _imgLst.ImageSize.Width, e.Bounds.Top);
            }
            else if (this.Items[e.Index].GetType() == typeof(ComboBoxItem))
            {
                ComboBoxItem item = (ComboBoxItem)this.Items[e.Index];
                if (item.ImageIndex != -1)
                {
                    // Any failure drawing the icon is swallowed, so the text is still drawn.
                    try
                    {
                        _imgLst.Draw(e.Graphics, e.Bounds.Left, e.Bounds.Top, item.ImageIndex);
                    }
                    catch
                    {

                    }
                    // With an icon, text sits 2 pixels right of the image column and 2 pixels
                    // lower.
                    e.Graphics.DrawString(item.Text, e.Font, Brushes.Black, e.Bounds.Left + _imgLst.ImageSize.Width + 2, e.Bounds.Top + 2);
                }
                else
                {
                    e.Graphics.DrawString(item.Text, e.Font, Brushes.Black, e.Bounds.Left + _imgLst.ImageSize.Width + 2, e.Bounds.Top);
                }
            }
            else
            {
                e.Graphics.DrawString(this.Items[e.Index].ToString(), e.Font, Brushes.Black, e.Bounds.Left + _imgLst.ImageSize.Width, e.Bounds.Top);
            }
            base.OnDrawItem(e);
        }

        /// <summary>
        /// Base runs first, so SelectedIndexChanged subscribers see the change before DriveChanged.
        /// Choosing the drive already in _currentDir raises nothing.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!_initialized) return;
            if (_currentDir.Name.Equals(SelectedDrive.Name)) return;
            _currentDir = SelectedDrive;
            if (DriveChanged != null)
                DriveChanged(SelectedDrive);
        }

        protected override void OnDropDown(EventArgs e)
        {
            this.isDroppedDown = true;
            base.OnDropDown(e);
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            this.isDroppedDown = false;
            // Repaints the closed box with the white background once the list closes.
            this.Invalidate();
            base.OnDropDownClosed(e);
        }
    }

    /// <summary>
    /// List entry with display text, shell icon index (-1 draws text with no icon), drive path in
    /// ItemValue and its position in the list.
    /// </summary>
    sealed class ComboBoxItem
    {
        public ComboBoxItem(string Text, int ImageIndex)
        {
            text = Text;
            this.imageindex = ImageIndex;
        }

        private string text;

        private string _itemValue;

        public string ItemValue
        {
            get { return _itemValue; }
            set { _itemValue = value; }
        }

        private int _itemIndex;

        public int ItemIndex
        {
            get { return _itemIndex; }
            set { _itemIndex = value; }
        }

        private Int32 imageindex = -1;

        public Int32 ImageIndex
        {
            get { return this.imageindex; }
            set { this.imageindex = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }
}
