/*
 * Coordinates the main window: it owns the game table, renderers and status log, switches the
 * content panels chosen by toolbar tabs, and reacts to demo browser and parser events. The
 * constructor must run first, because it sets the static Instance that SetStatusmessage reads. On
 * load the home tab is shown before toolbar and info-button clicks are wired. Selecting a demo
 * hashes it, may full-parse it, then refreshes listeners through UpdateGUIPanel; closing offers to
 * delete WatchedDemos.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Jalrivo.Gaming.Decoder;
using Jalrivo.GUI;
using System.IO;

namespace Jalrivo.DemoParser.GUI
{
    public class GUIManager
    {
        /// <summary>
        /// Member names double as toolbar item names and, with ctr replaced by pnl, as control
        /// names inside pnlContent; None means no tab has been shown yet.
        /// </summary>
        public enum Tabs
        {
            ctrHomePanel,
            ctrCutPanel,
            ctrMessagePanel,
            ctrFragPanel,
            None
        };

        public delegate void UpdateGUIDelegate(IDemo demo);

        /// <summary>
        /// Backing delegate for UpdateGUIPanel, invoked by UpdateInfoTab with the selected demo;
        /// the accessors lock so handlers can be added or removed from any thread.
        /// </summary>
        private static UpdateGUIDelegate _updateGUIPanel;
        public static event UpdateGUIDelegate UpdateGUIPanel
        {
            add
            {
                lock (typeof(GUIManager))
                {
                    GUIManager._updateGUIPanel += value;
                }
            }
            remove
            {
                lock (typeof(GUIManager))
                {
                    GUIManager._updateGUIPanel -= value;
                }
            }
        }

        public MainFrame Frame { get; private set; }
        public PrintMessageHandler PrintFunction { get; private set; }
        public static Office2007Renderer OfficeRenderer { get; private set; }
        public static WindowsVistaRenderer VistaRenderer { get; private set; }
        /// <summary>
        /// Files copied into a game's demo folder; the constructor replaces the list, and closing
        /// the frame offers them for deletion.
        /// </summary>
        public static List<FileInfo> WatchedDemos { get; set; }
        /// <summary>
        /// Maps each demo type to the game that plays it; OpenArena demos are handled by Q3Game.
        /// </summary>
        public static Dictionary<SupportedGame, BaseGame> Games { get; private set; }
        /// <summary>
        /// Every status message, including its ERROR prefix, in the order SetStatusmessage received
        /// it.
        /// </summary>
        public static List<string> Log = new List<string>();

        public delegate void MessageDelegate(string message, bool iserror);

        public static GUIManager Instance { get; set; }

        public GUIManager(MainFrame frame)
        {
            // Set first because SetStatusmessage, called at the end of this constructor, reaches
            // the frame through Instance.
            Instance = this;

            Frame = frame;
            PrintFunction = SetStatusmessage;
            WatchedDemos = new List<FileInfo>();

            Games = new Dictionary<SupportedGame, BaseGame>();
                        
            Games.Add(SupportedGame.ET, new ETGame());
            Games.Add(SupportedGame.RTCW, new RTCWGame());
            Games.Add(SupportedGame.QL, new QLGame());
            Games.Add(SupportedGame.Q3, new Q3Game());
            
            OfficeRenderer = new Office2007Renderer();
            VistaRenderer = new WindowsVistaRenderer();

            Frame.statusStrip.Renderer = GUIManager.OfficeRenderer;

            frame.Load += new EventHandler(MainFrameLoaded);
            frame.Closing += new System.ComponentModel.CancelEventHandler(frame_Closing);

            DemoBrowser.DemoBrowserInitialized += new DemoBrowser.BrowserInitializedDelegate(BrowserInitialized);
            DemoBrowser.DemoDoubleClicked += new DemoBrowser.DemoEventHandler(DemoBrowser_DemoDoubleClicked);
            DemoBrowser.DemoSelected += new DemoBrowser.DemoEventHandler(DemoBrowser_DemoSelected);

            Frame.demoBrowser.quitToolStripMenuItem.Click += new EventHandler(quitToolStripMenuItem_Click);

            ParserManager.FinishedDemoCut += new DemoCutHandler(ParserManager_FinishedDemoCut);

            SetStatusmessage("IDLE", false);
        }

        private void DeleteCopiedDemos()
        {
            if (WatchedDemos.Count > 0)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("The following demos have been copied into your Game's demo folder!" + Environment.NewLine + Environment.NewLine);

                foreach (FileInfo file in WatchedDemos)
                {
                    sb.Append(file.Name + Environment.NewLine);
                }

                sb.Append(Environment.NewLine);
                sb.Append("Do you want to delete them now?");

                DialogResult result = MessageBox.Show(null, sb.ToString(), "Delete copied demos?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    // A file that fails to delete gets its own error box and the loop moves on;
                    // the list itself is left unchanged.
                    foreach (FileInfo file in WatchedDemos)
                    {
                        try
                        {
                            file.Delete();
                        }
                        catch
                        {
                            MessageBox.Show(null, file.Name + Environment.NewLine + Environment.NewLine + "Could not be deleted", "Deletion failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }

                sb = null;


            }
        }

        /// <summary>
        /// The game is looked up in Games by DemoType, so a demo type without an entry throws
        /// KeyNotFoundException. Raised on the cutter's thread, so it is re-sent to the frame's
        /// thread, where the game's dialogs belong.
        /// </summary>
        private void ParserManager_FinishedDemoCut(IDemo demo, bool launch)
        {
            if (Frame.InvokeRequired)
            {
                Frame.Invoke(new DemoCutHandler(ParserManager_FinishedDemoCut), demo, launch);
                return;
            }

            if (launch)
            {
                GUIManager.Games[demo.DemoType].PlayDemo(demo, true);
            }
        } 

        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Frame.Close();
        }      

        public void UpdateInfoTab(IDemo demo)
        {
            // Re-invokes itself on the frame's thread and returns, so the body below always runs
            // on the UI thread.
            if (Frame.InvokeRequired)
            {
                Frame.Invoke(new UpdateGUIDelegate(UpdateInfoTab), demo);
                return;
            }
            
            Frame.ctrCutPanel.Enabled = demo.Config.CanParseSnapshots;
            Frame.ctrFragPanel.Enabled = demo.Config.CanParseSnapshots;

            // For ET the cut tab depends only on IsTVDemo, so a non-TV ET demo enables it even
            // when CanParseSnapshots is false.
            if (demo.DemoType == SupportedGame.ET)
            {
                Frame.ctrCutPanel.Enabled = !demo.IsTVDemo; 
            }

            // Clicking the button instead of setting Visible keeps its Show/Hide text in step with
            // the panel.
            if (!Frame.pnlMainInfo.Visible)
            {
                Frame.demoBrowser.btnInfoPanel.PerformClick();
            }

            if (!Frame.ctrCutPanel.Enabled && _currentPanel == Tabs.ctrCutPanel)
            {
                SelectTab(Tabs.ctrHomePanel);
            }

            if (_updateGUIPanel != null)
            {
                _updateGUIPanel(demo);
            }
        }

        /// <summary>
        /// Starts as None so the first SelectTab call, from MainFrameLoaded, is never skipped.
        /// </summary>
        Tabs _currentPanel = Tabs.None;

        /// <summary>
        /// Called once, from MainFrameLoaded; a second call would attach every handler twice.
        /// </summary>
        private void InitEvents()
        {
            Frame.toolStrip.ItemClicked += new ToolStripItemClickedEventHandler(toolStrip_ItemClicked);
            Frame.demoBrowser.btnInfoPanel.Click += new EventHandler(btnInfoPanel_Click);            
        }
               
        private void btnInfoPanel_Click(object sender, EventArgs e)
        {
            if (Frame.pnlMainInfo.Visible)
            {
                Frame.pnlMainInfo.Visible = false;
                Frame.demoBrowser.btnInfoPanel.Text = "Show Info Panel";
            }
            else
            {
                Frame.pnlMainInfo.Visible = true;
                Frame.demoBrowser.btnInfoPanel.Text = "Hide Info Panel";
            }
        }

        private void toolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Enum.IsDefined matches the name exactly, so only items named like a Tabs member
            // switch tabs and other toolbar items are ignored.
            if (!Enum.IsDefined(typeof(Tabs), e.ClickedItem.Name))
                return;

            Tabs tab = (Tabs)Enum.Parse(typeof(Tabs), e.ClickedItem.Name, true);

            SelectTab(tab);
        }

        /// <summary>
        /// Hides the current panel by deriving its name and shows the new one. Example: leaving
        /// ctrCutPanel looks up pnlCutPanel; leaving None looks up None, which is absent, so
        /// nothing is hidden.
        /// </summary>
        public void SelectTab(Tabs tab)
        {
            if (_currentPanel == tab)
            {
                return;
            }

            string panelName = _currentPanel.ToString().Replace("ctr", "pnl");
            BasePanel curpanel = null;

            if (Frame.pnlContent.Controls.ContainsKey(panelName))
            {
                curpanel = (BasePanel)Frame.pnlContent.Controls[panelName];
            }
             
            if (curpanel != null)
            {
                curpanel.Visible = false;
            }
                       
            _currentPanel = tab;

            switch (tab.ToString())
            {
                case "ctrHomePanel":
                    Frame.pnlHomePanel.Visible = true;
                    break;
                case "ctrCutPanel":
                    Frame.pnlCutPanel.Visible = true;
                    break;              
                case "ctrMessagePanel":
                    Frame.pnlMessagePanel.Visible = true;
                    break;
                case "ctrFragPanel":
                    Frame.pnlFragPanel.Visible = true;
                    break;            
            }
        }

        void frame_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {           
            // Runs the browser's shutdown before offering deletion; the close is not cancelled
            // here.
            Frame.demoBrowser.Closing();
            DeleteCopiedDemos();
        }

        private void DemoBrowser_DemoSelected(IDemo demo)
        {
            // The hash is computed once and stored on the demo, so later selections skip reading
            // the file.
            if (String.IsNullOrEmpty(demo.MD5Hash))
            {
                demo.MD5Hash = Library.ComputeMD5Hash(demo.DemoFullPath);
            }

            // Only demos the database already holds are full-parsed on selection, and not again
            // once FullParsed; with no SQLManager nothing is parsed here.
            if (Manager.SQLManager != null && Manager.SQLManager.DemoExist(demo) && !demo.IsState(DemoState.Scanned))
            {
                Manager.Parser.FullParseDemo(demo);
            }

            UpdateInfoTab(demo);
        }

        private void DemoBrowser_DemoDoubleClicked(IDemo demo)
        {
            Manager.Parser.FullParseDemo(demo);                       
        }
       
        private void BrowserInitialized(DemoBrowser browser)
        {
            
        }

       
        /// <summary>
        /// Requires a constructed GUIManager; calls from other threads are re-sent to the status
        /// strip's thread before the message is shown, logged and printed.
        /// </summary>
        public static void SetStatusmessage(string message, bool iserror)
        {
            if (Instance.Frame.statusStrip.InvokeRequired)
            {
                Instance.Frame.statusStrip.Invoke(new MessageDelegate(SetStatusmessage), message, iserror);
                return;
            }

            if (iserror)
            {
                message = "ERROR: " + message;
            }

            Instance.Frame.lblStatus.Text = message;

            Log.Add(message);

            Console.WriteLine(message);
        }

        /// <summary>
        /// The home panel is shown before InitEvents wires the clicks, so no toolbar click can
        /// switch tabs during load.
        /// </summary>
        private void MainFrameLoaded(Object sender , EventArgs e)
        {
            (sender as MainFrame).toolStrip.Renderer = VistaRenderer;
           
            SelectTab(Tabs.ctrHomePanel);
         
            InitEvents();            
        }
    }
}
