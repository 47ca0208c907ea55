using System;
using System.Collections.Generic;
using System.IO;

namespace Jalrivo.Gaming.Decoder
{
	/// <summary>
    /// The Demo
    /// </summary>
    public class Demo : IDemo
    {
        public Demo(string demoFullPath)
        {
            DemoFullPath = demoFullPath;
            DemoExtension = Path.GetExtension(this.DemoFullPath);
            DemoName = Path.GetFileNameWithoutExtension(this.DemoFullPath);
            DemoPath = Path.GetDirectoryName(this.DemoFullPath);
            ClientNumber = -1;
            ServerCfg = "unknown";
            LaunchAfterCut = false;
            this.TeamTags = "Team_A vs Team_B";

            this.CurrentState = DemoState.None;

            this.ScanTime = TimeSpan.Zero;

            this.Players = new Dictionary<int, IPlayer>();
            this.ServerConfig = new Dictionary<string, string>();
            this.ChatList = new Dictionary<int, IServerCommand>();

            SetProtocol();

            if (this.Config != null)
            {
                if (this.DemoType == SupportedGame.ET)
                    this.Config.CanPlaybackDemo = !this.IsTVDemo;
            }
        }

        ~Demo()
        {
            Players.Clear();
            Players = null;
            ServerConfig.Clear();
            ServerConfig = null;
            Config = null;
        }

        public bool IsMotdSlot(int idx)
        {
            return (Config.CS_MOTD >= 0 && idx >= Config.CS_MOTD && idx < Config.CS_MOTD + 5);
        }

        public bool IsState(DemoState state)
        {
            return ((this.CurrentState & state) == state);
        }

        /// <summary>
        /// Sets the state of the demo.
        /// </summary>
        /// <param name="state">The new demo state.</param>
        public void SetDemoState(DemoState state)
        {
            switch (state)
            {
                case DemoState.IsKnown:
                    this.CurrentState &= ~DemoState.None;
                    break;

                case DemoState.None:
                    this.CurrentState = DemoState.None;

                    // as a resume / safety for fixed lines and unexpected behavior
                    if (this.ListViewItem != null)
                        this.ListViewItem.DoUpdate();

                    return;

                case DemoState.Queued:
                    this.CurrentState &= ~DemoState.Scanned;
                    this.CurrentState &= ~DemoState.Scanning;
                    this.CurrentState &= ~DemoState.Canceled;
                    this.CurrentFrame = 0;
                    break;

                case DemoState.Scanned:
                    this.CurrentState &= ~DemoState.Queued;
                    this.CurrentState &= ~DemoState.Scanning;
                    this.CurrentFrame = this.FrameCount;
                    break;

                case DemoState.Scanning:
                    this.CurrentState &= ~DemoState.Queued;
                    this.CurrentState &= ~DemoState.Scanned;
                    this.CurrentState &= ~DemoState.Canceled;
                    break;

                case DemoState.Canceled:
                    this.CurrentState &= ~DemoState.Queued;
                    this.CurrentState &= ~DemoState.Scanned;
                    this.CurrentState &= ~DemoState.Scanning;
                    break;

                case DemoState.Cutting:
                    this.CurrentState = 0;
                    break;
            }

            // prevent setting wrong flag combination
            if (!(this.IsState(DemoState.Canceled) && state == DemoState.Scanned))
                this.CurrentState |= state;

            // as a resume / safety for fixed lines and unexpected behavior
            if (this.ListViewItem != null)
            {
                this.ListViewItem.DoUpdate();
                this.ReportProgress();
            }
        }

        /// <summary>
        /// Sets the state of the demo.
        /// </summary>
        /// <param name="state">The new demo state.</param>
        /// <param name="remove">If true, the given state is removed from the current demo state.</param>
        public void SetDemoState(DemoState state, bool remove)
        {
            if (remove)
            {
                this.CurrentState = this.CurrentState & ~state;
                return;
            }

            SetDemoState(state);
        }

        /// <summary>
        /// Gets and sets the MD5 Hash for a demo name.
        /// </summary>
        public string MD5Hash { get; set; }

