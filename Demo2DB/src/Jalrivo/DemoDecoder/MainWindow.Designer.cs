using System;
using System.Windows.Forms;
using Jalrivo.DemoDecoder;

namespace Jalrivo.DemoDecoder {
    partial class MainWindow {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            lblDemoInfo = new Label();
            txtLog = new TextBox();
            cmbDropdown = new ComboBox();
            prgOverallProgress = new ProgressBar();
            prgCurrentDemoProgress = new ProgressBar();
            btnSearchFolder = new Button();
            btnStart = new Button();
            txtPath = new DemoParser.GUI.CueTextbox();
            SuspendLayout();
            //
            // lblDemoInfo
            //
            lblDemoInfo.AutoSize = true;
            lblDemoInfo.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblDemoInfo.Location = new System.Drawing.Point(12, 44);
            lblDemoInfo.Name = "lblDemoInfo";
            lblDemoInfo.Size = new System.Drawing.Size(0, 17);
            lblDemoInfo.TabIndex = 1;
            //
            // txtLog
            //
            txtLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtLog.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txtLog.Location = new System.Drawing.Point(12, 64);
            txtLog.Multiline = true;
            txtLog.Name = "txtLog";
            txtLog.ScrollBars = ScrollBars.Both;
            txtLog.Size = new System.Drawing.Size(731, 357);
            txtLog.TabIndex = 2;
            //
            // cmbDropdown
            //
            cmbDropdown.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmbDropdown.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDropdown.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            cmbDropdown.FormattingEnabled = true;
            cmbDropdown.Items.AddRange(new object[] {
            "Very CPU Intense",
            "Less CPU Intense",
            "Dont bite me"});
            cmbDropdown.Location = new System.Drawing.Point(545, 427);
            cmbDropdown.Name = "cmbDropdown";
            cmbDropdown.Size = new System.Drawing.Size(121, 23);
            cmbDropdown.TabIndex = 3;
            cmbDropdown.Visible = false;
            cmbDropdown.SelectedIndexChanged += cmbDropdown_SelectedIndexChanged;
            //
            // prgOverallProgress
            //
            prgOverallProgress.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            prgOverallProgress.Location = new System.Drawing.Point(12, 454);
            prgOverallProgress.Name = "prgOverallProgress";
            prgOverallProgress.Size = new System.Drawing.Size(730, 23);
            prgOverallProgress.TabIndex = 4;
            //
            // prgCurrentDemoProgress
            //
            prgCurrentDemoProgress.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            prgCurrentDemoProgress.Location = new System.Drawing.Point(12, 427);
            prgCurrentDemoProgress.Name = "prgCurrentDemoProgress";
            prgCurrentDemoProgress.Size = new System.Drawing.Size(654, 23);
            prgCurrentDemoProgress.TabIndex = 5;
            //
            // btnSearchFolder
            //
            btnSearchFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSearchFolder.AutoSize = true;
            btnSearchFolder.Font = new System.Drawing.Font("Segoe UI", 9F);
            btnSearchFolder.Location = new System.Drawing.Point(672, 10);
            btnSearchFolder.Name = "btnSearchFolder";
            btnSearchFolder.Size = new System.Drawing.Size(70, 25);
            btnSearchFolder.TabIndex = 7;
            btnSearchFolder.Text = "search";
            btnSearchFolder.UseVisualStyleBackColor = true;
            btnSearchFolder.Click += btnSearchFolder_Click;
            //
            // btnStart
            //
            btnStart.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnStart.AutoSize = true;
            btnStart.Font = new System.Drawing.Font("Segoe UI", 9F);
            btnStart.Location = new System.Drawing.Point(672, 426);
            btnStart.Name = "btnStart";
            btnStart.Size = new System.Drawing.Size(70, 25);
            btnStart.TabIndex = 8;
            btnStart.Text = "start";
            btnStart.UseVisualStyleBackColor = true;
            btnStart.Click += btnStart_Click;
            //
            // txtPath
            //
            txtPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtPath.CueText = "Search Demo Path";
            txtPath.Font = new System.Drawing.Font("Segoe UI", 9F);
            txtPath.Location = new System.Drawing.Point(12, 11);
            txtPath.Name = "txtPath";
            txtPath.Size = new System.Drawing.Size(654, 23);
            txtPath.TabIndex = 9;
            //
            // MainWindow
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(754, 490);
            Controls.Add(txtPath);
            Controls.Add(btnStart);
            Controls.Add(btnSearchFolder);
            Controls.Add(prgCurrentDemoProgress);
            Controls.Add(prgOverallProgress);
            Controls.Add(cmbDropdown);
            Controls.Add(txtLog);
            Controls.Add(lblDemoInfo);
            Name = "MainWindow";
            ShowIcon = false;
            Text = "Demo 2 DB Index Creator";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Label lblDemoInfo;
        private TextBox txtLog;
        private ComboBox cmbDropdown;
        private ProgressBar prgOverallProgress;
        private ProgressBar prgCurrentDemoProgress;
        private Button btnSearchFolder;
        private Button btnStart;
        private DemoParser.GUI.CueTextbox txtPath;
    }
}
