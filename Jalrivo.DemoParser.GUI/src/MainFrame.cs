/*
 * Builds the main window: a demo browser filling the space left of a right-docked info panel with
 * a 60-pixel header, which holds a tool strip over stacked content panels, plus a status strip
 * along the bottom. The constructor lays out the designer controls, then docks every content panel
 * to fill and hides it. When glass is enabled, the frame is extended 60 pixels down and the Load
 * handler makes the panel backgrounds transparent.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Jalrivo.GUI;
using Jalrivo.DemoParser.GUI.Properties;

namespace Jalrivo.DemoParser.GUI {
    public class MainFrame : Form {
        #region Designer
        private IContainer components;
        public StatusStrip statusStrip;
        public ToolStripStatusLabel lblStatus;
        public DemoBrowser demoBrowser;
        private Panel pnlDevider;
        public ToolStrip toolStrip;
        public Panel pnlContent;
        private MainInfoPanel mainInfoPanel;
        public RPanel pnlMainInfo;
        public InfoPanel pnlHomePanel;
        public CutPanel pnlCutPanel;
        public ToolStripButton ctrHomePanel;
        public ToolStripButton ctrCutPanel;
        private ToolStripButton ctrMessagePanel;
        public MessagePanel pnlMessagePanel;

        public FragPanel pnlFragPanel;
        public ToolStripButton ctrFragPanel;
        
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrame));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.demoBrowser = new Jalrivo.DemoParser.GUI.DemoBrowser();
            this.pnlMainInfo = new Jalrivo.DemoParser.GUI.RPanel();
            this.mainInfoPanel = new Jalrivo.DemoParser.GUI.MainInfoPanel();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.pnlFragPanel = new Jalrivo.DemoParser.GUI.FragPanel();
            this.pnlMessagePanel = new Jalrivo.DemoParser.GUI.MessagePanel();
            this.pnlCutPanel = new Jalrivo.DemoParser.GUI.CutPanel();
            this.pnlHomePanel = new Jalrivo.DemoParser.GUI.InfoPanel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.ctrHomePanel = new System.Windows.Forms.ToolStripButton();
            this.ctrCutPanel = new System.Windows.Forms.ToolStripButton();
            this.ctrMessagePanel = new System.Windows.Forms.ToolStripButton();
            this.ctrFragPanel = new System.Windows.Forms.ToolStripButton();
            this.pnlDevider = new System.Windows.Forms.Panel();
            this.statusStrip.SuspendLayout();
            this.pnlMainInfo.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip.Location = new System.Drawing.Point(0, 680);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1086, 22);
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.ForeColor = System.Drawing.Color.DarkMagenta;
            this.lblStatus.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(30, 17);
            this.lblStatus.Text = "IDLE";
            // 
            // demoBrowser
            // 
            this.demoBrowser.AllowDirChange = false;
            this.demoBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.demoBrowser.Location = new System.Drawing.Point(0, 0);
            this.demoBrowser.Margin = new System.Windows.Forms.Padding(0);
            this.demoBrowser.Name = "demoBrowser";
            this.demoBrowser.Size = new System.Drawing.Size(623, 680);
            this.demoBrowser.TabIndex = 0;
            // 
            // pnlMainInfo
            // 
            this.pnlMainInfo.BackColor = System.Drawing.Color.Transparent;
            this.pnlMainInfo.Controls.Add(this.mainInfoPanel);
            this.pnlMainInfo.Controls.Add(this.pnlContent);
            this.pnlMainInfo.Controls.Add(this.toolStrip);
            this.pnlMainInfo.Controls.Add(this.pnlDevider);
            this.pnlMainInfo.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlMainInfo.HeaderBrushMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.pnlMainInfo.HeaderEndColor = System.Drawing.Color.FromArgb(153, 180, 209);
            this.pnlMainInfo.HeaderHeight = 60;
            this.pnlMainInfo.HeaderStartColor = System.Drawing.Color.AliceBlue;
            this.pnlMainInfo.Location = new System.Drawing.Point(623, 0);
            this.pnlMainInfo.Name = "pnlMainInfo";
            this.pnlMainInfo.Padding = new System.Windows.Forms.Padding(0, 60, 0, 0);
            this.pnlMainInfo.Size = new System.Drawing.Size(463, 680);
            this.pnlMainInfo.TabIndex = 3;
            this.pnlMainInfo.Visible = false;
            // 
            // mainInfoPanel
            // 
            this.mainInfoPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainInfoPanel.Demo = null;
            this.mainInfoPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainInfoPanel.GUIManager = null;
            this.mainInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.mainInfoPanel.Name = "mainInfoPanel";
            this.mainInfoPanel.Size = new System.Drawing.Size(462, 57);
            this.mainInfoPanel.TabIndex = 5;
            // 
            // pnlContent
            // 
            this.pnlContent.BackColor = System.Drawing.Color.AliceBlue;
            this.pnlContent.Controls.Add(this.pnlFragPanel);
            this.pnlContent.Controls.Add(this.pnlMessagePanel);
            this.pnlContent.Controls.Add(this.pnlCutPanel);
            this.pnlContent.Controls.Add(this.pnlHomePanel);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.pnlContent.Location = new System.Drawing.Point(1, 85);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(462, 595);
            this.pnlContent.TabIndex = 4;
            // 
            // pnlFragPanel
            // 
            this.pnlFragPanel.BackColor = System.Drawing.Color.AliceBlue;
            this.pnlFragPanel.Demo = null;
            this.pnlFragPanel.GUIManager = null;
            this.pnlFragPanel.Location = new System.Drawing.Point(3, 107);
            this.pnlFragPanel.Name = "pnlFragPanel";
            this.pnlFragPanel.Size = new System.Drawing.Size(456, 265);
            this.pnlFragPanel.TabIndex = 3;
            // 
            // pnlMessagePanel
            // 
            this.pnlMessagePanel.BackColor = System.Drawing.Color.AliceBlue;
            this.pnlMessagePanel.Demo = null;
            this.pnlMessagePanel.GUIManager = null;
            this.pnlMessagePanel.Location = new System.Drawing.Point(3, 43);
            this.pnlMessagePanel.Name = "pnlMessagePanel";
            this.pnlMessagePanel.Size = new System.Drawing.Size(458, 58);
            this.pnlMessagePanel.TabIndex = 2;
            // 
            // pnlCutPanel
            // 
            this.pnlCutPanel.BackColor = System.Drawing.Color.AliceBlue;
            this.pnlCutPanel.Demo = null;
            this.pnlCutPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlCutPanel.GUIManager = null;
            this.pnlCutPanel.Location = new System.Drawing.Point(3, 21);
            this.pnlCutPanel.Name = "pnlCutPanel";
            this.pnlCutPanel.Size = new System.Drawing.Size(456, 21);
            this.pnlCutPanel.TabIndex = 1;
            // 
            // pnlHomePanel
            // 
            this.pnlHomePanel.BackColor = System.Drawing.Color.AliceBlue;
            this.pnlHomePanel.Demo = null;
            this.pnlHomePanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlHomePanel.GUIManager = null;
            this.pnlHomePanel.Location = new System.Drawing.Point(3, 3);
            this.pnlHomePanel.Name = "pnlHomePanel";
            this.pnlHomePanel.Size = new System.Drawing.Size(456, 24);
            this.pnlHomePanel.TabIndex = 0;
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctrHomePanel,
            this.ctrCutPanel,
            this.ctrMessagePanel,
            this.ctrFragPanel});
            this.toolStrip.Location = new System.Drawing.Point(1, 60);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(462, 25);
            this.toolStrip.TabIndex = 3;
            this.toolStrip.Text = "toolStrip1";
            // 
            // ctrHomePanel
            // 
            this.ctrHomePanel.Image = ((System.Drawing.Image)(resources.GetObject("ctrHomePanel.Image")));
            this.ctrHomePanel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ctrHomePanel.Name = "ctrHomePanel";
            this.ctrHomePanel.Size = new System.Drawing.Size(83, 22);
            this.ctrHomePanel.Text = "Demo Info";
            // 
            // ctrCutPanel
            // 
            this.ctrCutPanel.Image = ((System.Drawing.Image)(resources.GetObject("ctrCutPanel.Image")));
            this.ctrCutPanel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ctrCutPanel.Name = "ctrCutPanel";
            this.ctrCutPanel.Size = new System.Drawing.Size(81, 22);
            this.ctrCutPanel.Text = "Cut Demo";
            // 
            // ctrMessagePanel
            // 
            this.ctrMessagePanel.Image = ((System.Drawing.Image)(resources.GetObject("ctrMessagePanel.Image")));
            this.ctrMessagePanel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ctrMessagePanel.Name = "ctrMessagePanel";
            this.ctrMessagePanel.Size = new System.Drawing.Size(113, 22);
            this.ctrMessagePanel.Text = "Demo Messages";
            // 
            // ctrFragPanel
            // 
            this.ctrFragPanel.Image = ((System.Drawing.Image)(resources.GetObject("ctrFragPanel.Image")));
            this.ctrFragPanel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ctrFragPanel.Name = "ctrFragPanel";
            this.ctrFragPanel.Size = new System.Drawing.Size(81, 22);
            this.ctrFragPanel.Text = "Obituaries";
            // 
            // pnlDevider
            // 
            this.pnlDevider.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlDevider.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlDevider.Location = new System.Drawing.Point(0, 60);
            this.pnlDevider.Name = "pnlDevider";
            this.pnlDevider.Size = new System.Drawing.Size(1, 620);
            this.pnlDevider.TabIndex = 2;
            // 
            // MainFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1086, 702);
            this.Controls.Add(this.demoBrowser);
            this.Controls.Add(this.pnlMainInfo);
            this.Controls.Add(this.statusStrip);
            this.MinimumSize = new System.Drawing.Size(1102, 740);
            this.Name = "MainFrame";
            this.Text = "Ultraviolet Demo Decoder";
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.pnlMainInfo.ResumeLayout(false);
            this.pnlMainInfo.PerformLayout();
            this.pnlContent.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Fields
        private textonglass.GlassText txtOnGlass = new textonglass.GlassText();
        private bool useGlass;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the MainFrame class.
        /// </summary>
        public MainFrame() {
            InitializeComponent();
            Load += MainFrame_Load;
            Paint += MainFrame_Paint;
            // The cast requires every control in pnlContent to be a BasePanel, or the loop throws
            // InvalidCastException; afterwards all panels share one area and none is shown.
            foreach (BasePanel p in pnlContent.Controls) {
                p.Dock = DockStyle.Fill;
                p.Visible = false;
            }

            if (IsGlassEnabled()) {
                Office2007Renderer.AlternateMode = true;
                RPanel.AlternateMode = true;
                
                WinAPI.Margins margins;
                // The 60-pixel top margin matches pnlMainInfo's HeaderHeight and top Padding, so
                // the glass covers exactly the header band.
                margins.Top = 60;
                margins.Left = 0;
                margins.Right = 0;
                margins.Bottom = 0;
                WinAPI.DwmExtendFrameIntoClientArea(Handle, ref margins);	
            }
        }
        #endregion

        private void MainFrame_Paint(object sender, PaintEventArgs e) {
                // In a frame extended by DwmExtendFrameIntoClientArea, black pixels render as
                // glass; this strip matches that 60-pixel margin.
                e.Graphics.FillRectangle(Brushes.Black,
                    new Rectangle(0, 0, ClientRectangle.Width, 60));
        }

        #region Glass
        /// <summary> 
        /// Is Aero enabled?
        /// </summary>
        private bool IsGlassEnabled() {
            // With useGlass at its default of false, no DWM call is made.
            if (!useGlass) return false;
            // Both the constructor and Load call this, so pre-version-6 systems see the message
            // twice.
            if (Environment.OSVersion.Version.Major < 6) {
                MessageBox.Show("How about trying this on Vista?");
                return false;
            }
            bool isAeroEnabled = false;
            WinAPI.DwmIsCompositionEnabled(ref isAeroEnabled);
            return isAeroEnabled;
        }
        #endregion

        #region Events
        private void MainFrame_Load(object sender, EventArgs e) {
            if (IsGlassEnabled()) {
                // Matching the TransparencyKey makes both panel backgrounds see-through.
                Color c = Color.FromArgb(255, 221, 220, 220);
                this.TransparencyKey = c;
                demoBrowser.BackColor = c;
                pnlMainInfo.BackColor = c;
            }
        }
        #endregion
    }
}