        /// <summary>
        /// Gets and sets the local path of the demo.
        /// </summary>
        public string DemoPath { get; set; }

        /// <summary>
        /// Gets and sets the name of the demo.
        /// </summary>
        public string DemoName { get; set; }

        /// <summary>
        /// Gets and sets the team tags of the two teams.
        /// </summary>
        public string TeamTags { get; set; }

        /// <summary>
        /// Gets and sets the name of the server.cfg (if available).
        /// </summary>
        public string ServerCfg { get; set; }

        /// <summary>
        /// Gets and sets the demo length.
        /// </summary>
        public string DemoLength { get; set; }

        /// <summary>
        /// Gets and sets the full path of the demo.
        /// </summary>
        public string DemoFullPath { get; set; }

        /// <summary>
        /// Gets and sets the demo extension.
        /// </summary>
        public string DemoExtension { get; set; }

        /// <summary>
        /// Gets a clean representation of the server name without ^ colors.
        /// </summary>
        public string ServerCleanName
        {
            get
            {
                return Library.CleanString(this.ServerName);
            }
        }

        /// <summary>
        /// Gets a clean representation of the server map without ^ colors.
        /// </summary>
        public string ServerMap
        {
            get
            {
                string key = "mapname";
                if (this.ServerConfig.ContainsKey(key))
                {
                    return Library.CleanString(this.ServerConfig[key].ToString());
                }
                return "unknown";
            }
        }

        /// <summary>
        /// Gets a clean representation of the server mod without ^ colors.
        /// </summary>
        public string ServerMod
        {
            get
            {
                string key = "gamename";
                if (this.ServerConfig.ContainsKey(key))
                {
                    return Library.CleanString(this.ServerConfig[key].ToString());
                }
                return "unknown";
            }
        }

        /// <summary>
        /// Gets a full representation of the server name.
        /// </summary>
        public string ServerName
        {
            get
            {
                string key = "sv_hostname";
                if (this.ServerConfig.ContainsKey(key))
                {
                    return this.ServerConfig[key].ToString();
                }
                return "unknown";
            }
        }

        /// <summary>
        /// Gets and sets the servers Message of the Day, retrieved from the respective configstring.
        /// </summary>
        public string ServerMotd { get; set; }

        /// <summary>
        /// Gets a clean representation of the server version without ^ colors.
        /// </summary>
        public string ServerVersion
        {
            get
            {
                string key = "version";
                if (this.ServerConfig.ContainsKey(key))
                {
                    return Library.CleanString(this.ServerConfig[key].ToString());
                }
                return "unknown";
            }
        }

        /// <summary>
        /// Gets a clean representation of the server protocol without ^ colors.
        /// </summary>
        public string ServerProtocol
        {
            get
            {
                string key = "protocol";
                if (this.ServerConfig.ContainsKey(key))
                {
                    return Library.CleanString(this.ServerConfig[key].ToString());
                }
                return "unknown";
            }
        }

        /// <summary>
        /// Gets a clean representation of the server mod version without ^ colors.
        /// </summary>
        public string ServerModVersion
        {
            get
            {
                if (!ServerMod.Equals("etpro")) return String.Empty;

                string key = "mod_version";
                if (this.ServerConfig.ContainsKey(key))
                {
                    return Library.CleanString(this.ServerConfig[key].ToString());
                }
                return "unknown";
            }
        }

        /// <summary>
        /// Gets and sets whether the demo is known.
        /// </summary>
        public bool IsKnown { get; set; }

        /// <summary>
        /// Gets and sets whether the demo is parsed.
        /// </summary>
        public bool IsParsed { get; set; }

        /// <summary>
        /// Gets and sets whether the demo is parsing.
        /// </summary>
        public bool Parsing { get; set; }

        /// <summary>
        /// Determines whether the specified index is a client slot.
        /// </summary>
        /// <param name="idx">The index.</param>
        /// <returns>
        ///   <c>true</c> if the specified index is a client slot; otherwise, <c>false</c>.
        /// </returns>
        public bool IsClientSlot(int idx)
        {            
            return (idx >= Config.CS_PLAYERS && idx < Config.CS_PLAYERS + Config.MAX_CLIENTS);
        }

