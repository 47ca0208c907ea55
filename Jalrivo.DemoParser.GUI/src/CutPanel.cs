/*
 * Edits the cut and export settings of the current demo and starts a cut. InitPanel fills the
 * start and end fields from the demo's frame count or saved settings. OnUpdate reloads the player
 * list, flag check boxes, cut type and output name while _initializing makes the edit handlers
 * ignore those programmatic changes. Check boxes in the messages, events and ETPro groups whose
 * Name matches an EditFlags member toggle bits in _flags, and the obituary controls write straight
 * to the chosen IPlayer. btnCut_Click validates the range, opens the output file and copies _flags
 * into Demo.ExportSettings before handing the demo to Manager.Parser.CutDemo.
 */
using Jalrivo.Gaming.Decoder;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Jalrivo.DemoParser.GUI
{
    public partial class CutPanel : BasePanel
    {
        #region private vars

        /// <summary>
        /// While true, the edit handlers return at once, so values the panel sets itself are not
        /// taken as user edits; the constructor, InitPanel and OnUpdate set it around their
        /// loading.
        /// </summary>
        bool _initializing;
        /// <summary>
        /// Working copy of the export flags: copied from Demo.ExportSettings at the end of
        /// OnUpdate, toggled by the flag check boxes and obituary links, and written back only when
        /// btnCut_Click starts a cut.
        /// </summary>
        EditFlags _flags;
        public CueComboBox cmbType;
        private Label label3;
        public TextBox txtStartTime;
        public TextBox txtEndTime;
        private Label label1;
        private Label label2;
        private Label lblDemoExportName;
        private CheckBox Remove_PickupMessages;
        private CheckBox chkCutSettingsChkAll;
        private CheckBox Remove_ServerMessages;
        private CheckBox Remove_DisConnectMessages;
        private CheckBox Remove_ConnectMessages;
        private CheckBox Remove_ChatMessages;
        private CheckBox Remove_ScreenShake;
        private CueComboBox cmbPlayers;
        private CheckBox chkShowTeamKills;
        private CheckBox chkShowSelfkills;
        private TextBox txtReplaceName;
        private CheckBox chkShowPopup;
        private Label label5;
        private CheckBox chkReplaceName;
        private CheckBox Remove_EtproSatchelMessages;
        private CheckBox Remove_EtproReviveMessages;
        private CheckBox Remove_EtproDynamitePopups;
        private CheckBox chkRemETProChkAll;
        private CheckBox Remove_EtproConstructionMessages;
        private CheckBox Remove_EtproObjectivePopups;
        private CheckBox Remove_EtproDynamiteMessages;
        private CheckBox Remove_EtproPopups;
        private CheckBox Remove_EtproLandmineMessages;
        private CheckBox Allow_ETPROExport;
        private CheckBox Remove_EtproMessages;
        private CheckBox chkLaunchDemo;
        private Button btnCut;
        private CheckBox chkDefaultSettings;
        private string _saveText = string.Empty;
        private Label lblShowOnlySelfPopups;
        private Label lblShowallObits;
        #endregion private vars

        /// <summary>
        /// Shared by all panels and replaced with a fresh ExportSettings by every constructor;
        /// InitPanel seeds a demo without settings from its flags, and SetCheckBoxes reads it when
        /// chkDefaultSettings is checked.
        /// </summary>
        public static IExportSettings DefaultSettings { get; set; }

        public CutPanel()
        {
            InitializeComponent();
            UpdateIntervall = 100;
            _initializing = true;
            DefaultSettings = new ExportSettings();
            // Connect Checkbox events.

            CreateBoxEvents(grpEtpro.Controls);
            // The obituary group is not wired here; its check boxes keep their own designer
            // handlers, which write to the selected player instead of _flags.
            CreateBoxEvents(grpEvents.Controls);
            CreateBoxEvents(grpMessages.Controls);

            // Start or end edits rebuild the preview name at once; BTextChanged has no
            // _initializing check, so InitPanel's own text assignments refresh the name too.
            txtEndTime.TextChanged += BTextChanged;
            txtStartTime.TextChanged += BTextChanged;

            _initializing = false;
        }

        #region Private Methods
        /// <summary>
        /// Attaches chk_CheckedChanged to every direct CheckBox child, the "Check all" boxes
        /// included; controls nested deeper than one level are not visited.
        /// </summary>
        private void CreateBoxEvents(Control.ControlCollection Controls)
        {
            CheckBox chk;
            foreach (Control ctrl in Controls)
            {
                if (ctrl is CheckBox)
                {
                    chk = ctrl as CheckBox;
                    if (chk != null)
                    {
                        chk.CheckedChanged += chk_CheckedChanged;
                    }
                }
            }

        }
        /// <summary>
        /// Clears each direct CheckBox child, then rechecks it when its Name names an EditFlags
        /// member whose bits are all set in the chosen flags; boxes whose Name matches no member
        /// stay unchecked.
        /// </summary>
        private void SetCheckBoxes(Control.ControlCollection Controls)
        {
            CheckBox chk;
            EditFlags Flag;
            foreach (Control ctrl in Controls)
            {
                if (ctrl is CheckBox)
                {
                    chk = ctrl as CheckBox;
                    if (chk != null)
                    {
                        chk.Checked = false;

                        if (Enum.IsDefined(typeof(EditFlags), chk.Name))
                        {
                            Flag = (EditFlags)Enum.Parse(typeof(EditFlags), chk.Name);
                            // chkDefaultSettings, which the designer leaves hidden, picks the
                            // source: DefaultSettings when checked, otherwise this demo's
                            // settings. Example: flags containing Remove_ChatMessages check the
                            // box named Remove_ChatMessages.
                            if (chkDefaultSettings.Checked)
                                chk.Checked = (DefaultSettings.ExportFlags & Flag) == Flag;
                            else chk.Checked = (Demo.ExportSettings.ExportFlags & Flag) == Flag;
                        }
                    }
                }
            }
        }
        #endregion Private Methods

        #region BasePanel Overrides

        protected override void InitPanel()
        {
            base.InitPanel();
            _initializing = true;

            // A zero frame count is taken as not yet counted, so the parser counts frames before
            // the end field is filled from it.
            if (Demo.FrameCount == 0)
                Manager.Parser.GetDemoFrameCount(Demo);

            // A demo seen for the first time gets new settings seeded with the default flags.
            if (Demo.ExportSettings == null)
            {
                Demo.ExportSettings = new ExportSettings();
                Demo.ExportSettings.ExportFlags = DefaultSettings.ExportFlags;
            }

            txtEndTime.Text = Demo.FrameCount.ToString();
            txtStartTime.Text = "0";

            // A stored start or stop of zero means unset, so the fields keep 0 and the frame
            // count. Example: frame count 5000 with StopTime 0 gives end "5000"; StopTime 1200
            // gives "1200".
            if (Demo.ExportSettings.StopTime != 0)
                txtEndTime.Text = Demo.ExportSettings.StopTime.ToString();

            if (Demo.ExportSettings.StartTime != 0)
                txtStartTime.Text = Demo.ExportSettings.StartTime.ToString();


            _initializing = false;
        }

        /// <summary>
        /// Shows where the cut would be written, using the raw text of the start and end fields as
        /// the name prefix; start "0" and end "5000" give "cut_0-5000_". The label stays empty with
        /// no demo or when the game returns no path.
        /// </summary>
        void UpdateExportName()
        {
            lblDemoExportName.Text = "";
            if (Demo == null)
                return;

            BaseGame g = GUIManager.Games[Demo.DemoType];
            FileInfo fi = g.GetCutDemoPath(Demo, "cut_" + txtStartTime.Text + "-" + txtEndTime.Text + "_");
            if (fi == null)
                return;

            // Strips the demo folder's full path, so only the part past it remains when the cut
            // path contains it.
            lblDemoExportName.Text = fi.FullName.Replace(g.GetDemoPath(Demo).FullName, "");
        }

        /// <summary>
        /// Rebuilds the player list from scratch, dropping the designer's placeholder items, and
        /// keeps the hidden replace-name controls disabled until cmbPlayers_SelectedIndexChanged
        /// enables them. OnUpdate calls it with _initializing set, so these resets reach no player.
        /// </summary>
        private void InitPlayers()
        {
            cmbPlayers.Items.Clear();
            chkReplaceName.Checked = false;
            txtReplaceName.Text = "";
            chkReplaceName.Enabled = false;
            txtReplaceName.Enabled = false;

            if (Demo == null || Demo.Players == null)
            {
                cmbPlayers.UpdateCueText();
                return;
            }

            foreach (IPlayer player in Demo.Players.Values)
            {
                // Only players with IsTeamPlayer set are offered.
                if (player.IsTeamPlayer)
                    cmbPlayers.Items.Add(player);
            }

            cmbPlayers.UpdateCueText();
            chkShowPopup.Checked = false;
            chkShowSelfkills.Checked = false;
            chkShowTeamKills.Checked = false;

        }
        private void InitCheckBoxes()
        {
            SetCheckBoxes(grpEtpro.Controls);
            SetCheckBoxes(grpEvents.Controls);
            SetCheckBoxes(grpMessages.Controls);
        }

        /// <summary>
        /// Maps the stored CutType to the combo order Snap Time, Snap Number, Snap Count; any other
        /// value clears the selection so the cue text shows.
        /// </summary>
        private void InitCutType()
        {
            switch (Demo.ExportSettings.Type)
            {
                case CutType.SNAPTIME:
                    cmbType.SelectedIndex = 0;
                    break;
                case CutType.SNAPNUMBER:
                    cmbType.SelectedIndex = 1;
                    break;
                case CutType.SNAPCOUNT:
                    cmbType.SelectedIndex = 2;
                    break;
                default:
                    cmbType.SelectedIndex = -1;
                    break;
            }
            cmbType.UpdateCueText();
        }

        /// <summary>
        /// Reloads every control for the current demo. Check boxes are set from ExportSettings
        /// before _flags is copied from the same flags, both under _initializing, so
        /// chk_CheckedChanged toggles nothing during loading and _flags starts in step with the
        /// boxes.
        /// </summary>
        protected override void OnUpdate()
        {
            if (Demo == null)
                return;

            _initializing = true;

            // ETPro options appear only for ET demos whose server mod is "etpro" in any letter
            // case.
            grpEtpro.Visible = (Demo.DemoType == SupportedGame.ET && Demo.ServerMod.ToLower().Equals("etpro"));

            InitPlayers();

            InitCheckBoxes();

            InitCutType();

            UpdateExportName();

            _flags = Demo.ExportSettings.ExportFlags;

            _initializing = false;

        }

        #endregion BasePanel Overrides

        #region Form Events
        /// <summary>
        /// Writes to the player selected in cmbPlayers; with no player selected the change is
        /// dropped.
        /// </summary>
        private void chkReplaceName_CheckedChanged(object sender, EventArgs e)
        {
            if (Demo == null || _initializing) return;
            IPlayer player = null;
            if (cmbPlayers.SelectedItem is IPlayer)
                player = (cmbPlayers.SelectedItem as IPlayer);
            if (player == null)
                return;
            player.ReplaceName = chkReplaceName.Checked;
        }

        /// <summary>
        /// Stores the typed replacement on the selected player; it is shown again the next time
        /// that player is chosen.
        /// </summary>
        private void txtReplaceName_TextChanged(object sender, EventArgs e)
        {
            if (Demo == null || _initializing) return;
            IPlayer player = null;
            if (cmbPlayers.SelectedItem is IPlayer)
                player = (cmbPlayers.SelectedItem as IPlayer);
            if (player == null)
                return;

            player.ReplacedName = txtReplaceName.Text;
        }

        /// <summary>
        /// Loads the chosen player's obituary options into the controls. Since _initializing is
        /// false here, each check box assignment raises its handler, which writes the same value
        /// back to this player.
        /// </summary>
        private void cmbPlayers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Demo == null || _initializing) return;
            IPlayer player = (IPlayer)(sender as ComboBox).SelectedItem;
            if (player == null)
                return;

            chkReplaceName.Enabled = true;
            txtReplaceName.Enabled = true;

            // Shows the player's own name until a replacement has been stored.
            txtReplaceName.Text = string.IsNullOrEmpty(player.ReplacedName) ? player.Name : player.ReplacedName;
            chkReplaceName.Checked = player.ReplaceName;
            chkShowPopup.Checked = player.ShowPopups;
            chkShowPopup.CheckState = player.ShowPopups ? CheckState.Checked : CheckState.Unchecked;
            chkShowSelfkills.Checked = player.ShowSelfkills;
            chkShowSelfkills.CheckState = player.ShowSelfkills ? CheckState.Checked : CheckState.Unchecked;
            chkShowTeamKills.Checked = player.ShowTeamkills;
            chkShowTeamKills.CheckState = player.ShowTeamkills ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>
        /// Index -1, no selection, matches no case and leaves Type unchanged.
        /// </summary>
        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Demo == null || _initializing)
                return;
            switch (cmbType.SelectedIndex)
            {
                case 0:
                    Demo.ExportSettings.Type = CutType.SNAPTIME;
                    break;
                case 1:
                    Demo.ExportSettings.Type = CutType.SNAPNUMBER;
                    break;
                case 2:
                    Demo.ExportSettings.Type = CutType.SNAPCOUNT;
                    break;
            }
        }

        /// <summary>
        /// Starts a cut after checking the range. An unparsable start or end is reset to "0" and
        /// the click ends without a message; the end must be strictly greater, so start 200 with
        /// end 200 is rejected with a status message.
        /// </summary>
        private void btnCut_Click(object sender, EventArgs e)
        {
            if (Demo == null || _initializing)
                return;

            int iStart = 0;
            int iEnd = Int32.MaxValue;

            if (!Int32.TryParse(txtStartTime.Text, out iStart))
            {
                txtStartTime.Text = "0";
                return;
            }
            if (!Int32.TryParse(txtEndTime.Text, out iEnd))
            {
                txtEndTime.Text = "0";
                return;
            }
            if (iStart >= iEnd)
            {
                GUIManager.SetStatusmessage("The cut has to end after its start", true);
                return;
            }

            // The range is stored before the path is known, so it is kept even when no cut starts
            // below.
            Demo.ExportSettings.StartTime = iStart;
            Demo.ExportSettings.StopTime = iEnd;

            BaseGame g = GUIManager.Games[Demo.DemoType];

            // Same prefix as UpdateExportName, built from the field text rather than the parsed
            // numbers.
            FileInfo fi = g.GetCutDemoPath(Demo, "cut_" + txtStartTime.Text + "-" + txtEndTime.Text + "_");
            // With no path the user is asked for the game executable; this click then returns, so
            // the cut has to be started again afterwards.
            if (fi == null)
            {
                MessageBox.Show(null, "In order to place the demo in the correct path, " +
                    "you have to select the current Game startup executable!", "User input required",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                GUIManager.Games[Demo.DemoType].SetPathDialog();
            }
            // A demo that is already exporting or cutting is not cut again.
            if (fi == null || Demo.IsState(DemoState.Exporting) || Demo.IsState(DemoState.Cutting))
                return;


            // The output file is opened here and passed to the parser through
            // ExportSettings.Stream; _flags, with all check box and obituary-link edits, becomes
            // the demo's export flags only at this point.
            Demo.ExportSettings.Stream = new BinaryWriter(new StreamWriter(fi.FullName).BaseStream);
            Demo.ExportSettings.ExportFileName = fi.FullName;
            Demo.ExportSettings.ExportFlags = _flags;
            Demo.ExportSettings.DoCut = true;
            Demo.SetDemoState(DemoState.LaunchAfterCut, !chkLaunchDemo.Checked);
            Demo.ExportSettings.DoCut = true;
            Manager.Parser.CutDemo(Demo);
        }


        private void chkDefaultSettings_CheckedChanged(object sender, EventArgs e)
        {
            if (Demo == null || _initializing)
                return;
        }

        /// <summary>
        /// Sets every check box in the messages group, itself included; each change raises
        /// chk_CheckedChanged, so bits toggle only for boxes whose state actually changes.
        /// </summary>
        private void chkCutSettingsChkAll_CheckedChanged(object sender, EventArgs e)
        {
            if (Demo == null || _initializing)
                return;

            if (chkCutSettingsChkAll.Checked)
            {
                foreach (Control ctrl in grpMessages.Controls)
                {
                    if (ctrl is CheckBox)
                    {
                        CheckBox chk = ctrl as CheckBox;
                        if (chk != null) { chk.Checked = true; }
                    }
                }
            }
            else
            {
                foreach (Control ctrl in grpMessages.Controls)
                {
                    if (ctrl is CheckBox)
                    {
                        CheckBox chk = ctrl as CheckBox;
                        if (chk != null) { chk.Checked = false; }
                    }
                }
            }
        }

        /// <summary>
        /// Same as the messages group, for the ETPro group, which also holds Allow_ETPROExport.
        /// </summary>
        private void chkRemETProChkAll_CheckedChanged(object sender, EventArgs e)
        {
            if (Demo == null || _initializing)
                return;
            if (chkRemETProChkAll.Checked)
            {
                foreach (Control ctrl in grpEtpro.Controls)
                {
                    if (ctrl is CheckBox)
                    {
                        CheckBox chk = ctrl as CheckBox;
                        if (chk != null) { chk.Checked = true; }
                    }
                }
            }
            else
            {
                foreach (Control ctrl in grpEtpro.Controls)
                {
                    if (ctrl is CheckBox)
                    {
                        CheckBox chk = ctrl as CheckBox;
                        if (chk != null) { chk.Checked = false; }
                    }
                }
            }
        }

        /// <summary>
        /// Flips the box's flag in _flags on every change, whatever the new state, relying on
        /// OnUpdate having loaded both from the same flags. Example: Remove_ChatMessages unset
        /// becomes set on the first change and unset on the next.
        /// </summary>
        private void chk_CheckedChanged(object sender, EventArgs e)
        {
            if (Demo == null || _initializing)
                return;

            CheckBox chk = sender as CheckBox;
            if (chk == null)
                return;

            EditFlags flag = 0;
            if (Enum.IsDefined(typeof(EditFlags), chk.Name))
                flag = (EditFlags)Enum.Parse(typeof(EditFlags), chk.Name);

            // With flag 0, from a Name matching no member, (_flags & 0) equals 0, so the else
            // branch clears no bits and _flags is unchanged.
            if ((_flags & flag) != flag)
                _flags |= flag;
            else _flags &= ~flag;

        }

        private void BTextChanged(object sender, EventArgs e)
        {
            UpdateExportName();
        }

        private void chkShowPopup_CheckedChanged(object sender, EventArgs e)
        {
            if (Demo == null || _initializing)
                return;
            IPlayer player = null;
            if (cmbPlayers.SelectedItem is IPlayer)
                player = (cmbPlayers.SelectedItem as IPlayer);
            if (player == null)
                return;

            player.ShowPopups = (sender as CheckBox).Checked;
        }

        private void chkShowSelfkills_CheckedChanged(object sender, EventArgs e)
        {
            if (Demo == null || _initializing)
                return;
            IPlayer player = null;
            if (cmbPlayers.SelectedItem is IPlayer)
                player = (cmbPlayers.SelectedItem as IPlayer);
            if (player == null)
                return;

            player.ShowSelfkills = (sender as CheckBox).Checked;
        }

        private void chkShowTeamKills_CheckedChanged(object sender, EventArgs e)
        {
            if (Demo == null || _initializing)
                return;
            IPlayer player = null;
            if (cmbPlayers.SelectedItem is IPlayer)
                player = (cmbPlayers.SelectedItem as IPlayer);
            if (player == null)
                return;

            player.ShowTeamkills = (sender as CheckBox).Checked;
        }

        /// <summary>
        /// Clears OnlyShowSelfPopups in _flags and turns on popups, teamkills and selfkills for
        /// every player in the demo, not only those listed in cmbPlayers; the obituary check boxes
        /// are not refreshed here.
        /// </summary>
        private void lblShowallObits_Click(object sender, EventArgs e)
        {
            if (Demo == null || _initializing)
                return;

            if ((_flags & EditFlags.OnlyShowSelfPopups) == EditFlags.OnlyShowSelfPopups)
                _flags &= ~EditFlags.OnlyShowSelfPopups;

            foreach (IPlayer player in Demo.Players.Values)
            {
                player.ShowPopups = true;
                player.ShowTeamkills = true;
                player.ShowSelfkills = true;
            }

            MessageBox.Show(null, "Showing all Obits for demo: " + Demo.DemoName, "Cut Setting Changed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            GUIManager.SetStatusmessage("Showing all Obits for demo: " + Demo.DemoName, false);
        }

        /// <summary>
        /// Sets OnlyShowSelfPopups and leaves popups on only for the player whose ClientNum equals
        /// Demo.ClientNumber; teamkill and selfkill settings are untouched.
        /// </summary>
        private void lblShowOnlySelfPopups_Click(object sender, EventArgs e)
        {
            if (Demo == null || _initializing)
                return;

            if ((_flags & EditFlags.OnlyShowSelfPopups) != EditFlags.OnlyShowSelfPopups)
                _flags |= EditFlags.OnlyShowSelfPopups;

            foreach (IPlayer player in Demo.Players.Values)
            {
                player.ShowPopups = player.ClientNum == Demo.ClientNumber;
            }

            MessageBox.Show(null, "Showing only Obits from Demo POV for demo: " + Demo.DemoName, "Cut Setting Changed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            GUIManager.SetStatusmessage("Showing only Obits from Demo POV for demo: " + Demo.DemoName, false);
        }

        /// <summary>
        /// Turns off all three obituary options for every player and, like
        /// lblShowOnlySelfPopups_Click, sets OnlyShowSelfPopups in _flags.
        /// </summary>
        private void lblShowNoObits_Click(object sender, EventArgs e)
        {
            if (Demo == null || _initializing)
                return;

            if ((_flags & EditFlags.OnlyShowSelfPopups) != EditFlags.OnlyShowSelfPopups)
                _flags |= EditFlags.OnlyShowSelfPopups;

            foreach (IPlayer player in Demo.Players.Values)
            {
                player.ShowPopups = false;
                player.ShowTeamkills = false;
                player.ShowSelfkills = false;
            }

            MessageBox.Show(null, "Showing no Obits for demo: " + Demo.DemoName, "Cut Setting Changed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            GUIManager.SetStatusmessage("Showing no Obits for demo: " + Demo.DemoName, false);
        }
        #endregion Form Events
    }
}
