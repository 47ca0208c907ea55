/*
 * A ListView column header that also holds the PropertyInfo it displays, its starting width, and
 * flags for visibility, search-only use and main-column role.
 */
using System.Reflection;
using System.Windows.Forms;

namespace Jalrivo.DemoParser.GUI
{
    public class ListViewColumnEx : ColumnHeader
    {
        public ListViewColumnEx(string text, int width, PropertyInfo property, bool isOnlySearchColumn)
        {
            this.Text = text;
            this.Width = width;
            // Width can change later, so the constructor's width is also kept separately here.
            this.InitialWidth = width;
            this.Property = property;
            this.IsOnlySearchColumn = isOnlySearchColumn;
        }
        #region Properties

        public bool Visible { get; set; }
        public bool IsOnlySearchColumn { get; set; }
        public bool IsMainColumn { get; set; }

        public PropertyInfo Property { get; set; }
        #endregion

        public int InitialWidth { get; set; }
    }
}