        /// <summary>
        /// Gets and sets whether the parsing should be cancelled.
        /// </summary>
        public bool CancelParsing { get; set; }

        /// <summary>
        /// Gets and sets where the demo should be launched after a cut.
        /// </summary>
        public bool LaunchAfterCut { get; set; }

        /// <summary>
        /// Gets whether the demo supports full parsing.
        /// </summary>
        public bool CanFullParse
        {
            get
            {
                return (Protocol < Protocol.SEMISUPPORTED);
            }
        }

        /// <summary>
        /// Gets whether the demo is a tv demo or not, via its protocol.
        /// </summary>
        public bool IsTVDemo
        {
            get
            {
				return (Protocol > Protocol.ET && Protocol < Protocol.ETTV);
            }
        }

        /// <summary>
        /// Gets whether the demo is supported.
        /// </summary>
        public bool IsSupported
        {
            get
            {
                return (Config != null && Config.GAME_TYPE != SupportedGame.None);
            }
        }

        /// <summary>
        /// Gets and sets the scan time it took to scan this demo.
        /// </summary>
        public TimeSpan ScanTime { get; set; }

        /// <summary>
        /// Gets and sets the demo's protocol.
        /// </summary>
        public Protocol Protocol { get; set; }

        /// <summary>
        /// Gets and sets the demo's config class (containing all game specific constants).
        /// </summary>
        public IDemoConfig Config { get; set; }

        /// <summary>
        /// Gets and sets the current state of the demo.
        /// </summary>
        public DemoState CurrentState { get; set; }

        /// <summary>
        /// Gets and sets the mapped listview item.
        /// </summary>
        public IListViewItem ListViewItem { get; set; }

        /// <summary>
        /// Gets and sets the list of frags messages.
        /// </summary>
        public List<IPopupEvent> FragMessages { get; set; }

        /// <summary>
        /// Gets and sets the export settings.
        /// </summary>
        public IExportSettings ExportSettings { get; set; }

        /// <summary>
        /// Gets and sets the dictionary of all parsed players.
        /// </summary>
        public Dictionary<int, IPlayer> Players { get; set; }

        /// <summary>
        /// Gets and sets the dictionary of all serverconfigs.
        /// </summary>
        public Dictionary<string, string> ServerConfig { get; set; }

        /// <summary>
        /// Gets and sets the dictionary of all parsed chat commands.
        /// </summary>
        public Dictionary<int, IServerCommand> ChatList { get; set; }

        /// <summary>
        /// Gets the demo type.
        /// </summary>
        public SupportedGame DemoType
        {
            get
            {
                return Config.GAME_TYPE;
            }
        }

        /// <summary>
        /// Determines whether the specified name is in any player's name or cleaned name.
        /// </summary>
        /// <param name="name">The name of the player.</param>
        /// <returns>The player, or null if none was found.</returns>
        public IPlayer ContainsPlayer(string name)
        {
            name = name.ToLower();

            foreach (int c in Players.Keys)
            {
                IPlayer player = Players[c];
                if (player.Name.ToLower().Contains(name) || player.CleanName.ToLower().Contains(name))
                {
                    return player;
                }
            }

            return null;
        }

        /// <summary>
        /// Determines whether the specified name is in any player's cleaned name.
        /// <para>This specific case will clean both the incoming <paramref name="name"/>
        /// and the match structures based on the fallout range.</para>
        /// </summary>
        /// <param name="name">The name of the player.</param>
        /// <returns>The player, or null if none was found.</returns>
        public IPlayer ContainsPlayerExact(string name)
        {
            const int falloutRange = 15;

            name = Library.CleanString(name).ToLower();
            if (name.Length > falloutRange)
                name = name.Substring(0, falloutRange);

            foreach (int c in Players.Keys)
            {
                IPlayer player = Players[c];
                string cleaned = player.CleanName.ToLower();
                if (cleaned.Length > falloutRange)
                    cleaned = cleaned.Substring(0, falloutRange);

                if (cleaned.Contains(name))
                {
                    return player;
                }
            }

            return null;
        }

