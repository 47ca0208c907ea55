namespace Jalrivo.DemoParser.GUI
{
    partial class DemoBrowser
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.demoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnInfoPanel = new System.Windows.Forms.ToolStripButton();
            this.pnlNavigation = new System.Windows.Forms.Panel();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnForward = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.cmbDrive = new Jalrivo.DemoParser.GUI.DriveComboBox();
            this.txtPath = new Jalrivo.DemoParser.GUI.CueTextbox();
            this.txtSearch = new Jalrivo.DemoParser.GUI.CueTextbox();
            this.lstDemos = new Jalrivo.DemoParser.GUI.ThemedListViewOwnerDraw();
            this.imgDemos = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip.SuspendLayout();
            this.pnlNavigation.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.demoToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.btnInfoPanel});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(623, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.searchToolStripMenuItem,
            this.toolStripSeparator1,
            this.quitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.searchToolStripMenuItem.Text = "&Search Database...";
            this.searchToolStripMenuItem.Click += new System.EventHandler(this.searchToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // quitToolStripMenuItem
            // 
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            this.quitToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.quitToolStripMenuItem.Text = "&Quit";
            // 
            // demoToolStripMenuItem
            // 
            this.demoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playToolStripMenuItem});
            this.demoToolStripMenuItem.Name = "demoToolStripMenuItem";
            this.demoToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
            this.demoToolStripMenuItem.Text = "&Demo";
            // 
            // playToolStripMenuItem
            // 
            this.playToolStripMenuItem.Name = "playToolStripMenuItem";
            this.playToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.playToolStripMenuItem.Text = "&Play in Game";
            this.playToolStripMenuItem.Click += new System.EventHandler(this.playToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.updateToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.updateToolStripMenuItem.Text = "Check for &Updates";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // btnInfoPanel
            // 
            this.btnInfoPanel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnInfoPanel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnInfoPanel.Name = "btnInfoPanel";
            this.btnInfoPanel.Size = new System.Drawing.Size(96, 20);
            this.btnInfoPanel.Text = "Show Info Panel";
            // 
            // pnlNavigation
            // 
            this.pnlNavigation.Controls.Add(this.btnBack);
            this.pnlNavigation.Controls.Add(this.btnForward);
            this.pnlNavigation.Controls.Add(this.btnUp);
            this.pnlNavigation.Controls.Add(this.cmbDrive);
            this.pnlNavigation.Controls.Add(this.txtPath);
            this.pnlNavigation.Controls.Add(this.txtSearch);
            this.pnlNavigation.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlNavigation.Location = new System.Drawing.Point(0, 24);
            this.pnlNavigation.Name = "pnlNavigation";
            this.pnlNavigation.Size = new System.Drawing.Size(623, 30);
            this.pnlNavigation.TabIndex = 1;
            // 
            // btnBack
            // 
            this.btnBack.Enabled = false;
            this.btnBack.Image = global::Jalrivo.DemoParser.GUI.Properties.Resources.folder_previous;
            this.btnBack.Location = new System.Drawing.Point(3, 3);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(26, 24);
            this.btnBack.TabIndex = 0;
            this.toolTip.SetToolTip(this.btnBack, "Back");
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnForward
            // 
            this.btnForward.Enabled = false;
            this.btnForward.Image = global::Jalrivo.DemoParser.GUI.Properties.Resources.folder_next;
            this.btnForward.Location = new System.Drawing.Point(31, 3);
            this.btnForward.Name = "btnForward";
            this.btnForward.Size = new System.Drawing.Size(26, 24);
            this.btnForward.TabIndex = 1;
            this.toolTip.SetToolTip(this.btnForward, "Forward");
            this.btnForward.UseVisualStyleBackColor = true;
            this.btnForward.Click += new System.EventHandler(this.btnForward_Click);
            // 
            // btnUp
            // 
            this.btnUp.Enabled = false;
            this.btnUp.Image = global::Jalrivo.DemoParser.GUI.Properties.Resources.folder_up;
            this.btnUp.Location = new System.Drawing.Point(59, 3);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(26, 24);
            this.btnUp.TabIndex = 2;
            this.toolTip.SetToolTip(this.btnUp, "Up");
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // cmbDrive
            // 
            this.cmbDrive.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cmbDrive.Location = new System.Drawing.Point(90, 4);
            this.cmbDrive.Name = "cmbDrive";
            this.cmbDrive.Size = new System.Drawing.Size(110, 23);
            this.cmbDrive.TabIndex = 3;
            this.cmbDrive.DriveChanged += new Jalrivo.DemoParser.GUI.DirectoryChangedHandler(this.cmbDrive_DriveChanged);
            // 
            // txtPath
            // 
            this.txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPath.CueText = "Path";
            this.txtPath.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtPath.Location = new System.Drawing.Point(205, 4);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(263, 23);
            this.txtPath.TabIndex = 4;
            this.txtPath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPath_KeyDown);
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearch.CueText = "Search";
            this.txtSearch.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtSearch.Location = new System.Drawing.Point(473, 4);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(146, 23);
            this.txtSearch.TabIndex = 5;
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            // 
            // lstDemos
            // 
            this.lstDemos.BackColor = System.Drawing.Color.White;
            this.lstDemos.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstDemos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstDemos.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstDemos.FullRowSelect = true;
            this.lstDemos.HeaderBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(131)))), ((int)(((byte)(171)))), ((int)(((byte)(221)))));
            this.lstDemos.HeaderEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(227)))), ((int)(((byte)(255)))));
            this.lstDemos.HeaderStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(247)))), ((int)(((byte)(255)))));
            this.lstDemos.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstDemos.HideSelection = false;
            this.lstDemos.Location = new System.Drawing.Point(0, 54);
            this.lstDemos.LockColumnSize = false;
            this.lstDemos.MainColumn = 0;
            this.lstDemos.Margin = new System.Windows.Forms.Padding(0);
            this.lstDemos.MultiSelect = false;
            this.lstDemos.Name = "lstDemos";
            this.lstDemos.OwnerDraw = true;
            this.lstDemos.Size = new System.Drawing.Size(623, 626);
            this.lstDemos.SmallImageList = this.imgDemos;
            this.lstDemos.TabIndex = 2;
            this.lstDemos.UseCompatibleStateImageBehavior = false;
            this.lstDemos.View = System.Windows.Forms.View.Details;
            this.lstDemos.ItemActivate += new System.EventHandler(this.lstDemos_ItemActivate);
            this.lstDemos.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstDemos_ItemSelectionChanged);
            // 
            // imgDemos
            // 
            this.imgDemos.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgDemos.ImageSize = new System.Drawing.Size(16, 16);
            this.imgDemos.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // DemoBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lstDemos);
            this.Controls.Add(this.pnlNavigation);
            this.Controls.Add(this.menuStrip);
            this.Name = "DemoBrowser";
            this.Size = new System.Drawing.Size(623, 680);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.pnlNavigation.ResumeLayout(false);
            this.pnlNavigation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem quitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem demoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem playToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        public System.Windows.Forms.ToolStripButton btnInfoPanel;
        private System.Windows.Forms.Panel pnlNavigation;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnForward;
        private System.Windows.Forms.Button btnUp;
        private DriveComboBox cmbDrive;
        private CueTextbox txtPath;
        private CueTextbox txtSearch;
        private ThemedListViewOwnerDraw lstDemos;
        private System.Windows.Forms.ImageList imgDemos;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
