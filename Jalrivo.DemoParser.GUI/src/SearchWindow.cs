/*
 * Lets the user pick a preset SQL query from a drop-down or write one, then hands the query text
 * unchanged to the callback given at construction. The constructor fills the Queries dictionary
 * and the combo box from the same keys, so every listed description maps back to its SQL. Choosing
 * a preset overwrites whatever is in the text box. Upper-case words such as ATTACKER, PLAYER and
 * CHAT stay in the text as typed, and nothing here replaces them before the search runs.
 */
namespace Jalrivo.DemoParser.GUI
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Search Window
    /// </summary>
    public partial class SearchWindow : Form
    {
        /// <summary>
        /// The on respond
        /// </summary>
        private ReceivedQueryString _fkt;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchWindow"/> class.
        /// </summary>
        /// <param name="fkt">The on respond.</param>
        public SearchWindow(ReceivedQueryString fkt)
        {
            InitializeComponent();

            // Kept for the search button. If it is null, clicking search does nothing.
            this._fkt = fkt;

            // Dictionary.Add throws on a duplicate key, so each description here must be unique.
            Queries.Add("Find all demos where a knife was used to kill somebody", "SELECT DISTINCT demoID FROM Popup WHERE `weapon` = 6");
            Queries.Add("Find all demos where ATTACKER was the attacker and the weapon was either MP40 or Thompson", "SELECT DISTINCT demoID FROM Popup WHERE `weapon` IN (9,10) AND `attackerName` LIKE '%ATTACKER%'");
            Queries.Add("Find all demos where ATTACKER was the attacker OR victim and the weapon was either MP40 or Thompson", "SELECT DISTINCT demoID FROM Popup WHERE `weapon` IN (9,10) AND (`attackerName` LIKE '%ATTACKER%' OR `targetName` LIKE '%ATTACKER%')");
            Queries.Add("Find all demos where PLAYER was playing", "SELECT DISTINCT demoID FROM Player WHERE `cleanName` LIKE '%PLAYER%'");
            Queries.Add("Find all demos where PLAYER was chatting \"CHAT\"", "SELECT DISTINCT demoID FROM ServerCommand WHERE `name` LIKE '%PLAYER%' AND `message` LIKE '%CHAT%'");

            // Each item's text is the exact key that is looked up again on selection.
            foreach (string key in Queries.Keys)
            {
                cmbGame.Items.Add(key);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnSearch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (_fkt != null)
            {
                // The text is passed as it stands, including any edits made after a preset was
                // chosen.
                _fkt(txtSearchQuery.Text);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cmbGame control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cmbGame_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The lookup goes by item text. The combo box is a drop-down list filled only from
            // Queries, so the text is always one of the keys added in the constructor.
            txtSearchQuery.Text = Queries[cmbGame.SelectedItem.ToString()];
        }
    }
}