        /// <summary>
        /// Sets the protocol type for this demo, and creates its <see cref="Config"/>.
        /// </summary>
        private void SetProtocol()
        {
            if (!File.Exists(this.DemoFullPath))
                return;

            string extension = this.DemoExtension.Replace(".", string.Empty).Trim();

            Protocol = Protocol.NONE;

            if (System.Enum.IsDefined(typeof(Protocol), extension.ToUpper()))
            {
                Protocol = (Protocol)System.Enum.Parse(typeof(Protocol), extension, true);
            }

            if (this.Protocol == Protocol.NONE)
                return;

            if (Protocol > Protocol.Q3 && Protocol < Protocol.ET)
            {
                Config = new ETConfig();
                return;
            }

            if (Protocol > Protocol.ET && Protocol < Protocol.ETTV)
            {
                Config = new ETConfig();
                return;
            }

            if (Protocol > Protocol.START && Protocol < Protocol.Q3)
            {
                Config = new Q3Config();
                return;
            }

            if (Protocol > Protocol.RTCW && Protocol < Protocol.QUAKELIVE)
            {
                Config = new QLConfig();
                return;
            }

            if (Protocol > Protocol.ETTV && Protocol < Protocol.RTCW)
            {
                Config = new RTCWConfig();
            }
        }

        /// <summary>
        /// Reports the progress to anything attached to the <see cref="ProgressChanged"/> delegate.
        /// </summary>
        public void ReportProgress()
        {
            if (ProgressChanged != null)
                this.ProgressChanged(this, this.Progress);
        }

        /// <summary>
        /// Reports the progress to anything attached to the <see cref="ProgressChanged"/> delegate.
        /// </summary>
        public void ReportProgress(int percent)
        {
            if (ProgressChanged != null)
                this.ProgressChanged(this, percent);
        }

        /// <summary>
        /// Gets the TV count.
        /// </summary>
        public int TVs
        {
            get
            {
                int retVal = 0;

                foreach (int c in Players.Keys)
                {
                    var player = Players[c];

                    if (player.IsTVCaster)
                        retVal++;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Calculates the demo scan progress percentage.
        /// </summary>
        public int Progress
        {
            get
            {
                if (this.FrameCount == 0)
                    return 0;

                int value = (int)(((double)this.CurrentFrame / (double)this.FrameCount) * 100d);
                return value;
            }
        }

        /// <summary>
        /// Gets the spectators count.
        /// </summary>
        public int Spectators
        {
            get
            {
                int retVal = 0;

                foreach (int c in Players.Keys)
                {
                    var player = Players[c];

                    if (player.IsSpectator)
                        retVal++;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Gets the count for the amount of players.
        /// </summary>
        public int PlayerCount
        {
            get
            {
                return Players.Count;
            }
        }

        /// <summary>
        /// Gets the shoutcasters count.
        /// </summary>
        public int Shoutcasters
        {
            get
            {
                int retVal = 0;

                foreach (int c in Players.Keys)
                {
                    var player = Players[c];

                    if (player.IsShoutCaster)
                        retVal++;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Gets and sets the demo feed.
        /// </summary>
        public int DemoFeed { get; set; }

        /// <summary>
        /// Gets and sets the demo's frame count.
        /// </summary>
        public int FrameCount { get; set; }

        /// <summary>
        /// Gets and sets the demo's current frame.
        /// </summary>
        public int CurrentFrame { get; set; }

        /// <summary>
        /// Gets and sets the demo owner.
        /// </summary>
        public int ClientNumber { get; set; }

        /// <summary>
        /// Returns the client slot for a given client index (and thus the entity index).
        /// </summary>
        /// <param name="idx">The index.</param>
        /// <returns>The client index or, if not contained by the config, -1.</returns>
        public int ClientSlotForIndex(int idx)
        {
            if (!IsClientSlot(idx))
                return -1;

            return (idx - Config.CS_PLAYERS);
        }

        /// <summary>
        /// Occurs when [progress changed].
        /// </summary>
        public event ProgressChangedHandler ProgressChanged;

        public override string ToString()
        {
            return "[Demo] " + DemoName;
        }

    }
}
