/*
 * A base user control that tracks the selected demo. It subscribes to the UpdateGUIPanel event
 * when constructed and drops the subscription in Dispose. UpdateTab swaps the demo's
 * ProgressChanged subscription from the old demo to the new one, then calls ResetPanel, InitPanel
 * and OnUpdate in that order. Progress reports are throttled by CanUpdate and moved onto the UI
 * thread before OnProgressChanged runs. Subclasses fill in the empty virtual hooks.
 */
using Jalrivo.Gaming.Decoder;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jalrivo.DemoParser.GUI
{
    public class BasePanel : UserControl
    {
        #region Properties

        public IDemo Demo { get; set; }

        /// <summary>
        /// amount of update intervall for the gui
        /// </summary>
        public int UpdateIntervall { get; set; }

        public GUIManager GUIManager { get; set; }

        #endregion Properties

        /// <summary>
        /// Last percent that passed CanUpdate; a report must exceed it to pass.
        /// </summary>
        public int OldPercent;

        private IContainer components;

        public BasePanel()
        {
            this.InitializeComponent();
            GUIManager.UpdateGUIPanel += this.UpdateTab;
            this.UpdateIntervall = 20;
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// Passes only a percent that is higher than the last passed one and a multiple of
        /// UpdateIntervall. With 20, OldPercent 0: 15 fails, 40 passes and stores 40, and 40 again
        /// fails.
        /// </summary>
        private bool CanUpdate(int percent)
        {
            if (percent <= this.OldPercent)
            {
                return false;
            }

            if ((percent % this.UpdateIntervall) != 0)
            {
                return false;
            }

            this.OldPercent = percent;
            return true;
        }

        /// <summary>
        /// Ignores null and the demo already shown, so repeated broadcasts of the same demo do not
        /// reset the panel.
        /// </summary>
        public void UpdateTab(IDemo demo)
        {
            if (demo == null || demo == this.Demo)
            {
                return;
            }

            if (this.Demo != null)
            {
                this.Demo.ProgressChanged -= this.ProgressChanged;
            }

            this.GUIManager = GUIManager.Instance;
            // Runs before Demo is replaced, so an override still sees the previous demo.
            this.ResetPanel();
            this.Demo = demo;

            this.Demo.ProgressChanged += this.ProgressChanged;
            // Seeds the throttle with the current progress, so only later, higher percents trigger
            // an update.
            this.OldPercent = demo.Progress;
            this.InitPanel();
            this.OnUpdate();
        }

        private void ProgressChanged(IDemo demo, int percent)
        {
            // A scanned demo restarts the throttle, so a new pass from low percents is reported
            // again.
            if (demo.IsState(DemoState.Scanned))
            {
                this.OldPercent = 0;
            }

            if (!this.CanUpdate(percent))
            {
                return;
            }

            // Progress can arrive off the UI thread; controls may only be touched on their own
            // thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.OnProgressChanged));
                return;
            }

            this.OnProgressChanged();
        }

        protected virtual void ShowInfo()
        {
        }

        protected virtual void OnUpdate()
        {
        }

        protected virtual void InitPanel()
        {
        }

        protected virtual void ResetPanel()
        {
        }

        protected virtual void OnProgressChanged()
        {
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Without this the event would still reach the disposed panel.
                GUIManager.UpdateGUIPanel -= this.UpdateTab;
            }

            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Name = "BasePanel";
            this.Size = new System.Drawing.Size(462, 461);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
