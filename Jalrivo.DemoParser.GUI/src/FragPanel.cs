/*
 * The Obituaries tab: lists the frags of the selected demo in the order they happened. Selecting a
 * frag shows the attacker's killing spree that starts with it (Library.FindSpreeForFrag). The
 * selected frag or spree can be cut into a preview recording the same way the Cut tab cuts: the
 * demo's ExportSettings get the server-time range, the file comes from BaseGame.GetPreviewDemoPath,
 * the demo is marked LaunchAfterCut and queued with Manager.Parser.CutDemo; GUIManager then plays
 * the result when FinishedDemoCut fires.
 */
using Jalrivo.Gaming.Decoder;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Jalrivo.DemoParser.GUI
{
    public partial class FragPanel : BasePanel
    {
        private IContainer components;

        /// <summary>
        /// A spree holds the kills an attacker makes within this many seconds of the selected
        /// frag, and needs at least SpreeMinFrags of them.
        /// </summary>
        private const int SpreeSeconds = 10;

        private const int SpreeMinFrags = 2;

        /// <summary>
        /// The preview starts this many milliseconds before the first frag and ends this many
        /// after the last.
        /// </summary>
        private const int PreviewLeadTime = 5000;

        private const int PreviewTrailTime = 3000;

        private KillingSpree _spree;

        public FragPanel()
        {
            this.InitializeComponent();
            this.UpdateIntervall = 20;
        }

        #region BasePanel Overrides

        protected override void ResetPanel()
        {
            this.lstFrags.Items.Clear();
            this.ShowSpree(null);
        }

        protected override void InitPanel()
        {
            this.btnPreviewFrag.Enabled = false;
            this.ShowSpree(null);
        }

        protected override void OnUpdate()
        {
            this.FillFragList();
        }

        protected override void OnProgressChanged()
        {
            this.FillFragList();
        }

        #endregion BasePanel Overrides

        private void FillFragList()
        {
            this.lstFrags.BeginUpdate();
            this.lstFrags.Items.Clear();

            // The list stays empty until a full parse (or the cache) has filled FragMessages. It
            // is read by index because the parser may still be adding to it.
            if (this.Demo != null && this.Demo.FragMessages != null)
            {
                for (int i = 0; i < this.Demo.FragMessages.Count; i++)
                {
                    this.lstFrags.Items.Add(this.Frag2Item(this.Demo.FragMessages[i]));
                }
            }

            this.lstFrags.EndUpdate();
            this.grpFrags.Text = string.Format("Obituaries ({0})", this.lstFrags.Items.Count);
        }

        private ListViewItem Frag2Item(IPopupEvent frag)
        {
            ListViewItem item = new ListViewItem(frag.TimeString);
            item.ForeColor = Color.FromKnownColor(KnownColor.ControlDarkDark);
            item.UseItemStyleForSubItems = false;
            item.Tag = frag;

            ListViewItem.ListViewSubItem subItem = item.SubItems.Add(frag.CleanPopup);
            subItem.ForeColor = Color.FromKnownColor(KnownColor.ControlText);

            return item;
        }

        private IPopupEvent SelectedFrag
        {
            get
            {
                if (this.lstFrags.SelectedItems.Count != 1)
                {
                    return null;
                }

                return (IPopupEvent)this.lstFrags.SelectedItems[0].Tag;
            }
        }

        private void ShowSpree(KillingSpree spree)
        {
            this._spree = spree;
            this.lstSpree.Items.Clear();
            this.btnPreviewSpree.Enabled = spree != null;

            if (spree == null)
            {
                this.lblSpree.Text = "Select an obituary to see the attacker's killing spree.";
                return;
            }

            foreach (IPopupEvent kill in spree.Kills)
            {
                this.lstSpree.Items.Add(this.Frag2Item(kill));
            }

            IPopupEvent first = spree.Kills[0];
            IPopupEvent last = spree.Kills[spree.Kills.Count - 1];
            this.lblSpree.Text = string.Format("{0} kills by {1} within {2:0.0} seconds", spree.Kills.Count, Library.CleanString(first.AttackerName), (last.Time - first.Time) / 1000.0);
        }

        private void lstFrags_SelectedIndexChanged(object sender, EventArgs e)
        {
            IPopupEvent frag = this.SelectedFrag;
            this.btnPreviewFrag.Enabled = frag != null;

            if (frag == null)
            {
                this.ShowSpree(null);
                return;
            }

            // World kills have no attacker among the players; FindSpreeForFrag gives null for them.
            IPlayer attacker = null;
            this.Demo.Players.TryGetValue(frag.AttackerID, out attacker);

            KillingSpree spree = Library.FindSpreeForFrag(this.Demo, frag, attacker, SpreeSeconds, SpreeMinFrags);
            this.ShowSpree(spree);

            if (spree == null)
            {
                this.lblSpree.Text = "No killing spree starts with this obituary.";
            }
        }

        private void btnPreviewFrag_Click(object sender, EventArgs e)
        {
            IPopupEvent frag = this.SelectedFrag;
            if (frag == null)
            {
                return;
            }

            this.CutPreview(frag.Time, frag.Time, "frag_");
        }

        private void btnPreviewSpree_Click(object sender, EventArgs e)
        {
            if (this._spree == null)
            {
                return;
            }

            this.CutPreview(this._spree.Kills[0].Time, this._spree.Kills[this._spree.Kills.Count - 1].Time, "spree_");
        }

        /// <summary>
        /// Cuts the server-time range around the given frags into the game's preview folder and
        /// has it played when the cut is done.
        /// </summary>
        private void CutPreview(int firstTime, int lastTime, string prefix)
        {
            int start = Math.Max(0, firstTime - PreviewLeadTime);
            int stop = lastTime + PreviewTrailTime;

            BaseGame g = GUIManager.Games[Demo.DemoType];

            FileInfo fi = g.GetPreviewDemoPath(Demo, prefix + start + "-" + stop + "_");
            if (fi == null || Demo.IsState(DemoState.Cutting))
            {
                return;
            }

            Demo.ExportSettings.StartTime = start;
            Demo.ExportSettings.StopTime = stop;
            Demo.ExportSettings.Type = CutType.SNAPTIME;
            Demo.ExportSettings.Stream = new BinaryWriter(new StreamWriter(fi.FullName).BaseStream);
            Demo.ExportSettings.ExportFileName = fi.FullName;
            Demo.ExportSettings.DoCut = true;
            Demo.SetDemoState(DemoState.LaunchAfterCut);
            Manager.Parser.CutDemo(Demo);

            GUIManager.SetStatusmessage("Cutting preview: " + fi.Name, false);
        }
    }

    partial class FragPanel
    {
        #region Component Designer generated code

        private CustomGroupBox grpFrags;
        private ThemedListViewOwnerDraw lstFrags;
        private ColumnHeader colFragTime;
        private ColumnHeader colFragText;
        private CustomGroupBox grpSpree;
        private Label lblSpree;
        private ThemedListViewOwnerDraw lstSpree;
        private ColumnHeader colSpreeTime;
        private ColumnHeader colSpreeText;
        private Panel pnlButtons;
        private Button btnPreviewFrag;
        private Button btnPreviewSpree;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Method for designer support - do not modify the contents with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpFrags = new CustomGroupBox(this.components);
            this.lstFrags = new ThemedListViewOwnerDraw();
            this.colFragTime = new System.Windows.Forms.ColumnHeader();
            this.colFragText = new System.Windows.Forms.ColumnHeader();
            this.grpSpree = new CustomGroupBox(this.components);
            this.lstSpree = new ThemedListViewOwnerDraw();
            this.colSpreeTime = new System.Windows.Forms.ColumnHeader();
            this.colSpreeText = new System.Windows.Forms.ColumnHeader();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnPreviewFrag = new System.Windows.Forms.Button();
            this.btnPreviewSpree = new System.Windows.Forms.Button();
            this.lblSpree = new System.Windows.Forms.Label();
            this.grpFrags.SuspendLayout();
            this.grpSpree.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpFrags
            // 
            this.grpFrags.Controls.Add(this.lstFrags);
            this.grpFrags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpFrags.Font = new System.Drawing.Font("Segoe UI Symbol", 9F, System.Drawing.FontStyle.Bold);
            this.grpFrags.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.grpFrags.Icon = null;
            this.grpFrags.Image = null;
            this.grpFrags.IsTransparent = false;
            this.grpFrags.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.grpFrags.Location = new System.Drawing.Point(0, 0);
            this.grpFrags.Name = "grpFrags";
            this.grpFrags.Padding = new System.Windows.Forms.Padding(4, 22, 4, 4);
            this.grpFrags.Size = new System.Drawing.Size(462, 387);
            this.grpFrags.TabIndex = 0;
            this.grpFrags.Text = "Obituaries";
            // 
            // lstFrags
            // 
            this.lstFrags.BackColor = System.Drawing.Color.AliceBlue;
            this.lstFrags.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstFrags.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFragTime,
            this.colFragText});
            this.lstFrags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstFrags.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstFrags.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstFrags.FullRowSelect = true;
            this.lstFrags.HeaderBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(131)))), ((int)(((byte)(171)))), ((int)(((byte)(221)))));
            this.lstFrags.HeaderEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(227)))), ((int)(((byte)(255)))));
            this.lstFrags.HeaderStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(247)))), ((int)(((byte)(255)))));
            this.lstFrags.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstFrags.HideSelection = false;
            this.lstFrags.Location = new System.Drawing.Point(4, 22);
            this.lstFrags.LockColumnSize = true;
            this.lstFrags.MainColumn = 0;
            this.lstFrags.Margin = new System.Windows.Forms.Padding(0);
            this.lstFrags.MultiSelect = false;
            this.lstFrags.Name = "lstFrags";
            this.lstFrags.OwnerDraw = true;
            this.lstFrags.Size = new System.Drawing.Size(454, 361);
            this.lstFrags.TabIndex = 0;
            this.lstFrags.UseCompatibleStateImageBehavior = false;
            this.lstFrags.View = System.Windows.Forms.View.Details;
            this.lstFrags.SelectedIndexChanged += new System.EventHandler(this.lstFrags_SelectedIndexChanged);
            // 
            // colFragTime
            // 
            this.colFragTime.Text = "Time";
            this.colFragTime.Width = 60;
            // 
            // colFragText
            // 
            this.colFragText.Text = "Obituary";
            this.colFragText.Width = 374;
            // 
            // grpSpree
            // 
            this.grpSpree.Controls.Add(this.lstSpree);
            this.grpSpree.Controls.Add(this.pnlButtons);
            this.grpSpree.Controls.Add(this.lblSpree);
            this.grpSpree.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpSpree.Font = new System.Drawing.Font("Segoe UI Symbol", 9F, System.Drawing.FontStyle.Bold);
            this.grpSpree.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.grpSpree.Icon = null;
            this.grpSpree.Image = null;
            this.grpSpree.IsTransparent = false;
            this.grpSpree.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.grpSpree.Location = new System.Drawing.Point(0, 387);
            this.grpSpree.Name = "grpSpree";
            this.grpSpree.Padding = new System.Windows.Forms.Padding(4, 22, 4, 4);
            this.grpSpree.Size = new System.Drawing.Size(462, 221);
            this.grpSpree.TabIndex = 1;
            this.grpSpree.Text = "Killing Spree";
            // 
            // lstSpree
            // 
            this.lstSpree.BackColor = System.Drawing.Color.AliceBlue;
            this.lstSpree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstSpree.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSpreeTime,
            this.colSpreeText});
            this.lstSpree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstSpree.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstSpree.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstSpree.FullRowSelect = true;
            this.lstSpree.HeaderBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(131)))), ((int)(((byte)(171)))), ((int)(((byte)(221)))));
            this.lstSpree.HeaderEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(227)))), ((int)(((byte)(255)))));
            this.lstSpree.HeaderStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(247)))), ((int)(((byte)(255)))));
            this.lstSpree.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstSpree.Location = new System.Drawing.Point(4, 41);
            this.lstSpree.LockColumnSize = true;
            this.lstSpree.MainColumn = 0;
            this.lstSpree.Margin = new System.Windows.Forms.Padding(0);
            this.lstSpree.MultiSelect = false;
            this.lstSpree.Name = "lstSpree";
            this.lstSpree.OwnerDraw = true;
            this.lstSpree.Size = new System.Drawing.Size(454, 144);
            this.lstSpree.TabIndex = 1;
            this.lstSpree.UseCompatibleStateImageBehavior = false;
            this.lstSpree.View = System.Windows.Forms.View.Details;
            // 
            // colSpreeTime
            // 
            this.colSpreeTime.Text = "Time";
            this.colSpreeTime.Width = 60;
            // 
            // colSpreeText
            // 
            this.colSpreeText.Text = "Obituary";
            this.colSpreeText.Width = 374;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnPreviewFrag);
            this.pnlButtons.Controls.Add(this.btnPreviewSpree);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(4, 185);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(454, 32);
            this.pnlButtons.TabIndex = 2;
            // 
            // btnPreviewFrag
            // 
            this.btnPreviewFrag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPreviewFrag.Enabled = false;
            this.btnPreviewFrag.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPreviewFrag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPreviewFrag.Location = new System.Drawing.Point(237, 5);
            this.btnPreviewFrag.Name = "btnPreviewFrag";
            this.btnPreviewFrag.Size = new System.Drawing.Size(105, 23);
            this.btnPreviewFrag.TabIndex = 0;
            this.btnPreviewFrag.Text = "preview frag";
            this.btnPreviewFrag.UseVisualStyleBackColor = true;
            this.btnPreviewFrag.Click += new System.EventHandler(this.btnPreviewFrag_Click);
            // 
            // btnPreviewSpree
            // 
            this.btnPreviewSpree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPreviewSpree.Enabled = false;
            this.btnPreviewSpree.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPreviewSpree.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPreviewSpree.Location = new System.Drawing.Point(348, 5);
            this.btnPreviewSpree.Name = "btnPreviewSpree";
            this.btnPreviewSpree.Size = new System.Drawing.Size(105, 23);
            this.btnPreviewSpree.TabIndex = 1;
            this.btnPreviewSpree.Text = "preview spree";
            this.btnPreviewSpree.UseVisualStyleBackColor = true;
            this.btnPreviewSpree.Click += new System.EventHandler(this.btnPreviewSpree_Click);
            // 
            // lblSpree
            // 
            this.lblSpree.BackColor = System.Drawing.Color.Transparent;
            this.lblSpree.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSpree.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSpree.ForeColor = System.Drawing.Color.DarkMagenta;
            this.lblSpree.Location = new System.Drawing.Point(4, 22);
            this.lblSpree.Name = "lblSpree";
            this.lblSpree.Size = new System.Drawing.Size(454, 19);
            this.lblSpree.TabIndex = 3;
            this.lblSpree.Text = "Select an obituary to see the attacker's killing spree.";
            // 
            // FragPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpFrags);
            this.Controls.Add(this.grpSpree);
            this.Name = "FragPanel";
            this.Size = new System.Drawing.Size(462, 608);
            this.grpFrags.ResumeLayout(false);
            this.grpSpree.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
