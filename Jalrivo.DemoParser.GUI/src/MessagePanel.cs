/*
 * Panel that shows the selected demo's chat log and a comments box capped at 1500 characters.
 * InitPanel clears both boxes when a new demo is shown. OnUpdate, each progress step that passes
 * the throttle, and each filter checkbox rebuild the chat text from Demo.ChatList.
 */
using Jalrivo.Gaming.Decoder;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jalrivo.DemoParser.GUI
{
    public partial class MessagePanel : BasePanel
    {
        private IContainer components;

        private string _saveText = string.Empty;

        public MessagePanel()
        {
            this.InitializeComponent();
            // With 100, only percents that are multiples of 100, such as 100, pass CanUpdate, so
            // the chat is rebuilt at most then during a scan.
            this.UpdateIntervall = 100;
            this.txtComments.TextChanged += this.txtComments_TextChanged;
        }

        /// <summary>
        /// The label shows the characters left: 1490 characters gives "10". Going over reverts to
        /// the last accepted text, e.g. 1510 characters first shows "-10". The revert raises
        /// TextChanged again, which puts the label back.
        /// </summary>
        private void txtComments_TextChanged(object sender, EventArgs e)
        {
            this.lblChars.Text = (1500 - this.txtComments.Text.Length).ToString();

            if (this.txtComments.Text.Length > 1500)
            {
                this.txtComments.Text = this._saveText;
            }
            else
            {
                this._saveText = this.txtComments.Text;
            }
        }

        protected override void InitPanel()
        {
            this.txtComments.Text = string.Empty;
            this.txtChat.Text = string.Empty;

            // The round-only filter applies only to ET and RTCW, so it is disabled for Q3 and QL.
            if (this.Demo.DemoType == SupportedGame.Q3 || this.Demo.DemoType == SupportedGame.QL)
            {
                this.chkRoundMessages.Enabled = false;
            }
            else
            {
                this.chkRoundMessages.Enabled = true;
            }
        }

        protected override void OnUpdate()
        {
            this.CreateChatLog();
        }

        protected override void OnProgressChanged()
        {
            this.OnUpdate();
        }

        /// <summary>
        /// Rebuilds the whole chat text each call. Because &amp;&amp; binds tighter than ||, a
        /// command passes if it is client chat with client messages checked, or server chat with
        /// server messages checked. For ET and RTCW, "only round messages" drops commands outside
        /// GS_PLAYING, and kept lines get a time prefix. Each message goes through
        /// Library.CleanString and ends with a newline.
        /// </summary>
        private void CreateChatLog()
        {
            if (this.Demo == null)
            {
                return;
            }

            this.txtChat.Text = "";

            System.Text.StringBuilder content = new System.Text.StringBuilder();

            foreach (IServerCommand cmd in this.Demo.ChatList.Values)
            {
                if (cmd.IsChatMessage && this.chkClientMessage.Checked || cmd.IsServerChatMessage && this.chkServerMessage.Checked)
                {
                    if (this.chkRoundMessages.Checked && cmd.GameState != GameStateType.GS_PLAYING && (this.Demo.DemoType == SupportedGame.ET || this.Demo.DemoType == SupportedGame.RTCW))
                    {
                        continue;
                    }

                    if (this.Demo.DemoType == SupportedGame.RTCW || this.Demo.DemoType == SupportedGame.ET)
                    {
                        content.Append(cmd.TimeString + " ");
                    }

                    content.Append(Library.CleanString(cmd.Message));
                    content.Append(Environment.NewLine);
                }
            }
            this.txtChat.Text = content.ToString();
        }

        private void btnSaveComments_Click(object sender, EventArgs e)
        {
            // Asks the demo's list view item to update; nothing from txtComments is passed here.
            this.Demo.ListViewItem.DoUpdate();
        }

        private void chkClientMessage_CheckedChanged(object sender, EventArgs e)
        {
            this.CreateChatLog();
        }

        private void chkRoundMessages_CheckedChanged(object sender, EventArgs e)
        {
            this.CreateChatLog();
        }

        private void chkServerMessage_CheckedChanged(object sender, EventArgs e)
        {
            this.CreateChatLog();
        }
    }

    partial class MessagePanel
    {
        #region Component Designer generated code

        /// <summary>
        /// Created with Visible set to false, so the comments box and its save button are hidden.
        /// </summary>
        private CustomGroupBox customGroupBox1;
        private System.Windows.Forms.Label lblChars;
        private System.Windows.Forms.TextBox txtComments;
        private CustomGroupBox customGroupBox2;
        private System.Windows.Forms.Button btnSaveComments;
        private System.Windows.Forms.TextBox txtChat;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkRoundMessages;
        private System.Windows.Forms.CheckBox chkClientMessage;
        private System.Windows.Forms.CheckBox chkServerMessage;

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
            this.lblChars = new System.Windows.Forms.Label();
            this.txtComments = new System.Windows.Forms.TextBox();
            this.btnSaveComments = new System.Windows.Forms.Button();
            this.txtChat = new System.Windows.Forms.TextBox();
            customGroupBox1 = new CustomGroupBox(this.components);
            customGroupBox2 = new CustomGroupBox(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkRoundMessages = new System.Windows.Forms.CheckBox();
            this.chkClientMessage = new System.Windows.Forms.CheckBox();
            this.chkServerMessage = new System.Windows.Forms.CheckBox();
            customGroupBox1.SuspendLayout();
            customGroupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // customGroupBox1
            // 
            customGroupBox1.Controls.Add(this.lblChars);
            customGroupBox1.Controls.Add(this.txtComments);
            customGroupBox1.Controls.Add(this.btnSaveComments);
            customGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            customGroupBox1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F, System.Drawing.FontStyle.Bold);
            customGroupBox1.ForeColor = System.Drawing.Color.DarkSlateBlue;
            customGroupBox1.Icon = null;
            customGroupBox1.Image = null;
            customGroupBox1.IsTransparent = false;
            customGroupBox1.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            customGroupBox1.Location = new System.Drawing.Point(0, 0);
            customGroupBox1.Name = "customGroupBox1";
            customGroupBox1.Padding = new System.Windows.Forms.Padding(4, 22, 4, 4);
            customGroupBox1.Size = new System.Drawing.Size(462, 200);
            customGroupBox1.TabIndex = 0;
            customGroupBox1.Text = "Demo Comments";
            customGroupBox1.Visible = false;
            // 
            // lblChars
            // 
            this.lblChars.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblChars.AutoSize = true;
            this.lblChars.BackColor = System.Drawing.Color.Transparent;
            this.lblChars.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblChars.ForeColor = System.Drawing.Color.DarkMagenta;
            this.lblChars.Location = new System.Drawing.Point(425, 19);
            this.lblChars.Name = "lblChars";
            this.lblChars.Size = new System.Drawing.Size(35, 15);
            this.lblChars.TabIndex = 28;
            this.lblChars.Text = "1500";
            // 
            // txtComments
            // 
            this.txtComments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtComments.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtComments.Location = new System.Drawing.Point(3, 37);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.Size = new System.Drawing.Size(454, 130);
            this.txtComments.TabIndex = 27;
            this.txtComments.TextChanged += new System.EventHandler(this.txtComments_TextChanged);
            // 
            // btnSaveComments
            // 
            this.btnSaveComments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveComments.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveComments.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSaveComments.Location = new System.Drawing.Point(361, 168);
            this.btnSaveComments.Name = "btnSaveComments";
            this.btnSaveComments.Size = new System.Drawing.Size(96, 23);
            this.btnSaveComments.TabIndex = 26;
            this.btnSaveComments.Text = "save comment";
            this.btnSaveComments.UseVisualStyleBackColor = true;
            this.btnSaveComments.Click += new System.EventHandler(this.btnSaveComments_Click);
            // 
            // customGroupBox2
            // 
            customGroupBox2.Controls.Add(this.txtChat);
            customGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            customGroupBox2.Font = new System.Drawing.Font("Segoe UI Symbol", 9F, System.Drawing.FontStyle.Bold);
            customGroupBox2.ForeColor = System.Drawing.Color.DarkSlateBlue;
            customGroupBox2.Icon = null;
            customGroupBox2.Image = null;
            customGroupBox2.IsTransparent = false;
            customGroupBox2.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            customGroupBox2.Location = new System.Drawing.Point(0, 200);
            customGroupBox2.Name = "customGroupBox2";
            customGroupBox2.Padding = new System.Windows.Forms.Padding(4, 22, 4, 4);
            customGroupBox2.Size = new System.Drawing.Size(462, 373);
            customGroupBox2.TabIndex = 1;
            customGroupBox2.Text = "Demo Chat Messages";
            // 
            // txtChat
            // 
            this.txtChat.BackColor = System.Drawing.Color.AliceBlue;
            this.txtChat.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtChat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtChat.Font = new System.Drawing.Font("Segoe UI Symbol", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtChat.Location = new System.Drawing.Point(4, 22);
            this.txtChat.Multiline = true;
            this.txtChat.Name = "txtChat";
            this.txtChat.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtChat.Size = new System.Drawing.Size(454, 347);
            this.txtChat.TabIndex = 24;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkRoundMessages);
            this.panel1.Controls.Add(this.chkClientMessage);
            this.panel1.Controls.Add(this.chkServerMessage);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 573);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(462, 35);
            this.panel1.TabIndex = 2;
            // 
            // chkRoundMessages
            // 
            this.chkRoundMessages.AutoSize = true;
            this.chkRoundMessages.BackColor = System.Drawing.Color.Transparent;
            this.chkRoundMessages.Checked = true;
            this.chkRoundMessages.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRoundMessages.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkRoundMessages.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkRoundMessages.Location = new System.Drawing.Point(261, 8);
            this.chkRoundMessages.Name = "chkRoundMessages";
            this.chkRoundMessages.Size = new System.Drawing.Size(143, 19);
            this.chkRoundMessages.TabIndex = 28;
            this.chkRoundMessages.Text = "Only Round Messages";
            this.chkRoundMessages.UseVisualStyleBackColor = false;
            this.chkRoundMessages.CheckedChanged += new System.EventHandler(this.chkRoundMessages_CheckedChanged);
            // 
            // chkClientMessage
            // 
            this.chkClientMessage.AutoSize = true;
            this.chkClientMessage.BackColor = System.Drawing.Color.Transparent;
            this.chkClientMessage.Checked = true;
            this.chkClientMessage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkClientMessage.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkClientMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkClientMessage.Location = new System.Drawing.Point(144, 8);
            this.chkClientMessage.Name = "chkClientMessage";
            this.chkClientMessage.Size = new System.Drawing.Size(111, 19);
            this.chkClientMessage.TabIndex = 27;
            this.chkClientMessage.Text = "Client Messages";
            this.chkClientMessage.UseVisualStyleBackColor = false;
            this.chkClientMessage.CheckedChanged += new System.EventHandler(this.chkClientMessage_CheckedChanged);
            // 
            // chkServerMessage
            // 
            this.chkServerMessage.AutoSize = true;
            this.chkServerMessage.BackColor = System.Drawing.Color.Transparent;
            this.chkServerMessage.Checked = true;
            this.chkServerMessage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkServerMessage.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkServerMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkServerMessage.Location = new System.Drawing.Point(26, 8);
            this.chkServerMessage.Name = "chkServerMessage";
            this.chkServerMessage.Size = new System.Drawing.Size(112, 19);
            this.chkServerMessage.TabIndex = 26;
            this.chkServerMessage.Text = "Server Messages";
            this.chkServerMessage.UseVisualStyleBackColor = false;
            this.chkServerMessage.CheckedChanged += new System.EventHandler(this.chkServerMessage_CheckedChanged);
            // 
            // MessagePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(customGroupBox2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(customGroupBox1);
            this.Name = "MessagePanel";
            this.Size = new System.Drawing.Size(462, 608);
            customGroupBox1.ResumeLayout(false);
            customGroupBox1.PerformLayout();
            customGroupBox2.ResumeLayout(false);
            customGroupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
