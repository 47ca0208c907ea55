/*
 * Connects the native demo decoder to an IDemo. The constructor hands six callbacks to
 * DecoderLibWrapper, and ParseDemo prepares the demo's counters and lists before asking the
 * library to parse the file. The callbacks feed back into this class: config strings become player
 * updates, server settings, the game state or the level start time; other server commands go to
 * HandleServerCommand; obituaries go to OnObituaryParsed; and each frame advances CurrentFrame and
 * reports progress. The ServerTime, LevelStarttime and CurrentGameState gathered this way are what
 * GetCurrentMissionTime reads. Subclasses must override the two handlers, and Dispose frees the
 * callback handles and resets the state.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Jalrivo.Gaming.Decoder
{
    public abstract class ParserBase : IDisposable
    {
        /// <summary>
        /// Last time reported by the ServerTimeChanged callback; GetCurrentMissionTime subtracts
        /// LevelStarttime from it to get the elapsed level time.
        /// </summary>
        internal int ServerTime { get; set; }
        internal int LevelStarttime { get; set; }
        internal int LastServerCommandNum { get; set; }
        internal IDemo Demo { get; private set; }
        internal ClientEntity[] ClientEnts { get; set; }
        internal GameStateType CurrentGameState { get; set; }

        /// <summary>
        /// Collects the handles that each Register call is given; UnRegisterCallbacks frees them
        /// and then sets the list to null.
        /// </summary>
        private List<GCHandle> _callbacks = new List<GCHandle>();

        public ParserBase(IDemo demo)
        {
            Demo = demo;
            // The callbacks are registered before any parse starts, so every library event for
            // this demo reaches the handlers below.
            RegisterCallbacks();
            CurrentGameState = GameStateType.GS_INITIALIZE;
        }

        /// <summary>
        /// True only in GS_PLAYING; warmup, countdown, intermission and the initial state all give
        /// false.
        /// </summary>
        public bool IsRoundGameState()
        {
            return CurrentGameState == GameStateType.GS_PLAYING;
        }

        public string GetCurrentMissionTime()
        {
            // An empty string means no clock: the server sent no timelimit, or the demo is Quake
            // Live.
            if (!Demo.ServerConfig.ContainsKey("timelimit") || Demo.DemoType == SupportedGame.QL)
            {
                return "";
            }
            if (CurrentGameState == GameStateType.GS_INTERMISSION)
            {
                return "Intermission";
            }
            if (CurrentGameState == GameStateType.GS_WARMUP)
            {
                return "Warmup";
            }
            if (CurrentGameState == GameStateType.GS_WARMUP_COUNTDOWN)
            {
                return "Countdown";
            }
            if (CurrentGameState == GameStateType.GS_WAITING_FOR_PLAYERS)
            {
                return "Waiting for players";
            }
            // The timelimit is in minutes and may be written as a decimal or with an exponent, so
            // it is parsed as a double with the invariant culture and then truncated. Example:
            // timelimit "30", with 95000 ms elapsed, gives 1800000 - 95000 = 1705000 ms, which
            // MsecToTimestring turns into "28:25". Once the limit is passed the remainder is
            // negative and the result is "0".
            int MissionTime = (int)double.Parse(Demo.ServerConfig["timelimit"], Library.numberStyles, Library.culture);
            int TimeLeft = MissionTime * 60 * 1000 - (ServerTime - LevelStarttime);
            return Library.MsecToTimestring(TimeLeft);
        }

        private void RegisterCallbacks()
        {
            DecoderLibWrapper.Register(new Frame_Parsed_Delegate(MessageParsed), _callbacks, Callback.FrameParsed);
            DecoderLibWrapper.Register(new Integer_Delegate(OperationCompleted), _callbacks, Callback.OperationFinished);
            DecoderLibWrapper.Register(new Obituary_Delegate(ObituaryParsedFunction), _callbacks, Callback.ParseObituary);
            DecoderLibWrapper.Register(new Integer_Delegate(OnServerTimeChanged), _callbacks, Callback.ServerTimeChanged);
            DecoderLibWrapper.Register(new ConfigStr_Delegate(ConfigstringParsed), _callbacks, Callback.ParseConfigString);
            DecoderLibWrapper.Register(new String_Int_Delegate(ServerCommandParsed), _callbacks, Callback.ParseServerCommand);
        }

        private void UnRegisterCallbacks()
        {
            if (_callbacks == null)
                return;
            // Only handles that are still allocated are freed, so handles freed earlier cause no
            // second Free.
            foreach (GCHandle handle in _callbacks)
            {
                if (handle.IsAllocated)
                {
                    handle.Free();
                }
            }
            _callbacks.Clear();
            // With the list set to null, a second Dispose returns early here.
            _callbacks = null;
        }

        public virtual void Dispose()
        {
            Demo = null;
            UnRegisterCallbacks();
            if (ClientEnts != null)
            {
                for (int i = 0; i < ClientEnts.Length; i++)
                {
                    ClientEnts[i] = null;
                }
                ClientEnts = null;
            }
            ServerTime = 0;
            LevelStarttime = 0;
            LastServerCommandNum = 0;
            CurrentGameState = GameStateType.GS_INITIALIZE;
            // Forces a collection once the callback handles and client entities have been
            // released.
            GC.Collect();
        }

        public virtual void ParseDemo()
        {
            // The frame counter starts from zero so each parse reports progress from the first
            // frame.
            Demo.CurrentFrame = 0;
            if (string.IsNullOrEmpty(Demo.MD5Hash))
            {
                Demo.MD5Hash = Library.ComputeMD5Hash(Demo.DemoFullPath);
            }
            // A frame count of zero means the demo has not been analysed yet: AnalyseDemo returns
            // the frame count and the duration in ms through its ref arguments. The length string
            // is only filled in when empty, so a length that is already known is kept.
            if (Demo.FrameCount == 0)
            {
                int frameCount = 0, duration = 0;
                DecoderLibWrapper.AnalyseDemo(Demo.DemoFullPath, ref frameCount, ref duration);
                Demo.FrameCount = frameCount;
                if (string.IsNullOrEmpty(Demo.DemoLength))
                {
                    Demo.DemoLength = Library.MsecToTimestring(duration);
                }
            }
            // While the native parse runs, ReportProgress sees a FrameCount 20 higher than the
            // analysed count; it is lowered again once the parse call returns.
            Demo.FrameCount += 20;
            // Frags and chat are emptied or created before every parse, so parsing a demo again
            // does not add to the results of an earlier pass.
            if (Demo.FragMessages == null)
            {
                Demo.FragMessages = new List<IPopupEvent>();
            }
            else
            {
                Demo.FragMessages.Clear();
            }
            if (Demo.ChatList == null)
            {
                Demo.ChatList = new Dictionary<int, IServerCommand>();
            }
            else
            {
                Demo.ChatList.Clear();
            }
            DecoderLibWrapper.ParseDemo(Demo.DemoFullPath, Demo.DemoType);
            Demo.FrameCount -= 20;
        }

        public virtual void HandleServerCommand(ServerCommand cmd)
        {
            // Every server command that is not a config string comes here through
            // ServerCommandParsed, so a subclass that does not override this throws on the first
            // such command.
            throw new NotSupportedException("Cannot call HandleServerCommand from the base parser, make sure to override HandleServerCommand(ServerCommand cmd)");
        }
        public virtual void OnObituaryParsed(obituary_t obit)
        {
            throw new NotSupportedException("Cannot call OnObituaryParsed from the base parser, make sure to override OnObituaryParsed(DecoderLibWrapper.Obituary ent)");
        }

        public void OnGamesStateChanged(int index, string info)
        {
            // Index 0 holds the server info as a backslash-separated key/value list. Example:
            // "\timelimit\30\g_gametype\2" splits to four tokens and stores timelimit=30 and
            // g_gametype=2. The loop steps by two and stops before the last token, so a key left
            // without a value is dropped.
            if (index == 0)
            {
                Demo.ServerConfig.Clear();
                string[] ssconfig = info.Split("\\".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < ssconfig.Length - 1; i++, i++)
                {
                    Demo.ServerConfig[ssconfig[i]] = ssconfig[(i + 1)];
                }
                ssconfig = null;
            }
            else if (index == Demo.Config.CS_GAMESTATE)
            {
                // The game-state config string is searched for the key "gamestate" in any letter
                // case, and its integer is cast to GameStateType.
                string[] ssconfig = info.Split("\\".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < ssconfig.Length; i++, i++)
                {
                    string key = ssconfig[i];
                    if (key.ToLower().Equals("gamestate"))
                    {
                        CurrentGameState = (GameStateType)int.Parse(ssconfig[i + 1]);
                    }
                }
                ssconfig = null;
            }
            else if (index == Demo.Config.CS_LEVELSTARTTIME)
            {
                LevelStarttime = int.Parse(info);
            }
        }

        /// <summary>
        /// A known client number updates its Player in place; an unknown one gets a new Player
        /// built from the info string for this game type.
        /// </summary>
        public void OnPlayerInfoChanged(int clientNum, string clientInfo)
        {
            if (Demo.Players.ContainsKey(clientNum))
            {
                (Demo.Players[clientNum] as Player).Update(clientInfo);
            }
            else
            {
                Demo.Players[clientNum] = new Player(clientInfo, clientNum, Demo.DemoType);
            }
        }

        void OperationCompleted(int timeTaken)
        {
            Demo.ScanTime = TimeSpan.FromMilliseconds(timeTaken);
        }

        void OnServerTimeChanged(int serverTime)
        {
            ServerTime = serverTime;
        }

        /// <summary>
        /// Config strings that arrive in the game state take the same route as "cs" server
        /// commands: client-slot indexes go to player info and all other indexes go to
        /// OnGamesStateChanged.
        /// </summary>
        void ConfigstringParsed(ref configString_t message, int index)
        {
            if (Demo.IsClientSlot(index))
            {
                OnPlayerInfoChanged(Demo.ClientSlotForIndex(index), message.str);
            }
            else
            {
                OnGamesStateChanged(index, message.str);
            }
        }

        void ServerCommandParsed(string command, int number)
        {
            ServerCommand cmd = new ServerCommand(command, number);
            if (cmd.IsConfigString)
            {
                // The text after "cs <index> " is the value; quotes and newlines are stripped.
                // Example: for cs 5 "\gamestate\2", what is left is \gamestate\2.
                string cs = "cs " + cmd.Data[1];
                int index = int.Parse(cmd.Data[1]);
                string clientInfo = cmd.FullCommand.Substring((cs.Length + 1)).Replace("\"", "").Replace("\n", "");
                if (Demo.IsClientSlot(index))
                {
                    OnPlayerInfoChanged(Demo.ClientSlotForIndex(index), clientInfo);
                }
                else
                {
                    OnGamesStateChanged(index, clientInfo);
                }
                // Both branches record the number of the command after it has been handled.
                LastServerCommandNum = number;
            }
            else
            {
                HandleServerCommand(cmd);
                LastServerCommandNum = number;
            }
        }

        void ObituaryParsedFunction(ref obituary_t obit)
        {
            OnObituaryParsed(obit);
        }

        /// <summary>
        /// Called once per parsed frame. ResetClientEvents clears PreviousEvent on entities not
        /// marked valid since the last frame and then marks all of them invalid. If the demo has
        /// been set to Canceled, the native operation is asked to stop. The counter is advanced
        /// before ReportProgress, so listeners see the number of the frame just parsed.
        /// </summary>
        void MessageParsed(bool gamestateParsed, bool snapshotParsed, int clientNr, int msgNr)
        {
            if (gamestateParsed)
            {
                Demo.ClientNumber = clientNr;
            }
            if (ClientEnts != null)
            {
                Library.ResetClientEvents(ClientEnts);
            }
            if (Demo.IsState(DemoState.Canceled))
            {
                DecoderLibWrapper.CancelCurrentOperation();
            }
            Demo.CurrentFrame++;
            Demo.ReportProgress();
        }
    }
}
