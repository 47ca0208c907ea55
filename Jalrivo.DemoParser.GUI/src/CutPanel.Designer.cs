namespace Jalrivo.DemoParser.GUI
{
    partial class CutPanel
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
            this.grpRange = new Jalrivo.DemoParser.GUI.CustomGroupBox(this.components);
            this.cmbType = new Jalrivo.DemoParser.GUI.CueComboBox();
            this.lblDemoExportName = new System.Windows.Forms.Label();
            this.txtStartTime = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtEndTime = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.grpMessages = new Jalrivo.DemoParser.GUI.CustomGroupBox(this.components);
            this.Remove_ServerMessages = new System.Windows.Forms.CheckBox();
            this.Remove_PickupMessages = new System.Windows.Forms.CheckBox();
            this.chkCutSettingsChkAll = new System.Windows.Forms.CheckBox();
            this.Remove_ChatMessages = new System.Windows.Forms.CheckBox();
            this.Remove_DisConnectMessages = new System.Windows.Forms.CheckBox();
            this.Remove_ConnectMessages = new System.Windows.Forms.CheckBox();
            this.grpObits = new Jalrivo.DemoParser.GUI.CustomGroupBox(this.components);
            this.lblShowNoObits = new System.Windows.Forms.Label();
            this.lblShowOnlySelfPopups = new System.Windows.Forms.Label();
            this.lblShowallObits = new System.Windows.Forms.Label();
            this.cmbPlayers = new Jalrivo.DemoParser.GUI.CueComboBox();
            this.chkShowTeamKills = new System.Windows.Forms.CheckBox();
            this.chkShowSelfkills = new System.Windows.Forms.CheckBox();
            this.txtReplaceName = new System.Windows.Forms.TextBox();
            this.chkShowPopup = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkReplaceName = new System.Windows.Forms.CheckBox();
            this.grpEvents = new Jalrivo.DemoParser.GUI.CustomGroupBox(this.components);
            this.Remove_ScreenShake = new System.Windows.Forms.CheckBox();
            this.grpEtpro = new Jalrivo.DemoParser.GUI.CustomGroupBox(this.components);
            this.chkRemETProChkAll = new System.Windows.Forms.CheckBox();
            this.Remove_EtproSatchelMessages = new System.Windows.Forms.CheckBox();
            this.Remove_EtproReviveMessages = new System.Windows.Forms.CheckBox();
            this.Remove_EtproDynamitePopups = new System.Windows.Forms.CheckBox();
            this.Remove_EtproConstructionMessages = new System.Windows.Forms.CheckBox();
            this.Remove_EtproObjectivePopups = new System.Windows.Forms.CheckBox();
            this.Remove_EtproDynamiteMessages = new System.Windows.Forms.CheckBox();
            this.Remove_EtproPopups = new System.Windows.Forms.CheckBox();
            this.Remove_EtproLandmineMessages = new System.Windows.Forms.CheckBox();
            this.Allow_ETPROExport = new System.Windows.Forms.CheckBox();
            this.Remove_EtproMessages = new System.Windows.Forms.CheckBox();
            this.lblNotScannedYet = new System.Windows.Forms.Label();
            this.grpApplySettings = new Jalrivo.DemoParser.GUI.CustomGroupBox(this.components);
            this.chkLaunchDemo = new System.Windows.Forms.CheckBox();
            this.btnCut = new System.Windows.Forms.Button();
            this.chkDefaultSettings = new System.Windows.Forms.CheckBox();
            this.grpRange.SuspendLayout();
            this.grpMessages.SuspendLayout();
            this.grpObits.SuspendLayout();
            this.grpEvents.SuspendLayout();
            this.grpEtpro.SuspendLayout();
            this.grpApplySettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpRange
            // 
            this.grpRange.Controls.Add(this.cmbType);
            this.grpRange.Controls.Add(this.lblDemoExportName);
            this.grpRange.Controls.Add(this.txtStartTime);
            this.grpRange.Controls.Add(this.label1);
            this.grpRange.Controls.Add(this.label2);
            this.grpRange.Controls.Add(this.txtEndTime);
            this.grpRange.Controls.Add(this.label3);
            this.grpRange.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpRange.Font = new System.Drawing.Font("Segoe UI Symbol", 9F, System.Drawing.FontStyle.Bold);
            this.grpRange.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.grpRange.Icon = null;
            this.grpRange.Image = null;
            this.grpRange.IsTransparent = false;
            this.grpRange.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.grpRange.Location = new System.Drawing.Point(0, 0);
            this.grpRange.Name = "grpRange";
            this.grpRange.Padding = new System.Windows.Forms.Padding(4, 22, 4, 4);
            this.grpRange.Size = new System.Drawing.Size(462, 91);
            this.grpRange.TabIndex = 0;
            this.grpRange.Text = "Cut Range";
            // 
            // cmbType
            // 
            this.cmbType.CueText = " Choose CutType                  e ";
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Items.AddRange(new object[] {
            "Snap Time",
            "Snap Number",
            "Snap Count"});
            this.cmbType.Location = new System.Drawing.Point(273, 36);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(149, 23);
            this.cmbType.TabIndex = 13;
            this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
            // 
            // lblDemoExportName
            // 
            this.lblDemoExportName.BackColor = System.Drawing.Color.Transparent;
            this.lblDemoExportName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDemoExportName.Location = new System.Drawing.Point(21, 62);
            this.lblDemoExportName.Name = "lblDemoExportName";
            this.lblDemoExportName.Size = new System.Drawing.Size(401, 19);
            this.lblDemoExportName.TabIndex = 12;
            // 
            // txtStartTime
            // 
            this.txtStartTime.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStartTime.Location = new System.Drawing.Point(21, 36);
            this.txtStartTime.Name = "txtStartTime";
            this.txtStartTime.Size = new System.Drawing.Size(84, 23);
            this.txtStartTime.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(18, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 15);
            this.label1.TabIndex = 7;
            this.label1.Text = "Cut Start Time";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(149, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 15);
            this.label2.TabIndex = 9;
            this.label2.Text = "Cut End Time";
            // 
            // txtEndTime
            // 
            this.txtEndTime.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEndTime.Location = new System.Drawing.Point(152, 36);
            this.txtEndTime.Name = "txtEndTime";
            this.txtEndTime.Size = new System.Drawing.Size(84, 23);
            this.txtEndTime.TabIndex = 10;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(270, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 15);
            this.label3.TabIndex = 11;
            this.label3.Text = "Cut Type";
            // 
            // grpMessages
            // 
            this.grpMessages.Controls.Add(this.Remove_ServerMessages);
            this.grpMessages.Controls.Add(this.Remove_PickupMessages);
            this.grpMessages.Controls.Add(this.chkCutSettingsChkAll);
            this.grpMessages.Controls.Add(this.Remove_ChatMessages);
            this.grpMessages.Controls.Add(this.Remove_DisConnectMessages);
            this.grpMessages.Controls.Add(this.Remove_ConnectMessages);
            this.grpMessages.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpMessages.Font = new System.Drawing.Font("Segoe UI Symbol", 9F, System.Drawing.FontStyle.Bold);
            this.grpMessages.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.grpMessages.Icon = null;
            this.grpMessages.Image = null;
            this.grpMessages.IsTransparent = false;
            this.grpMessages.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.grpMessages.Location = new System.Drawing.Point(0, 91);
            this.grpMessages.Name = "grpMessages";
            this.grpMessages.Padding = new System.Windows.Forms.Padding(4, 22, 4, 4);
            this.grpMessages.Size = new System.Drawing.Size(462, 88);
            this.grpMessages.TabIndex = 1;
            this.grpMessages.Text = "Messages";
            // 
            // Remove_ServerMessages
            // 
            this.Remove_ServerMessages.AutoSize = true;
            this.Remove_ServerMessages.BackColor = System.Drawing.Color.Transparent;
            this.Remove_ServerMessages.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_ServerMessages.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Remove_ServerMessages.Location = new System.Drawing.Point(21, 57);
            this.Remove_ServerMessages.Name = "Remove_ServerMessages";
            this.Remove_ServerMessages.Size = new System.Drawing.Size(158, 19);
            this.Remove_ServerMessages.TabIndex = 23;
            this.Remove_ServerMessages.Text = "Remove Server Messages";
            this.Remove_ServerMessages.UseVisualStyleBackColor = false;
            // 
            // Remove_PickupMessages
            // 
            this.Remove_PickupMessages.AutoSize = true;
            this.Remove_PickupMessages.BackColor = System.Drawing.Color.Transparent;
            this.Remove_PickupMessages.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_PickupMessages.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Remove_PickupMessages.Location = new System.Drawing.Point(21, 41);
            this.Remove_PickupMessages.Name = "Remove_PickupMessages";
            this.Remove_PickupMessages.Size = new System.Drawing.Size(162, 19);
            this.Remove_PickupMessages.TabIndex = 20;
            this.Remove_PickupMessages.Text = "Remove Pickup Messages";
            this.Remove_PickupMessages.UseVisualStyleBackColor = false;
            // 
            // chkCutSettingsChkAll
            // 
            this.chkCutSettingsChkAll.AutoSize = true;
            this.chkCutSettingsChkAll.BackColor = System.Drawing.Color.Transparent;
            this.chkCutSettingsChkAll.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCutSettingsChkAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkCutSettingsChkAll.Location = new System.Drawing.Point(251, 57);
            this.chkCutSettingsChkAll.Name = "chkCutSettingsChkAll";
            this.chkCutSettingsChkAll.Size = new System.Drawing.Size(74, 19);
            this.chkCutSettingsChkAll.TabIndex = 24;
            this.chkCutSettingsChkAll.Text = "Check all";
            this.chkCutSettingsChkAll.UseVisualStyleBackColor = false;
            this.chkCutSettingsChkAll.CheckedChanged += new System.EventHandler(this.chkCutSettingsChkAll_CheckedChanged);
            // 
            // Remove_ChatMessages
            // 
            this.Remove_ChatMessages.AutoSize = true;
            this.Remove_ChatMessages.BackColor = System.Drawing.Color.Transparent;
            this.Remove_ChatMessages.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_ChatMessages.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Remove_ChatMessages.Location = new System.Drawing.Point(21, 25);
            this.Remove_ChatMessages.Name = "Remove_ChatMessages";
            this.Remove_ChatMessages.Size = new System.Drawing.Size(151, 19);
            this.Remove_ChatMessages.TabIndex = 19;
            this.Remove_ChatMessages.Text = "Remove Chat Messages";
            this.Remove_ChatMessages.UseVisualStyleBackColor = false;
            // 
            // Remove_DisConnectMessages
            // 
            this.Remove_DisConnectMessages.AutoSize = true;
            this.Remove_DisConnectMessages.BackColor = System.Drawing.Color.Transparent;
            this.Remove_DisConnectMessages.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_DisConnectMessages.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Remove_DisConnectMessages.Location = new System.Drawing.Point(251, 41);
            this.Remove_DisConnectMessages.Name = "Remove_DisConnectMessages";
            this.Remove_DisConnectMessages.Size = new System.Drawing.Size(185, 19);
            this.Remove_DisConnectMessages.TabIndex = 22;
            this.Remove_DisConnectMessages.Text = "Remove Disconnect Messages";
            this.Remove_DisConnectMessages.UseVisualStyleBackColor = false;
            // 
            // Remove_ConnectMessages
            // 
            this.Remove_ConnectMessages.AutoSize = true;
            this.Remove_ConnectMessages.BackColor = System.Drawing.Color.Transparent;
            this.Remove_ConnectMessages.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_ConnectMessages.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Remove_ConnectMessages.Location = new System.Drawing.Point(251, 25);
            this.Remove_ConnectMessages.Name = "Remove_ConnectMessages";
            this.Remove_ConnectMessages.Size = new System.Drawing.Size(171, 19);
            this.Remove_ConnectMessages.TabIndex = 21;
            this.Remove_ConnectMessages.Text = "Remove Connect Messages";
            this.Remove_ConnectMessages.UseVisualStyleBackColor = false;
            // 
            // grpObits
            // 
            this.grpObits.Controls.Add(this.lblShowNoObits);
            this.grpObits.Controls.Add(this.lblShowOnlySelfPopups);
            this.grpObits.Controls.Add(this.lblShowallObits);
            this.grpObits.Controls.Add(this.cmbPlayers);
            this.grpObits.Controls.Add(this.chkShowTeamKills);
            this.grpObits.Controls.Add(this.chkShowSelfkills);
            this.grpObits.Controls.Add(this.txtReplaceName);
            this.grpObits.Controls.Add(this.chkShowPopup);
            this.grpObits.Controls.Add(this.label5);
            this.grpObits.Controls.Add(this.chkReplaceName);
            this.grpObits.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpObits.Font = new System.Drawing.Font("Segoe UI Symbol", 9F, System.Drawing.FontStyle.Bold);
            this.grpObits.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.grpObits.Icon = null;
            this.grpObits.Image = null;
            this.grpObits.IsTransparent = false;
            this.grpObits.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.grpObits.Location = new System.Drawing.Point(0, 179);
            this.grpObits.Name = "grpObits";
            this.grpObits.Padding = new System.Windows.Forms.Padding(4, 22, 4, 4);
            this.grpObits.Size = new System.Drawing.Size(462, 128);
            this.grpObits.TabIndex = 2;
            this.grpObits.Text = "Obituary Settings";
            // 
            // lblShowNoObits
            // 
            this.lblShowNoObits.AutoSize = true;
            this.lblShowNoObits.BackColor = System.Drawing.Color.Transparent;
            this.lblShowNoObits.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblShowNoObits.Font = new System.Drawing.Font("Segoe UI", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblShowNoObits.ForeColor = System.Drawing.Color.DarkMagenta;
            this.lblShowNoObits.Location = new System.Drawing.Point(23, 84);
            this.lblShowNoObits.Name = "lblShowNoObits";
            this.lblShowNoObits.Size = new System.Drawing.Size(82, 15);
            this.lblShowNoObits.TabIndex = 41;
            this.lblShowNoObits.Text = "Show no Obits";
            this.lblShowNoObits.Click += new System.EventHandler(this.lblShowNoObits_Click);
            // 
            // lblShowOnlySelfPopups
            // 
            this.lblShowOnlySelfPopups.AutoSize = true;
            this.lblShowOnlySelfPopups.BackColor = System.Drawing.Color.Transparent;
            this.lblShowOnlySelfPopups.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblShowOnlySelfPopups.Font = new System.Drawing.Font("Segoe UI", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblShowOnlySelfPopups.ForeColor = System.Drawing.Color.DarkMagenta;
            this.lblShowOnlySelfPopups.Location = new System.Drawing.Point(22, 99);
            this.lblShowOnlySelfPopups.Name = "lblShowOnlySelfPopups";
            this.lblShowOnlySelfPopups.Size = new System.Drawing.Size(190, 15);
            this.lblShowOnlySelfPopups.TabIndex = 40;
            this.lblShowOnlySelfPopups.Text = "Show only Popups from POV Client";
            this.lblShowOnlySelfPopups.Click += new System.EventHandler(this.lblShowOnlySelfPopups_Click);
            // 
            // lblShowallObits
            // 
            this.lblShowallObits.AutoSize = true;
            this.lblShowallObits.BackColor = System.Drawing.Color.Transparent;
            this.lblShowallObits.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblShowallObits.Font = new System.Drawing.Font("Segoe UI", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblShowallObits.ForeColor = System.Drawing.Color.DarkMagenta;
            this.lblShowallObits.Location = new System.Drawing.Point(22, 69);
            this.lblShowallObits.Name = "lblShowallObits";
            this.lblShowallObits.Size = new System.Drawing.Size(82, 15);
            this.lblShowallObits.TabIndex = 39;
            this.lblShowallObits.Text = "Show all Obits";
            this.lblShowallObits.Click += new System.EventHandler(this.lblShowallObits_Click);
            // 
            // cmbPlayers
            // 
            this.cmbPlayers.CueText = " Choose Player                          e ";
            this.cmbPlayers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPlayers.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cmbPlayers.FormattingEnabled = true;
            this.cmbPlayers.Items.AddRange(new object[] {
            "Snap Time",
            "Snap Number",
            "Snap Count"});
            this.cmbPlayers.Location = new System.Drawing.Point(21, 42);
            this.cmbPlayers.Name = "cmbPlayers";
            this.cmbPlayers.Size = new System.Drawing.Size(174, 23);
            this.cmbPlayers.TabIndex = 38;
            this.cmbPlayers.SelectedIndexChanged += new System.EventHandler(this.cmbPlayers_SelectedIndexChanged);
            // 
            // chkShowTeamKills
            // 
            this.chkShowTeamKills.AutoSize = true;
            this.chkShowTeamKills.BackColor = System.Drawing.Color.Transparent;
            this.chkShowTeamKills.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkShowTeamKills.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkShowTeamKills.Location = new System.Drawing.Point(251, 100);
            this.chkShowTeamKills.Name = "chkShowTeamKills";
            this.chkShowTeamKills.Size = new System.Drawing.Size(108, 19);
            this.chkShowTeamKills.TabIndex = 31;
            this.chkShowTeamKills.Text = "Show Teamkills";
            this.chkShowTeamKills.UseVisualStyleBackColor = false;
            this.chkShowTeamKills.CheckedChanged += new System.EventHandler(this.chkShowTeamKills_CheckedChanged);
            // 
            // chkShowSelfkills
            // 
            this.chkShowSelfkills.AutoSize = true;
            this.chkShowSelfkills.BackColor = System.Drawing.Color.Transparent;
            this.chkShowSelfkills.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkShowSelfkills.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkShowSelfkills.Location = new System.Drawing.Point(251, 84);
            this.chkShowSelfkills.Name = "chkShowSelfkills";
            this.chkShowSelfkills.Size = new System.Drawing.Size(97, 19);
            this.chkShowSelfkills.TabIndex = 30;
            this.chkShowSelfkills.Text = "Show Selfkills";
            this.chkShowSelfkills.UseVisualStyleBackColor = false;
            this.chkShowSelfkills.CheckedChanged += new System.EventHandler(this.chkShowSelfkills_CheckedChanged);
            // 
            // txtReplaceName
            // 
            this.txtReplaceName.Enabled = false;
            this.txtReplaceName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtReplaceName.Location = new System.Drawing.Point(251, 42);
            this.txtReplaceName.Name = "txtReplaceName";
            this.txtReplaceName.Size = new System.Drawing.Size(186, 23);
            this.txtReplaceName.TabIndex = 34;
            this.txtReplaceName.Visible = false;
            this.txtReplaceName.TextChanged += new System.EventHandler(this.txtReplaceName_TextChanged);
            // 
            // chkShowPopup
            // 
            this.chkShowPopup.AutoSize = true;
            this.chkShowPopup.BackColor = System.Drawing.Color.Transparent;
            this.chkShowPopup.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkShowPopup.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkShowPopup.Location = new System.Drawing.Point(251, 68);
            this.chkShowPopup.Name = "chkShowPopup";
            this.chkShowPopup.Size = new System.Drawing.Size(98, 19);
            this.chkShowPopup.TabIndex = 32;
            this.chkShowPopup.Text = "Show Popups";
            this.chkShowPopup.UseVisualStyleBackColor = false;
            this.chkShowPopup.CheckedChanged += new System.EventHandler(this.chkShowPopup_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(18, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(74, 15);
            this.label5.TabIndex = 36;
            this.label5.Text = "Demo Player";
            // 
            // chkReplaceName
            // 
            this.chkReplaceName.AutoSize = true;
            this.chkReplaceName.BackColor = System.Drawing.Color.Transparent;
            this.chkReplaceName.Enabled = false;
            this.chkReplaceName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkReplaceName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkReplaceName.Location = new System.Drawing.Point(251, 24);
            this.chkReplaceName.Name = "chkReplaceName";
            this.chkReplaceName.Size = new System.Drawing.Size(102, 19);
            this.chkReplaceName.TabIndex = 35;
            this.chkReplaceName.Text = "Replace Name";
            this.chkReplaceName.UseVisualStyleBackColor = false;
            this.chkReplaceName.Visible = false;
            this.chkReplaceName.CheckedChanged += new System.EventHandler(this.chkReplaceName_CheckedChanged);
            // 
            // grpEvents
            // 
            this.grpEvents.Controls.Add(this.Remove_ScreenShake);
            this.grpEvents.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpEvents.Font = new System.Drawing.Font("Segoe UI Symbol", 9F, System.Drawing.FontStyle.Bold);
            this.grpEvents.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.grpEvents.Icon = null;
            this.grpEvents.Image = null;
            this.grpEvents.IsTransparent = false;
            this.grpEvents.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.grpEvents.Location = new System.Drawing.Point(0, 307);
            this.grpEvents.Name = "grpEvents";
            this.grpEvents.Padding = new System.Windows.Forms.Padding(4, 22, 4, 4);
            this.grpEvents.Size = new System.Drawing.Size(462, 57);
            this.grpEvents.TabIndex = 3;
            this.grpEvents.Text = "Events";
            // 
            // Remove_ScreenShake
            // 
            this.Remove_ScreenShake.AutoSize = true;
            this.Remove_ScreenShake.BackColor = System.Drawing.Color.Transparent;
            this.Remove_ScreenShake.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_ScreenShake.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Remove_ScreenShake.Location = new System.Drawing.Point(21, 25);
            this.Remove_ScreenShake.Name = "Remove_ScreenShake";
            this.Remove_ScreenShake.Size = new System.Drawing.Size(146, 19);
            this.Remove_ScreenShake.TabIndex = 18;
            this.Remove_ScreenShake.Text = "Remove Screen Shakes";
            this.Remove_ScreenShake.UseVisualStyleBackColor = false;
            // 
            // grpEtpro
            // 
            this.grpEtpro.Controls.Add(this.chkRemETProChkAll);
            this.grpEtpro.Controls.Add(this.Remove_EtproSatchelMessages);
            this.grpEtpro.Controls.Add(this.Remove_EtproReviveMessages);
            this.grpEtpro.Controls.Add(this.Remove_EtproDynamitePopups);
            this.grpEtpro.Controls.Add(this.Remove_EtproConstructionMessages);
            this.grpEtpro.Controls.Add(this.Remove_EtproObjectivePopups);
            this.grpEtpro.Controls.Add(this.Remove_EtproDynamiteMessages);
            this.grpEtpro.Controls.Add(this.Remove_EtproPopups);
            this.grpEtpro.Controls.Add(this.Remove_EtproLandmineMessages);
            this.grpEtpro.Controls.Add(this.Allow_ETPROExport);
            this.grpEtpro.Controls.Add(this.Remove_EtproMessages);
            this.grpEtpro.Controls.Add(this.lblNotScannedYet);
            this.grpEtpro.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpEtpro.Font = new System.Drawing.Font("Segoe UI Symbol", 9F, System.Drawing.FontStyle.Bold);
            this.grpEtpro.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.grpEtpro.Icon = null;
            this.grpEtpro.Image = null;
            this.grpEtpro.IsTransparent = false;
            this.grpEtpro.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.grpEtpro.Location = new System.Drawing.Point(0, 364);
            this.grpEtpro.Name = "grpEtpro";
            this.grpEtpro.Padding = new System.Windows.Forms.Padding(4, 22, 4, 4);
            this.grpEtpro.Size = new System.Drawing.Size(462, 165);
            this.grpEtpro.TabIndex = 4;
            this.grpEtpro.Text = "ETPro Specific";
            // 
            // chkRemETProChkAll
            // 
            this.chkRemETProChkAll.AutoSize = true;
            this.chkRemETProChkAll.BackColor = System.Drawing.Color.Transparent;
            this.chkRemETProChkAll.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkRemETProChkAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkRemETProChkAll.Location = new System.Drawing.Point(251, 142);
            this.chkRemETProChkAll.Name = "chkRemETProChkAll";
            this.chkRemETProChkAll.Size = new System.Drawing.Size(74, 19);
            this.chkRemETProChkAll.TabIndex = 29;
            this.chkRemETProChkAll.Text = "Check all";
            this.chkRemETProChkAll.UseVisualStyleBackColor = false;
            this.chkRemETProChkAll.CheckedChanged += new System.EventHandler(this.chkRemETProChkAll_CheckedChanged);
            // 
            // Remove_EtproSatchelMessages
            // 
            this.Remove_EtproSatchelMessages.AutoSize = true;
            this.Remove_EtproSatchelMessages.BackColor = System.Drawing.Color.Transparent;
            this.Remove_EtproSatchelMessages.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_EtproSatchelMessages.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Remove_EtproSatchelMessages.Location = new System.Drawing.Point(21, 126);
            this.Remove_EtproSatchelMessages.Name = "Remove_EtproSatchelMessages";
            this.Remove_EtproSatchelMessages.Size = new System.Drawing.Size(164, 19);
            this.Remove_EtproSatchelMessages.TabIndex = 30;
            this.Remove_EtproSatchelMessages.Text = "Remove Satchel Messages";
            this.Remove_EtproSatchelMessages.UseVisualStyleBackColor = false;
            // 
            // Remove_EtproReviveMessages
            // 
            this.Remove_EtproReviveMessages.AutoSize = true;
            this.Remove_EtproReviveMessages.BackColor = System.Drawing.Color.Transparent;
            this.Remove_EtproReviveMessages.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_EtproReviveMessages.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Remove_EtproReviveMessages.Location = new System.Drawing.Point(251, 126);
            this.Remove_EtproReviveMessages.Name = "Remove_EtproReviveMessages";
            this.Remove_EtproReviveMessages.Size = new System.Drawing.Size(160, 19);
            this.Remove_EtproReviveMessages.TabIndex = 31;
            this.Remove_EtproReviveMessages.Text = "Remove Revive Messages";
            this.Remove_EtproReviveMessages.UseVisualStyleBackColor = false;
            // 
            // Remove_EtproDynamitePopups
            // 
            this.Remove_EtproDynamitePopups.AutoSize = true;
            this.Remove_EtproDynamitePopups.BackColor = System.Drawing.Color.Transparent;
            this.Remove_EtproDynamitePopups.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_EtproDynamitePopups.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Remove_EtproDynamitePopups.Location = new System.Drawing.Point(21, 110);
            this.Remove_EtproDynamitePopups.Name = "Remove_EtproDynamitePopups";
            this.Remove_EtproDynamitePopups.Size = new System.Drawing.Size(166, 19);
            this.Remove_EtproDynamitePopups.TabIndex = 33;
            this.Remove_EtproDynamitePopups.Text = "Remove Dynamite Popups";
            this.Remove_EtproDynamitePopups.UseVisualStyleBackColor = false;
            // 
            // Remove_EtproConstructionMessages
            // 
            this.Remove_EtproConstructionMessages.AutoSize = true;
            this.Remove_EtproConstructionMessages.BackColor = System.Drawing.Color.Transparent;
            this.Remove_EtproConstructionMessages.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_EtproConstructionMessages.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Remove_EtproConstructionMessages.Location = new System.Drawing.Point(251, 110);
            this.Remove_EtproConstructionMessages.Name = "Remove_EtproConstructionMessages";
            this.Remove_EtproConstructionMessages.Size = new System.Drawing.Size(195, 19);
            this.Remove_EtproConstructionMessages.TabIndex = 32;
            this.Remove_EtproConstructionMessages.Text = "Remove Construction Messages";
            this.Remove_EtproConstructionMessages.UseVisualStyleBackColor = false;
            // 
            // Remove_EtproObjectivePopups
            // 
            this.Remove_EtproObjectivePopups.AutoSize = true;
            this.Remove_EtproObjectivePopups.BackColor = System.Drawing.Color.Transparent;
            this.Remove_EtproObjectivePopups.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_EtproObjectivePopups.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Remove_EtproObjectivePopups.Location = new System.Drawing.Point(21, 94);
            this.Remove_EtproObjectivePopups.Name = "Remove_EtproObjectivePopups";
            this.Remove_EtproObjectivePopups.Size = new System.Drawing.Size(165, 19);
            this.Remove_EtproObjectivePopups.TabIndex = 28;
            this.Remove_EtproObjectivePopups.Text = "Remove Objective Popups";
            this.Remove_EtproObjectivePopups.UseVisualStyleBackColor = false;
            // 
            // Remove_EtproDynamiteMessages
            // 
            this.Remove_EtproDynamiteMessages.AutoSize = true;
            this.Remove_EtproDynamiteMessages.BackColor = System.Drawing.Color.Transparent;
            this.Remove_EtproDynamiteMessages.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_EtproDynamiteMessages.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Remove_EtproDynamiteMessages.Location = new System.Drawing.Point(251, 94);
            this.Remove_EtproDynamiteMessages.Name = "Remove_EtproDynamiteMessages";
            this.Remove_EtproDynamiteMessages.Size = new System.Drawing.Size(177, 19);
            this.Remove_EtproDynamiteMessages.TabIndex = 23;
            this.Remove_EtproDynamiteMessages.Text = "Remove Dynamite Messages";
            this.Remove_EtproDynamiteMessages.UseVisualStyleBackColor = false;
            // 
            // Remove_EtproPopups
            // 
            this.Remove_EtproPopups.AutoSize = true;
            this.Remove_EtproPopups.BackColor = System.Drawing.Color.Transparent;
            this.Remove_EtproPopups.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_EtproPopups.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Remove_EtproPopups.Location = new System.Drawing.Point(21, 78);
            this.Remove_EtproPopups.Name = "Remove_EtproPopups";
            this.Remove_EtproPopups.Size = new System.Drawing.Size(127, 19);
            this.Remove_EtproPopups.TabIndex = 26;
            this.Remove_EtproPopups.Text = "Remove all Popups";
            this.Remove_EtproPopups.UseVisualStyleBackColor = false;
            // 
            // Remove_EtproLandmineMessages
            // 
            this.Remove_EtproLandmineMessages.AutoSize = true;
            this.Remove_EtproLandmineMessages.BackColor = System.Drawing.Color.Transparent;
            this.Remove_EtproLandmineMessages.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_EtproLandmineMessages.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Remove_EtproLandmineMessages.Location = new System.Drawing.Point(251, 78);
            this.Remove_EtproLandmineMessages.Name = "Remove_EtproLandmineMessages";
            this.Remove_EtproLandmineMessages.Size = new System.Drawing.Size(179, 19);
            this.Remove_EtproLandmineMessages.TabIndex = 27;
            this.Remove_EtproLandmineMessages.Text = "Remove Landmine Messages";
            this.Remove_EtproLandmineMessages.UseVisualStyleBackColor = false;
            // 
            // Allow_ETPROExport
            // 
            this.Allow_ETPROExport.AutoSize = true;
            this.Allow_ETPROExport.BackColor = System.Drawing.Color.Transparent;
            this.Allow_ETPROExport.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Allow_ETPROExport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Allow_ETPROExport.Location = new System.Drawing.Point(21, 62);
            this.Allow_ETPROExport.Name = "Allow_ETPROExport";
            this.Allow_ETPROExport.Size = new System.Drawing.Size(150, 19);
            this.Allow_ETPROExport.TabIndex = 24;
            this.Allow_ETPROExport.Text = "Allow ETPro Processing";
            this.Allow_ETPROExport.UseVisualStyleBackColor = false;
            // 
            // Remove_EtproMessages
            // 
            this.Remove_EtproMessages.AutoSize = true;
            this.Remove_EtproMessages.BackColor = System.Drawing.Color.Transparent;
            this.Remove_EtproMessages.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_EtproMessages.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Remove_EtproMessages.Location = new System.Drawing.Point(251, 62);
            this.Remove_EtproMessages.Name = "Remove_EtproMessages";
            this.Remove_EtproMessages.Size = new System.Drawing.Size(138, 19);
            this.Remove_EtproMessages.TabIndex = 25;
            this.Remove_EtproMessages.Text = "Remove all Messages";
            this.Remove_EtproMessages.UseVisualStyleBackColor = false;
            // 
            // lblNotScannedYet
            // 
            this.lblNotScannedYet.BackColor = System.Drawing.Color.Transparent;
            this.lblNotScannedYet.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblNotScannedYet.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNotScannedYet.ForeColor = System.Drawing.Color.DarkMagenta;
            this.lblNotScannedYet.Location = new System.Drawing.Point(4, 22);
            this.lblNotScannedYet.Name = "lblNotScannedYet";
            this.lblNotScannedYet.Size = new System.Drawing.Size(454, 41);
            this.lblNotScannedYet.TabIndex = 87;
            this.lblNotScannedYet.Text = "Warning! ETPro specific processing is known to be very CPU intense and will certa" +
    "inly increase Export Time.";
            // 
            // grpApplySettings
            // 
            this.grpApplySettings.Controls.Add(this.chkLaunchDemo);
            this.grpApplySettings.Controls.Add(this.btnCut);
            this.grpApplySettings.Controls.Add(this.chkDefaultSettings);
            this.grpApplySettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpApplySettings.Font = new System.Drawing.Font("Segoe UI Symbol", 9F, System.Drawing.FontStyle.Bold);
            this.grpApplySettings.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.grpApplySettings.Icon = null;
            this.grpApplySettings.Image = null;
            this.grpApplySettings.IsTransparent = false;
            this.grpApplySettings.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.grpApplySettings.Location = new System.Drawing.Point(0, 529);
            this.grpApplySettings.Name = "grpApplySettings";
            this.grpApplySettings.Padding = new System.Windows.Forms.Padding(4, 22, 4, 4);
            this.grpApplySettings.Size = new System.Drawing.Size(462, 59);
            this.grpApplySettings.TabIndex = 5;
            this.grpApplySettings.Text = "Apply Settings";
            // 
            // chkLaunchDemo
            // 
            this.chkLaunchDemo.AutoSize = true;
            this.chkLaunchDemo.BackColor = System.Drawing.Color.Transparent;
            this.chkLaunchDemo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkLaunchDemo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkLaunchDemo.Location = new System.Drawing.Point(238, 25);
            this.chkLaunchDemo.Name = "chkLaunchDemo";
            this.chkLaunchDemo.Size = new System.Drawing.Size(132, 19);
            this.chkLaunchDemo.TabIndex = 28;
            this.chkLaunchDemo.Text = "Play Demo after Cut";
            this.chkLaunchDemo.UseVisualStyleBackColor = false;
            // 
            // btnCut
            // 
            this.btnCut.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCut.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCut.Location = new System.Drawing.Point(376, 21);
            this.btnCut.Name = "btnCut";
            this.btnCut.Size = new System.Drawing.Size(69, 23);
            this.btnCut.TabIndex = 26;
            this.btnCut.Text = "cut demo";
            this.btnCut.UseVisualStyleBackColor = true;
            this.btnCut.Click += new System.EventHandler(this.btnCut_Click);
            // 
            // chkDefaultSettings
            // 
            this.chkDefaultSettings.AutoSize = true;
            this.chkDefaultSettings.BackColor = System.Drawing.Color.Transparent;
            this.chkDefaultSettings.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkDefaultSettings.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkDefaultSettings.Location = new System.Drawing.Point(7, 25);
            this.chkDefaultSettings.Name = "chkDefaultSettings";
            this.chkDefaultSettings.Size = new System.Drawing.Size(132, 19);
            this.chkDefaultSettings.TabIndex = 27;
            this.chkDefaultSettings.Text = "Edit Default Settings";
            this.chkDefaultSettings.UseVisualStyleBackColor = false;
            this.chkDefaultSettings.Visible = false;
            // 
            // CutPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Controls.Add(this.grpApplySettings);
            this.Controls.Add(this.grpEtpro);
            this.Controls.Add(this.grpEvents);
            this.Controls.Add(this.grpObits);
            this.Controls.Add(this.grpMessages);
            this.Controls.Add(this.grpRange);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CutPanel";
            this.Size = new System.Drawing.Size(462, 597);
            this.grpRange.ResumeLayout(false);
            this.grpRange.PerformLayout();
            this.grpMessages.ResumeLayout(false);
            this.grpMessages.PerformLayout();
            this.grpObits.ResumeLayout(false);
            this.grpObits.PerformLayout();
            this.grpEvents.ResumeLayout(false);
            this.grpEvents.PerformLayout();
            this.grpEtpro.ResumeLayout(false);
            this.grpEtpro.PerformLayout();
            this.grpApplySettings.ResumeLayout(false);
            this.grpApplySettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CustomGroupBox grpRange;
        private CustomGroupBox grpMessages;
        private CustomGroupBox grpObits;
        private CustomGroupBox grpEvents;
        private CustomGroupBox grpEtpro;
        private CustomGroupBox grpApplySettings;
        private System.Windows.Forms.Label lblShowNoObits;
        private System.Windows.Forms.Label lblNotScannedYet;
    }
}
