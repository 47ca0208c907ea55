/*
 * Connects a demo to the native decoder's write callbacks, so that a cut can rewrite or drop
 * obituaries, server commands and config strings as they are written out. The constructor
 * registers five delegates through DecoderLibWrapper.Register, which receives _callbacks, the
 * GCHandle list that Dispose frees. The player-state and entity callbacks go to virtual no-op
 * methods for subclasses to override. The server-command and config-string callbacks rebuild
 * client info strings so that renamed players keep their replacement name, and other commands are
 * offered to the overridable RemoveServerCommand. CutDemo fills a cutInfo_t from
 * Demo.ExportSettings and starts the native cut.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

namespace Jalrivo.Gaming.Decoder
{
    public abstract class ExporterBase : IDisposable
    {
        #region Fields
        public IDemo Demo { get; set; }
        /// <summary>
        /// Holds the handles registered with the native library. It is set to null once freed, so a
        /// second Dispose does nothing.
        /// </summary>
        private List<GCHandle> _callbacks = new List<GCHandle>();
        #endregion

        #region Constructor
        public ExporterBase(IDemo demo)
        {
            this.Demo = demo;
            RegisterCallbacks();
        }
        #endregion

        #region Callback registering
        private void RegisterCallbacks()
        {
            DecoderLibWrapper.Register(
                new Obituary_Delegate(OnWriteObituary),
                _callbacks,
                Callback.WriteObituary);
            DecoderLibWrapper.Register(
                new Entity_Delegate(OnWriteDeltaEntity),
                _callbacks,
                Callback.WriteEntityState);
            DecoderLibWrapper.Register(
                new PlayerState_Delegate(OnWritePlayerState),
                _callbacks,
                Callback.WritePlayerState);
            DecoderLibWrapper.Register(
                new ConfigStr_Delegate(OnWriteConfigString),
                _callbacks,
                Callback.WriteConfigString);
            DecoderLibWrapper.Register(
                new ServerCmd_Delegate(OnWriteServerCommand),
                _callbacks,
                Callback.WriteServerCommand);
        }
        private void UnRegisterCallbacks()
        {
            if (_callbacks == null)
                return;
            foreach (GCHandle h in _callbacks)
            {
                if (h.IsAllocated)
                    h.Free();
            }
            _callbacks.Clear();
            _callbacks = null;
        }
        #endregion

        #region Callbacks
        /// <summary>
        /// Keeps an obituary when either side is not a known player. Otherwise it drops the
        /// obituary if the killer hides popups, if the killer hides team kills and both share a
        /// Team, or if the killer hides self-kills and killer and victim are the same player
        /// object.
        /// </summary>
        private bool CanWriteObituary(obituary_t to)
        {
            IPlayer attacker = null;
            if (Demo.Players.ContainsKey(to.killer))
                attacker = Demo.Players[to.killer];

            IPlayer target = null;
            if (Demo.Players.ContainsKey(to.victim))
                target = Demo.Players[to.victim];

            if (attacker == null || target == null)
                return true;

            if (attacker.ShowPopups == false)
                return false;

            if (attacker.ShowTeamkills == false && attacker.Team == target.Team)
                return false;

            if (attacker.ShowSelfkills == false && attacker == target)
                return false;

            return true;
        }
        #endregion

        #region Callback handlers
        private void OnWriteObituary(ref obituary_t info)
        {
            // The filter applies only with OnlyShowSelfPopups set; otherwise info.remove is not
            // touched.
            if ((Demo.ExportSettings.ExportFlags & EditFlags.OnlyShowSelfPopups) == EditFlags.OnlyShowSelfPopups)
                info.remove = !CanWriteObituary(info);
        }

        private void OnWriteServerCommand(ref serverCommand_t ex)
        {
            ServerCommand command = new ServerCommand(ex.str, ex.number);
            if (command == null)
                return;
            if (command.IsConfigString == true)
            {
                // Example: "cs 5 \"abc\"\n" gives remSize "cs 5", playersIndex 5, and data read
                // from offset 5, which loses its quotes and newline to become abc. Data[1] must be
                // numeric, or int.Parse throws.
                string remSize = "cs " + command.Data[1];
                int playersIndex = int.Parse(command.Data[1]);
                string data = command.FullCommand.Substring(remSize.Length + 1);
                data = data.Replace("\n", "").Replace("\"", "");
                // Client-slot config strings are rewritten in place and return early, so they are
                // never passed to RemoveServerCommand.
                if (Demo.IsClientSlot(playersIndex) && Demo.Players != null)
                {
                    IPlayer p = new Player(data, Demo.ClientSlotForIndex(playersIndex), Demo.DemoType);
                    WritePlayer(ref p, Demo.ClientSlotForIndex(playersIndex));
                    ex.str = remSize + " \"" + p.InfoString + "\"\n";
                    data = null;
                    p = null;
                    remSize = null;
                    return;
                }
            }

            ex.remove = RemoveServerCommand(command);
        }

        /// <summary>
        /// Copies the name replacement from the known player in clientNr onto the freshly parsed
        /// player. When no replacement is active, the new player is left as parsed.
        /// </summary>
        private void WritePlayer(ref IPlayer writePlayer, int clientNr)
        {
            Player p = null;
            if (Demo.Players.ContainsKey(clientNr))
                p = (Player)Demo.Players[clientNr];

            if (p == null || !p.ReplaceName || string.IsNullOrEmpty(p.ReplacedName))
            {
                p = null;
                return;
            }
            writePlayer.ReplaceName = p.ReplaceName;
            writePlayer.ReplacedName = p.ReplacedName;
        }

        /// <summary>
        /// Applies the same rewrite as the cs branch above to config strings written directly.
        /// Empty strings and non-client indexes pass through unchanged.
        /// </summary>
        private void OnWriteConfigString(ref configString_t ex, int number)
        {
            string s = ex.str;
            s = s.Replace("\n", "").Replace("\"", "");
            if (Demo.IsClientSlot(number) && !string.IsNullOrEmpty(s))
            {
                IPlayer p = new Player(s, Demo.ClientSlotForIndex(number), Demo.DemoType);

                WritePlayer(ref p, Demo.ClientSlotForIndex(number));
                ex.str = p.InfoString;

                p = null;
                s = null;
            }
        }
        #endregion

        #region Virtual methodes
        /// <summary>
        /// Returns without cutting when there are no export settings or no file name. Any open
        /// export stream is closed first, and FrameCount is raised by 20 only for the native call,
        /// then restored.
        /// </summary>
        public virtual void CutDemo()
        {
            if (Demo.ExportSettings == null || string.IsNullOrEmpty(Demo.ExportSettings.ExportFileName))
                return;
            if (Demo.ExportSettings != null && Demo.ExportSettings.Stream != null)
            {
                Demo.ExportSettings.Stream.Close();
                Demo.ExportSettings.Stream = null;
                System.Diagnostics.Debug.WriteLine("Demo Decoder: Closed Fake Export File");
            }
            Demo.CurrentFrame = 0;
            Demo.FrameCount += 20;
            cutInfo_t info;
            info.game = Demo.DemoType;
            info.startTime = Demo.ExportSettings.StartTime;
            info.stopTime = Demo.ExportSettings.StopTime;
            info.type = Demo.ExportSettings.Type;
            info.outFilename = Demo.ExportSettings.ExportFileName;
            DecoderLibWrapper.CutDemo(Demo.DemoFullPath, info.game, info);
            Demo.FrameCount -= 20;
        }

        /// <summary>
        /// Drops the Demo reference, then frees the callback handles.
        /// </summary>
        public virtual void Dispose()
        {
            this.Demo = null;
            UnRegisterCallbacks();
            GC.Collect();
        }
        #endregion

        #region Abstract methodes
        /// <summary>
        /// The base versions keep every command and leave player states and entities unchanged.
        /// </summary>
        public virtual bool RemoveETPROCommand(ServerCommand command)
        {
            return false;
        }

        public virtual bool RemoveServerCommand(ServerCommand command)
        {
            return false;
        }

        public virtual void OnWritePlayerState(ref PlayerState player)
        {
        }

        public virtual void OnWriteDeltaEntity(ref Entity to)
        {
        }

     #endregion methodes
    }
}
