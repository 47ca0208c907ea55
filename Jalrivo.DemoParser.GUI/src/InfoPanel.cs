/*
 * Shows a demo's server details and a per-team scoreboard of its players, refreshed from the
 * `Demo` object that `BasePanel` holds. `InitPanel` and `OnUpdate` both refill the server labels,
 * and `OnUpdate` also walks every player once per team into three fixed list groups. Each player
 * keeps one cached row in `_players`, so later updates rewrite that row in place instead of adding
 * a new one. `OnProgressChanged` reruns the full update and then decides, from the scan progress,
 * whether to show the incomplete-data warning.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Jalrivo.Gaming.Decoder;
using System.ComponentModel;

namespace Jalrivo.DemoParser.GUI
{

    public class InfoPanel : BasePanel
    {
        private IContainer components;

        private CustomGroupBox grpServerInfo;

        private Label label6;

        private Label lblCutInfo;

        private Label label2;

        private Label lblObjectiveInfo;

        private Label label1;

        private Label lblGameVersion;

        private Label label3;

        private Label label5;

        private Label label4;

        private Label lblServerVersion;

        private Label lblServerName;

        private Label lblMapName;

        private ToolTip toolTip;

        private CustomGroupBox customGroupBox1;

        private ThemedListViewOwnerDraw themedListView1;

        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private Label lblNotScannedYet;
        /// <summary>
        /// Maps each player to its single list row. It lets `Player2Item` reuse and update an
        /// existing row, and it lets `OnUpdate` find the row of the current client to select it.
        /// `ResetPanel` clears it together with the list items.
        /// </summary>
        private Dictionary<IPlayer, ListViewItem> _players = new Dictionary<IPlayer, ListViewItem>();

        public InfoPanel()
        {
            this.InitializeComponent();
            this.UpdateIntervall = 20;
            // Three groups are added in a fixed order: index 0 holds Allies/Blue, index 1 holds
            // Axis/Red, and index 2 holds everyone else. `FillPlayerList` and the header code in
            // `OnUpdate` rely on these indices, so the groups must exist before the first update.
            this.themedListView1.Groups.Add(new ListViewGroup());
            this.themedListView1.Groups.Add(new ListViewGroup());
            this.themedListView1.Groups.Add(new ListViewGroup());
        }

        protected override void ResetPanel()
        {
            if (base.Demo == null)
            {
                return;
            }
            // Clearing only the list items would leave `_players` pointing at rows that are no
            // longer shown. Later updates would then reuse those rows, so both are cleared
            // together.
            this._players.Clear();
            this.themedListView1.Items.Clear();
        }

        protected override void InitPanel()
        {
            this.InitServerInfoPanel();
        }

        protected override void OnUpdate()
        {
            this.InitServerInfoPanel();
            this.lblNotScannedYet.Visible = (!base.Demo.IsState(DemoState.Scanned));
            // `BeginUpdate` and `EndUpdate` bracket the refill so the list view does not repaint
            // once per added or changed row.
            this.themedListView1.BeginUpdate();
            // ET, RTCW and QL players are grouped by Allies/Axis, and other games by Blue/Red.
            // Spectator and Unknown are filled last in both cases; `FillPlayerList` places both in
            // group 2.
            if (base.Demo.DemoType == SupportedGame.ET || base.Demo.DemoType == SupportedGame.RTCW || base.Demo.DemoType == SupportedGame.QL)
            {
                this.FillPlayerList(Team.Allies);
                this.FillPlayerList(Team.Axis);
                this.FillPlayerList(Team.Spectator);
                this.FillPlayerList(Team.Unknown);
            }
            else
            {
                this.FillPlayerList(Team.Blue);
                this.FillPlayerList(Team.Red);
                this.FillPlayerList(Team.Spectator);
                this.FillPlayerList(Team.Unknown);
            }
            // Group headers combine the row count, a team word and a plural suffix. For example, 1
            // row gives "1 Allied Player" and 3 rows give "3 Allied Players". For Q3 and QL the
            // team words are Blue and Red instead.
            string teamName = (base.Demo.DemoType == SupportedGame.Q3 || base.Demo.DemoType == SupportedGame.QL ? "Blue" : "Allied");
            this.themedListView1.Groups[0].Header = string.Concat(new object[] { this.themedListView1.Groups[0].Items.Count, " ", teamName, string.Format(" Player{0}", (this.themedListView1.Groups[0].Items.Count == 1 ? string.Empty : "s")) });
            teamName = (base.Demo.DemoType == SupportedGame.Q3 || base.Demo.DemoType == SupportedGame.QL ? "Red" : "Axis");
            this.themedListView1.Groups[1].Header = string.Concat(new object[] { this.themedListView1.Groups[1].Items.Count, " ", teamName, string.Format(" Player{0}", (this.themedListView1.Groups[1].Items.Count == 1 ? string.Empty : "s")) });
            this.themedListView1.Groups[2].Header = string.Concat(new object[] { this.themedListView1.Groups[2].Items.Count, " Spectating", string.Format(" Client{0}", (this.themedListView1.Groups[2].Items.Count == 1 ? string.Empty : "s")) });
            // The row of the player whose number equals `Demo.ClientNumber` is scrolled into view
            // and selected. The chain of checks skips this when the number is negative, the player
            // is not in `Demo.Players`, or no row exists for that player yet.
            if (base.Demo.ClientNumber >= 0 && this._players.Count > 0 && this.Demo.Players.ContainsKey(this.Demo.ClientNumber) && this._players.ContainsKey(this.Demo.Players[this.Demo.ClientNumber]))
            {
                this.themedListView1.EnsureVisible(this._players[this.Demo.Players[this.Demo.ClientNumber]].Index);
                this._players[this.Demo.Players[this.Demo.ClientNumber]].Selected = true;
            }
            this.themedListView1.RefreshLayout();
            this.themedListView1.EndUpdate();
        }

        private void InitServerInfoPanel()
        {
            this.lblMapName.Text = base.Demo.ServerMap;
            this.lblServerName.Text = Library.CleanString(base.Demo.ServerName);
            this.lblServerVersion.Text = base.Demo.ServerVersion;
            this.lblGameVersion.Text = string.Format("{0} {1}", base.Demo.ServerMod, base.Demo.ServerModVersion);
            // Every call first resets the objective and cut labels to their defaults, so values
            // from an earlier demo or an earlier update do not linger.
            this.lblObjectiveInfo.Visible = true;
            this.label2.Visible = true;
            this.lblObjectiveInfo.Text = "No information available";
            this.lblCutInfo.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
            this.lblCutInfo.Text = "Demo was not changed";
            this.toolTip.SetToolTip(this.lblCutInfo, string.Empty);
            // Objective text is searched only for ETPro servers under ET (the mod name is compared
            // case-insensitively) or for RTCW. It also requires a non-null chat list.
            if ((base.Demo.DemoType == SupportedGame.ET && base.Demo.ServerMod.ToLower().Equals("etpro") || base.Demo.DemoType == SupportedGame.RTCW) && base.Demo.ChatList != null)
            {
                foreach (IServerCommand command in base.Demo.ChatList.Values)
                {
                    // Only non-chat server commands whose cleaned text contains ">>> " qualify.
                    // Each match overwrites the label, so the last match in `ChatList` order is
                    // the one shown, with the ">>>" markers removed and whitespace trimmed.
                    if (command.IsChatMessage || !Library.CleanString(command.FullCommand).Contains(">>> "))
                    {
                        continue;
                    }
                    this.lblObjectiveInfo.Text = Library.CleanString(command.Message).Replace(">>>", "").Trim();
                }
            }
        }

        protected override void OnProgressChanged()
        {
            this.OnUpdate();
            // This runs after `OnUpdate`, so here the warning depends on progress reaching exactly
            // 100 rather than on the Scanned state.
            this.lblNotScannedYet.Visible = (base.Demo.Progress != 100);
        }

        /// <summary>
        /// Returns the cached row for a player after refreshing it, or builds a new row and caches
        /// it. Columns are ID, Name, Kills, Deaths, Gibs, DG and DR, so subitem index n matches
        /// column n. Subitem 0 is the item's own text, the client number.
        /// </summary>
        private ListViewItem Player2Item(IPlayer p)
        {
            if (this._players.ContainsKey(p))
            {
                return this.UpdateListViewItem(p, this._players[p]);
            }
            ListViewItem listViewItem = new ListViewItem();
            listViewItem.Text = p.ClientNum.ToString();
            listViewItem.ForeColor = Color.FromKnownColor(KnownColor.ControlDarkDark);
            // Turning off the shared item style lets each subitem keep its own color. Names use
            // the normal text color, deaths are red for non-spectators, and other values are
            // dimmed.
            listViewItem.UseItemStyleForSubItems = false;
            ListViewItem.ListViewSubItem listViewSubItem = new ListViewItem.ListViewSubItem();
            listViewSubItem.Text = Library.CleanString(p.CleanName);
            listViewSubItem.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
            listViewItem.SubItems.Add(listViewSubItem);
            listViewSubItem = new ListViewItem.ListViewSubItem();
            // Spectators show "-" for kills and deaths. Gibs and damage show "-" when they are
            // zero, so a player with 0 gibs displays "-" rather than "0".
            listViewSubItem.Text = (p.Team == Team.Spectator ? "-" : p.Kills.ToString());
            listViewSubItem.ForeColor = Color.FromKnownColor(KnownColor.ControlDarkDark);
            listViewItem.SubItems.Add(listViewSubItem);
            listViewSubItem = new ListViewItem.ListViewSubItem();
            listViewSubItem.Text = (p.Team == Team.Spectator ? "-" : p.Deaths.ToString());
            listViewSubItem.ForeColor = (p.Team == Team.Spectator ? Color.FromKnownColor(KnownColor.ControlDarkDark) : Color.Red);
            listViewItem.SubItems.Add(listViewSubItem);
            listViewSubItem = new ListViewItem.ListViewSubItem();
            listViewSubItem.Text = (p.Gibs == 0 ? "-" : p.Gibs.ToString());
            listViewSubItem.ForeColor = Color.FromKnownColor(KnownColor.ControlDarkDark);
            listViewItem.SubItems.Add(listViewSubItem);
            listViewSubItem = new ListViewItem.ListViewSubItem();
            listViewSubItem.Text = (p.DamageGiven == 0 ? "-" : p.DamageGiven.ToString());
            listViewItem.SubItems.Add(listViewSubItem);
            listViewSubItem.ForeColor = Color.FromKnownColor(KnownColor.ControlDarkDark);
            listViewSubItem = new ListViewItem.ListViewSubItem();
            listViewSubItem.Text = (p.DamageTaken == 0 ? "-" : p.DamageTaken.ToString());
            listViewSubItem.ForeColor = Color.FromKnownColor(KnownColor.ControlDarkDark);
            listViewItem.SubItems.Add(listViewSubItem);
            this._players.Add(p, listViewItem);
            return listViewItem;
        }

        /// <summary>
        /// Rewrites only the text of an existing row; the colors chosen when the row was built stay
        /// the same. For spectators it returns after setting kills and deaths to "-", leaving the
        /// gibs and damage cells unchanged.
        /// </summary>
        private ListViewItem UpdateListViewItem(IPlayer p, ListViewItem lv)
        {
            lv.SubItems[1].Text = p.CleanName;
            if (p.Team == Team.Spectator)
            {
                lv.SubItems[2].Text = "-";
                lv.SubItems[3].Text = "-";
                return lv;
            }
            lv.SubItems[2].Text = p.Kills.ToString();
            lv.SubItems[3].Text = p.Deaths.ToString();
            lv.SubItems[4].Text = (p.Gibs == 0 ? "-" : p.Gibs.ToString());
            lv.SubItems[5].Text = (p.DamageGiven == 0 ? "-" : p.DamageGiven.ToString());
            lv.SubItems[6].Text = (p.DamageTaken == 0 ? "-" : p.DamageTaken.ToString());
            return lv;
        }

        /// <summary>
        /// Adds each player of the given team to the matching group and to the list. The `Contains`
        /// checks make repeated calls from every `OnUpdate` idempotent, so an existing row is not
        /// added twice.
        /// </summary>
        private void FillPlayerList(Team team)
        {
            if (base.Demo == null)
            {
                return;
            }
            foreach (IPlayer player in base.Demo.Players.Values)
            {
                if (player.Team != team)
                {
                    continue;
                }
                ListViewItem listViewItem = this.Player2Item(player);
                switch (player.Team)
                {
                    case Team.Allies:
                    case Team.Blue:
                        {
                            if (!this.themedListView1.Groups[0].Items.Contains(listViewItem))
                            {
                                this.themedListView1.Groups[0].Items.Add(listViewItem);
                            }
                            break;
                        }
                    case Team.Axis:
                    case Team.Red:
                        {
                            if (!this.themedListView1.Groups[1].Items.Contains(listViewItem))
                            {
                                this.themedListView1.Groups[1].Items.Add(listViewItem);
                            }
                            break;
                        }
                    // Spectator, Unknown and any other team value fall through to group 2.
                    default:
                        {
                            if (!this.themedListView1.Groups[2].Items.Contains(listViewItem))
                            {
                                this.themedListView1.Groups[2].Items.Add(listViewItem);
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                }
                if (this.themedListView1.Items.Contains(listViewItem))
                {
                    continue;
                }
                this.themedListView1.Items.Add(listViewItem);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The server box is docked at the top, and the client box fills the
        /// rest, with the warning label docked above the list. The list is owner-drawn, allows a
        /// single selection and has seven fixed columns. The cut-info label and its caption start
        /// hidden, and `InitServerInfoPanel` does not make them visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.grpServerInfo = new CustomGroupBox(this.components);
            this.label6 = new Label();
            this.lblCutInfo = new Label();
            this.label2 = new Label();
            this.lblObjectiveInfo = new Label();
            this.label1 = new Label();
            this.lblGameVersion = new Label();
            this.label3 = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.lblServerVersion = new Label();
            this.lblServerName = new Label();
            this.lblMapName = new Label();
            this.toolTip = new ToolTip(this.components);
            this.customGroupBox1 = new CustomGroupBox(this.components);
            this.themedListView1 = new ThemedListViewOwnerDraw();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.lblNotScannedYet = new Label();
            this.grpServerInfo.SuspendLayout();
            this.customGroupBox1.SuspendLayout();
            base.SuspendLayout();
            this.grpServerInfo.Controls.Add(this.label6);
            this.grpServerInfo.Controls.Add(this.lblCutInfo);
            this.grpServerInfo.Controls.Add(this.label2);
            this.grpServerInfo.Controls.Add(this.lblObjectiveInfo);
            this.grpServerInfo.Controls.Add(this.label1);
            this.grpServerInfo.Controls.Add(this.lblGameVersion);
            this.grpServerInfo.Controls.Add(this.label3);
            this.grpServerInfo.Controls.Add(this.label5);
            this.grpServerInfo.Controls.Add(this.label4);
            this.grpServerInfo.Controls.Add(this.lblServerVersion);
            this.grpServerInfo.Controls.Add(this.lblServerName);
            this.grpServerInfo.Controls.Add(this.lblMapName);
            this.grpServerInfo.Dock = DockStyle.Top;
            this.grpServerInfo.Font = new System.Drawing.Font("Segoe UI Symbol", 9f, FontStyle.Bold);
            this.grpServerInfo.ForeColor = Color.DarkSlateBlue;
            this.grpServerInfo.Icon = null;
            this.grpServerInfo.Image = null;
            this.grpServerInfo.IsTransparent = false;
            this.grpServerInfo.LineColor = Color.FromArgb(153, 180, 209);
            this.grpServerInfo.Location = new Point(0, 0);
            this.grpServerInfo.Name = "grpServerInfo";
            this.grpServerInfo.Padding = new Padding(4, 22, 4, 4);
            this.grpServerInfo.Size = new System.Drawing.Size(462, 136);
            this.grpServerInfo.TabIndex = 0;
            this.grpServerInfo.Text = "Server Information";
            this.label6.AutoSize = true;
            this.label6.BackColor = Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label6.ForeColor = Color.DarkMagenta;
            this.label6.Location = new Point(4, 107);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 15);
            this.label6.TabIndex = 87;
            this.label6.Text = "Cut Info:";
            this.label6.Visible = false;
            this.lblCutInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblCutInfo.AutoSize = true;
            this.lblCutInfo.BackColor = Color.Transparent;
            this.lblCutInfo.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblCutInfo.ForeColor = SystemColors.ControlText;
            this.lblCutInfo.Location = new Point(94, 107);
            this.lblCutInfo.Name = "lblCutInfo";
            this.lblCutInfo.Size = new System.Drawing.Size(10, 15);
            this.lblCutInfo.TabIndex = 88;
            this.lblCutInfo.Text = " ";
            this.lblCutInfo.Visible = false;
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label2.ForeColor = Color.DarkMagenta;
            this.label2.Location = new Point(4, 90);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 15);
            this.label2.TabIndex = 85;
            this.label2.Text = "Objective Info:";
            this.lblObjectiveInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblObjectiveInfo.BackColor = Color.Transparent;
            this.lblObjectiveInfo.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblObjectiveInfo.ForeColor = SystemColors.ControlText;
            this.lblObjectiveInfo.Location = new Point(94, 90);
            this.lblObjectiveInfo.Name = "lblObjectiveInfo";
            this.lblObjectiveInfo.Size = new System.Drawing.Size(340, 15);
            this.lblObjectiveInfo.TabIndex = 86;
            this.lblObjectiveInfo.Text = " ";
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.ForeColor = Color.DarkMagenta;
            this.label1.Location = new Point(4, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 15);
            this.label1.TabIndex = 77;
            this.label1.Text = "Server Name:";
            this.lblGameVersion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblGameVersion.BackColor = Color.Transparent;
            this.lblGameVersion.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblGameVersion.ForeColor = SystemColors.ControlText;
            this.lblGameVersion.Location = new Point(94, 56);
            this.lblGameVersion.Name = "lblGameVersion";
            this.lblGameVersion.Size = new System.Drawing.Size(340, 15);
            this.lblGameVersion.TabIndex = 84;
            this.lblGameVersion.Text = " ";
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label3.ForeColor = Color.DarkMagenta;
            this.label3.Location = new Point(4, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 15);
            this.label3.TabIndex = 79;
            this.label3.Text = "Map Name:";
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label5.ForeColor = Color.DarkMagenta;
            this.label5.Location = new Point(4, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 15);
            this.label5.TabIndex = 83;
            this.label5.Text = "Game Version:";
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label4.ForeColor = Color.DarkMagenta;
            this.label4.Location = new Point(4, 39);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 15);
            this.label4.TabIndex = 80;
            this.label4.Text = "Server Version:";
            this.lblServerVersion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblServerVersion.BackColor = Color.Transparent;
            this.lblServerVersion.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblServerVersion.ForeColor = SystemColors.ControlText;
            this.lblServerVersion.Location = new Point(94, 39);
            this.lblServerVersion.Name = "lblServerVersion";
            this.lblServerVersion.Size = new System.Drawing.Size(340, 15);
            this.lblServerVersion.TabIndex = 82;
            this.lblServerVersion.Text = " ";
            this.lblServerName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblServerName.BackColor = Color.Transparent;
            this.lblServerName.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblServerName.ForeColor = SystemColors.ControlText;
            this.lblServerName.Location = new Point(94, 22);
            this.lblServerName.Name = "lblServerName";
            this.lblServerName.Size = new System.Drawing.Size(340, 15);
            this.lblServerName.TabIndex = 78;
            this.lblServerName.Text = " ";
            this.lblMapName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMapName.BackColor = Color.Transparent;
            this.lblMapName.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblMapName.ForeColor = SystemColors.ControlText;
            this.lblMapName.Location = new Point(94, 73);
            this.lblMapName.Name = "lblMapName";
            this.lblMapName.Size = new System.Drawing.Size(340, 15);
            this.lblMapName.TabIndex = 81;
            this.lblMapName.Text = " ";
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 20;
            this.toolTip.ReshowDelay = 20;
            this.customGroupBox1.Controls.Add(this.themedListView1);
            this.customGroupBox1.Controls.Add(this.lblNotScannedYet);
            this.customGroupBox1.Dock = DockStyle.Fill;
            this.customGroupBox1.Font = new System.Drawing.Font("Segoe UI Symbol", 9f, FontStyle.Bold);
            this.customGroupBox1.ForeColor = Color.DarkSlateBlue;
            this.customGroupBox1.Icon = null;
            this.customGroupBox1.Image = null;
            this.customGroupBox1.IsTransparent = false;
            this.customGroupBox1.LineColor = Color.FromArgb(153, 180, 209);
            this.customGroupBox1.Location = new Point(0, 136);
            this.customGroupBox1.Name = "customGroupBox1";
            this.customGroupBox1.Padding = new Padding(4, 22, 4, 4);
            this.customGroupBox1.Size = new System.Drawing.Size(462, 501);
            this.customGroupBox1.TabIndex = 1;
            this.customGroupBox1.Text = "Demo Clients";
            this.themedListView1.BackColor = Color.AliceBlue;
            this.themedListView1.BorderStyle = BorderStyle.None;
            this.themedListView1.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3, this.columnHeader4, this.columnHeader5, this.columnHeader6, this.columnHeader7 });
            this.themedListView1.Dock = DockStyle.Fill;
            this.themedListView1.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.themedListView1.ForeColor = SystemColors.WindowText;
            this.themedListView1.FullRowSelect = true;
            this.themedListView1.HeaderBorderColor = Color.FromArgb(131, 171, 221);
            this.themedListView1.HeaderEndColor = Color.FromArgb(204, 227, 255);
            this.themedListView1.HeaderStartColor = Color.FromArgb(239, 247, 255);
            this.themedListView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.themedListView1.Location = new Point(4, 63);
            this.themedListView1.LockColumnSize = true;
            this.themedListView1.MainColumn = 0;
            this.themedListView1.Margin = new Padding(0);
            this.themedListView1.MultiSelect = false;
            this.themedListView1.Name = "themedListView1";
            this.themedListView1.OwnerDraw = true;
            this.themedListView1.Size = new System.Drawing.Size(454, 434);
            this.themedListView1.TabIndex = 0;
            this.themedListView1.UseCompatibleStateImageBehavior = false;
            this.themedListView1.View = View.Details;
            this.columnHeader1.Text = "ID";
            this.columnHeader1.Width = 30;
            this.columnHeader2.Text = "Name";
            this.columnHeader2.Width = 194;
            this.columnHeader3.Text = "Kills";
            this.columnHeader3.Width = 40;
            this.columnHeader4.Text = "Deaths";
            this.columnHeader4.Width = 50;
            this.columnHeader5.Text = "Gibs";
            this.columnHeader5.Width = 40;
            this.columnHeader6.Text = "DG";
            this.columnHeader6.Width = 50;
            this.columnHeader7.Text = "DR";
            this.columnHeader7.Width = 50;
            this.lblNotScannedYet.BackColor = Color.Transparent;
            this.lblNotScannedYet.Dock = DockStyle.Top;
            this.lblNotScannedYet.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblNotScannedYet.ForeColor = Color.DarkMagenta;
            this.lblNotScannedYet.Location = new Point(4, 22);
            this.lblNotScannedYet.Name = "lblNotScannedYet";
            this.lblNotScannedYet.Size = new System.Drawing.Size(454, 41);
            this.lblNotScannedYet.TabIndex = 86;
            this.lblNotScannedYet.Text = "This Demo was not fully scanned yet, information in this Listview will not be complete!";
            base.AutoScaleDimensions = new SizeF(7f, 15f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.AliceBlue;
            base.Controls.Add(this.customGroupBox1);
            base.Controls.Add(this.grpServerInfo);
            this.Font = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.Name = "InfoPanel";
            base.Size = new System.Drawing.Size(462, 637);
            this.grpServerInfo.ResumeLayout(false);
            this.grpServerInfo.PerformLayout();
            this.customGroupBox1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
