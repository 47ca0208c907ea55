/*
 * Shows one demo in a small panel: a game icon, the demo and server names, and an info line giving
 * parse time and frame count. While the demo is scanning, a progress bar with a cancel button
 * covers the info line. OnUpdate rebuilds the static view from Demo. OnProgressChanged follows the
 * demo's state and falls back to OnUpdate once the demo is neither scanning nor cutting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Jalrivo.Gaming.Decoder;
using System.ComponentModel.Design;
using System.Drawing.Text;

namespace Jalrivo.DemoParser.GUI
{
    public class MainInfoPanel : BasePanel
    {
        private IContainer components = null;
        private Panel pnlImage;
        private Label lblDemoName;
        private ColoredLabel lblServerName;
        private Label lblDemoInfo;
        private Panel pnlProgressbar;
        private Button btnCancelParsing;
        private ProgressBar progressBar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pnlImage = new Panel();
            lblDemoName = new Label();
            lblServerName = new ColoredLabel();
            lblDemoInfo = new Label();
            pnlProgressbar = new Panel();
            btnCancelParsing = new Button();
            progressBar = new ProgressBar();
            pnlProgressbar.SuspendLayout();
            SuspendLayout();
            // 
            // pnlImage
            // 
            pnlImage.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pnlImage.BackColor = Color.Transparent;
            pnlImage.BackgroundImage = Properties.Resources.ET_Icon;
            pnlImage.BackgroundImageLayout = ImageLayout.Stretch;
            pnlImage.Location = new Point(414, 20);
            pnlImage.Name = "pnlImage";
            pnlImage.Size = new Size(40, 39);
            pnlImage.TabIndex = 0;
            // 
            // lblDemoName
            // 
            lblDemoName.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblDemoName.ForeColor = Color.FromArgb(21, 66, 139);
            lblDemoName.Location = new Point(3, 0);
            lblDemoName.Name = "lblDemoName";
            lblDemoName.Size = new Size(402, 15);
            lblDemoName.TabIndex = 1;
            // 
            // lblServerName
            // 
            lblServerName.Font = new Font("Segoe UI", 9F, FontStyle.Italic, GraphicsUnit.Point, 0);
            lblServerName.ForeColor = Color.DarkMagenta;
            lblServerName.Location = new Point(3, 18);
            lblServerName.Name = "lblServerName";
            lblServerName.Size = new Size(402, 15);
            lblServerName.TabIndex = 2;
            // 
            // lblDemoInfo
            // 
            lblDemoInfo.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblDemoInfo.ForeColor = Color.FromArgb(21, 66, 139);
            lblDemoInfo.Location = new Point(3, 36);
            lblDemoInfo.Name = "lblDemoInfo";
            lblDemoInfo.Size = new Size(402, 15);
            lblDemoInfo.TabIndex = 3;
            // 
            // pnlProgressbar
            // 
            pnlProgressbar.BackColor = Color.Transparent;
            pnlProgressbar.Controls.Add(btnCancelParsing);
            pnlProgressbar.Controls.Add(progressBar);
            pnlProgressbar.Location = new Point(3, 35);
            pnlProgressbar.Margin = new Padding(0);
            pnlProgressbar.Name = "pnlProgressbar";
            pnlProgressbar.Size = new Size(402, 17);
            pnlProgressbar.TabIndex = 4;
            pnlProgressbar.Visible = false;
            // 
            // btnCancelParsing
            // 
            btnCancelParsing.BackColor = Color.Transparent;
            btnCancelParsing.BackgroundImage = Properties.Resources.remove;
            btnCancelParsing.BackgroundImageLayout = ImageLayout.Center;
            btnCancelParsing.Cursor = Cursors.Hand;
            btnCancelParsing.Dock = DockStyle.Right;
            btnCancelParsing.FlatAppearance.BorderSize = 0;
            btnCancelParsing.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnCancelParsing.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnCancelParsing.FlatStyle = FlatStyle.Flat;
            btnCancelParsing.Location = new Point(379, 0);
            btnCancelParsing.Name = "btnCancelParsing";
            btnCancelParsing.Size = new Size(23, 17);
            btnCancelParsing.TabIndex = 1;
            btnCancelParsing.UseVisualStyleBackColor = false;
            btnCancelParsing.Click += new EventHandler(btnCancelParsing_Click);
            // 
            // progressBar
            // 
            progressBar.Animate = false;
            progressBar.BackColor = Color.Transparent;
            progressBar.BackgroundColor = Color.FromArgb(201, 201, 201);
            progressBar.Dock = DockStyle.Left;
            progressBar.EndColor = Color.FromArgb(0, 211, 40);
            progressBar.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            progressBar.GlowColor = Color.FromArgb(150, 255, 255, 255);
            progressBar.HighlightColor = Color.White;
            progressBar.Location = new Point(0, 0);
            progressBar.MaxValue = 100;
            progressBar.MinValue = 0;
            progressBar.Name = "progressBar";
            progressBar.OverlayText = "";
            progressBar.ShowPercent = false;
            progressBar.ShowText = false;
            progressBar.Size = new Size(373, 17);
            progressBar.StartColor = Color.FromArgb(210, 0, 0);
            progressBar.TabIndex = 0;
            progressBar.Value = 0;
            // 
            // MainInfoPanel
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.AliceBlue;
            Controls.Add(pnlImage);
            Controls.Add(lblDemoInfo);
            Controls.Add(lblDemoName);
            Controls.Add(pnlProgressbar);
            Controls.Add(lblServerName);
            Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "MainInfoPanel";
            Size = new Size(457, 62);
            pnlProgressbar.ResumeLayout(false);
            ResumeLayout(false);
        }

        public MainInfoPanel()
        {
            InitializeComponent();
            // The icon is cleared here; OnUpdate sets it again from the demo's game type.
            UpdateIntervall = 1;

            pnlImage.BackgroundImage = null;
        }

        /// <summary>
        /// A game type matching none of the branches keeps whatever icon was shown before.
        /// </summary>
        protected override void OnUpdate()
        {
            // Hidden first; only OnProgressChanged shows it again while scanning.
            pnlProgressbar.Visible = false;

            if (Demo.DemoType == SupportedGame.ET)
            {
                pnlImage.BackgroundImage = Properties.Resources.ET_Icon;
            }
            else if (Demo.DemoType == SupportedGame.Q3 || Demo.DemoType == SupportedGame.CPMA)
            {
                pnlImage.BackgroundImage = Properties.Resources.Quake3;
            }
            else if (Demo.DemoType == SupportedGame.RTCW)
            {
                pnlImage.BackgroundImage = Properties.Resources.rtcw;
            }

            lblDemoName.Text = Demo.DemoName;
            lblServerName.Text = Demo.ServerName;

            if (Demo.IsState(DemoState.Scanned))
            {
                // "second" is used only when the whole-seconds value is exactly 1. A 1.25 s scan
                // gives "Parsed in: 1 second 250 msecs", and 2.4 s gives "2 seconds 400 msecs".
                // The milliseconds part is the TimeSpan component, 0–999.
                lblDemoInfo.Text = String.Format("Parsed in: {0} {1} {2} msecs ({3} Frames)",
                                                    (int)Demo.ScanTime.TotalSeconds,
                                                    (int)Demo.ScanTime.TotalSeconds <= 1 && (int)Demo.ScanTime.TotalSeconds >= 1 ? "second" : "seconds",
                                                    Demo.ScanTime.Milliseconds,
                                                    Demo.FrameCount);
            }
            else
            {
                lblDemoInfo.Text = "No Demo Information available";
            }
        }

        protected override void OnProgressChanged()
        {
            if (Demo.IsState(DemoState.Scanned))
            {
                lblDemoInfo.Text = String.Format("Parsed in: {0} {1} {2} msecs ({3} Frames)",
                                                    (int)Demo.ScanTime.TotalSeconds,
                                                    (int)Demo.ScanTime.TotalSeconds <= 1 && (int)Demo.ScanTime.TotalSeconds >= 1 ? "second" : "seconds",
                                                    Demo.ScanTime.Milliseconds,
                                                    Demo.FrameCount);
            }
            else
            {
                lblDemoInfo.Text = "No Demo Information available";
            }

            if (Demo.IsState(DemoState.Scanning))
            {
                // The bar panel overlaps the info label at nearly the same location, so it is
                // brought to the front to cover it.
                pnlProgressbar.BringToFront();
                pnlProgressbar.Visible = true;
                progressBar.OverlayText = "Parsing Snapshot " + Demo.CurrentFrame + " out of " + Demo.FrameCount;
                progressBar.ShowText = true;
				progressBar.Value = Demo.Progress;
            }
            else if (Demo.IsState(DemoState.Cutting))
            {
                // While cutting, the progress bar's visibility is left unchanged.
                lblDemoInfo.Text = "Cutting Demo...";
            }

            // Once the demo is neither scanning nor cutting, the bar is hidden and OnUpdate
            // rewrites the icon, the names and the info line from the final state.
            if (!Demo.IsState(DemoState.Scanning) && !Demo.IsState(DemoState.Cutting))
            {
                pnlProgressbar.Visible = false;

                lblDemoInfo.Text = "No Demo Information available";
                OnUpdate();
            }
        }

        private void btnCancelParsing_Click(object sender, EventArgs e)
        {
            // Clicks are ignored during cutting; in every other state the demo is marked Canceled
            // and the bar is hidden.
            if (Demo.IsState(DemoState.Cutting))
                return;

            Demo.SetDemoState(DemoState.Canceled);
            pnlProgressbar.Visible = false;
        }
    }
}
