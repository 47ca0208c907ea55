using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Jalrivo.Gaming.Decoder
{
    public delegate void DemoParsedHandler(IDemo demo);
    public delegate void DemoCutHandler(IDemo demo, bool launch);
    public delegate void DemoFrameHandler(IDemo demo, IFrame frame);
    public delegate void DemoStateChanged(IDemo demo, DemoState newState, DemoState oldState);

    public enum Callback
    {
        /// <summary>
        /// Set print message callback. This callback is used to print out informations/warnings to the output
        /// </summary>
        PrintCallback,

        /// <summary>
        /// Set frame parsed callback. This callback tells the host application the current frame being processed
        /// </summary>
        FrameParsed,

        /// <summary>
        /// Set operation finished callback. This is used to tell the host application the process has completed
        /// </summary>
        OperationFinished,

        /// <summary>
        /// Set server time change callback. This callback serves as an "on the go" detection of "time stamp" per-se. Where it is whenever a serverTimeChanged function is called.
        /// </summary>
        ServerTimeChanged,

        /// <summary>
        /// Callback to parse a new entity state.
        /// </summary>
        ParseEntityState,
        /// <summary>
        /// Callback used to parse a new player state. (Not yet implemented).
        /// </summary>
        ParsePlayerState,
        /// <summary>
        /// Callback to parse a new configstring.
        /// </summary>
        ParseConfigString,
        /// <summary>
        /// Callback to parse a server command.
        /// </summary>
        ParseServerCommand,
        /// <summary>
        /// Callback to parse an obituary.
        /// </summary>
        ParseObituary,

        //technical callbacks
        /// <summary>
        /// Callback used for cuting a demo. Used to decide if new data should be parsed, or if we should use existing data
        /// </summary>
        WritePlayerState,

        /// <summary>
        /// Callback used for cuting a demo. Used to decide if new data should be parsed, or if we should use existing data
        /// </summary>
        WriteEntityState,

        /// <summary>
        /// Callback used for cuting a demo. Used to decide if new data should be parsed, or if we should use existing data
        /// </summary>
        WriteConfigString,

        /// <summary>
        /// Callback used for cuting a demo. Used to decide if new data should be parsed, or if we should use existing data
        /// </summary>
        WriteServerCommand,

        /// <summary>
        /// Callback used for cuting a demo. Used to decide if new data should be parsed, or if we should use existing data
        /// </summary>
        WriteObituary,
    }

    /// <summary>
    /// The Demo State.
    /// </summary>
    [Flags]
    public enum DemoState
    {
        /// <summary>
        /// Demo is new or reset
        /// </summary>
        None = 0x0001,

        /// <summary>
        /// Demo is queued for scan / cut
        /// </summary>
        Queued = 0x0002,

        /// <summary>
        /// Demo is being scanned
        /// </summary>
        Scanning = 0x0004,

        /// <summary>
        /// Demo has been scanned
        /// </summary>
        Scanned = 0x0008,

        /// <summary>
        /// Demo is known
        /// </summary>
        IsKnown = 0x0010,

        /// <summary>
        /// Demo operation was canceled
        /// </summary>
        Canceled = 0x0020,

        /// <summary>
        /// Demo is to be launch after a cut
        /// </summary>
        LaunchAfterCut = 0x0040,

        /// <summary>
        /// Demo is being cut
        /// </summary>
        Cutting = 0x0080,

        /// <summary>
        /// Demo cutting completed
        /// </summary>
        CutCompleted = 0x0100,

        /// <summary>
        /// Demo is being exported
        /// </summary>
        Exporting = 0x0200,

        /// <summary>
        /// Demo is being recorded
        /// </summary>
        Recording = 0x0400
    }

    /// <summary>
    /// The operation a ScanObject asks the parser manager for.
    /// </summary>
    public enum ScanType
    {
        FullParse,
        ParseHeader,
        GetFrameCount,
        Analyse,
        FrameSum,
        Cut
    }

    /// <summary>
    /// The team a player is on: ET, RTCW and QL send 1 and 2 (Axis, Allies), Q3 sends 1 and 2
    /// plus 10 (Red, Blue); 3 and above is a spectator.
    /// </summary>
    public enum Team
    {
        Unknown = 0,
        Axis = 1,
        Allies = 2,
        Spectator = 3,
        Red = 11,
        Blue = 12
    }

    /// <summary>
    /// A killing spree.
    /// </summary>
    public class KillingSpree
    {
        public List<IPopupEvent> Kills { get; set; }
        public int MaxTime { get; set; }

        public KillingSpree()
        {
            Kills = new List<IPopupEvent>();
        }
    }

    /// <summary>
    /// Scan object.
    /// </summary>
    public class ScanObject : IDisposable
    {
        public IDemo demo;
        public ScanType type;

        public ScanObject(IDemo d, ScanType s)
        {
            demo = d;
            type = s;
        }

        public void Dispose()
        {
            demo = null;
            type = ScanType.FullParse;
        }
    }


    /// <summary>
    /// The decoder library wrapper.
    /// </summary>
    public static class DecoderLibWrapper
    {
        private const string NativeLibrary = "LibDemoDecode.dll";

        /// <summary>
        /// Registers the print callback.
        /// </summary>
        /// <param name="fct">The callback.</param>
        [DllImport(NativeLibrary)]
        public static extern void RegisterPrintCallback(String_Bool_Delegate fct);

        /// <summary>
        /// Registers the "on entity parsed" callback.
        /// </summary>
        /// <param name="fct">The callback.</param>
        [DllImport(NativeLibrary)]
        public static extern void RegisterOnEntityParsedCallback(Entity_Delegate fct);

        /// <summary>
        /// Registers the "on write entity state" callback.
        /// </summary>
        /// <param name="fct">The callback.</param>
        [DllImport(NativeLibrary)]
        public static extern void RegisterOnWriteDeltaEntityCallback(Entity_Delegate fct);

        /// <summary>
        /// Registers the "on write player state" callback.
        /// </summary>
        /// <param name="fct">The callback.</param>
        [DllImport(NativeLibrary)]
        public static extern void RegisterOnWriteDeltaPlayerStateCallback(PlayerState_Delegate fct);

        /// <summary>
        /// Registers the "on obituary writen" callback.
        /// </summary>
        /// <param name="fct">The callback.</param>
        [DllImport(NativeLibrary)]
        public static extern void RegisterOnWriteObituaryCallback(Obituary_Delegate fct);

        /// <summary>
        /// Registers the "on obituary parsed" callback.
        /// </summary>
        /// <param name="fct">The callback.</param>
        [DllImport(NativeLibrary)]
        public static extern void RegisterOnObituaryParsedCallback(Obituary_Delegate fct);

        /// <summary>
        /// Registers the "on write configstring" callback.
        /// </summary>
        /// <param name="fct">The callback.</param>
        [DllImport(NativeLibrary)]
        public static extern void RegisterOnWriteConfigStringCallback(ConfigStr_Delegate fct);

        /// <summary>
        /// Registers the "on configstring parsed" callback.
        /// </summary>
        /// <param name="fct">The callback.</param>
        [DllImport(NativeLibrary)]
        public static extern void RegisterOnConfigStringParsedCallback(ConfigStr_Delegate fct);

        /// <summary>
        /// Registers the "on write server command" callback.
        /// </summary>
        /// <param name="fct">The callback.</param>
        [DllImport(NativeLibrary)]
        public static extern void RegisterOnWriteServerCommandCallback(ServerCmd_Delegate fct);

        /// <summary>
        /// Registers the "on server cmd parsed" callback.
        /// </summary>
        /// <param name="fct">The callback.</param>
        [DllImport(NativeLibrary)]
        public static extern void RegisterOnServerCommandParsedCallback(String_Int_Delegate fct);

        /// <summary>
        /// Registers the frame parsed callback.
        /// </summary>
        /// <param name="fct">The callback.</param>
        [DllImport(NativeLibrary)]
        public static extern void RegisterOnFrameParsedCallback(Frame_Parsed_Delegate fct);

        /// <summary>
        /// Registers the "on server time changed" callback.
        /// </summary>
        /// <param name="fct">The callback.</param>
        [DllImport(NativeLibrary)]
        public static extern void RegisterOnServerTimeChangedCallback(Integer_Delegate fct);

        /// <summary>
        /// Registers the "on operation finished" callback.
        /// </summary>
        /// <param name="fct">The callback.</param>
        [DllImport(NativeLibrary)]
        public static extern void RegisterOnOperationFinishedCallback(Integer_Delegate fct);

        // Methods
        [DllImport(NativeLibrary)]
        public static extern int Base64Decode(ref etproMsg_t msg);

        [DllImport(NativeLibrary)]
        public static extern void CancelCurrentOperation();

        [DllImport(NativeLibrary)]
        public static extern void ParseDemo(string demoPath, SupportedGame game);

        [DllImport(NativeLibrary)]
        public static extern void CutDemo(string demoPath, SupportedGame game, cutInfo_t cutInfo);

        [DllImport(NativeLibrary)]
        public static extern void AnalyseDemo(string demoPath, ref int frameCount, ref int duration);

        [DllImport(NativeLibrary)]
        public static extern void GetExactDemoDuration(string demoPath, ref int duration, SupportedGame game);

        [DllImport(NativeLibrary)]
        public static extern void ParseDemoHeader(string demoPath, ref int clientNumber, ref int demoSeed, SupportedGame game, String_Int_Delegate callback);

        [DllImport(NativeLibrary)]
        public static extern void InitHuffmanTable();

        [DllImport(NativeLibrary)]
        public static extern bool IsHuffmanTableInitialized();

        /// <summary>
        /// Registers callback destinations for use by the native DecoderLib library.
        /// The callbacks, collected in the <paramref name="callbacks"/> collection, need to be pinned in memory
        /// for as long as the native library uses them.
        /// </summary>
        /// <param name="de">Callback destination to register.</param>
        /// <param name="callbacks">A collection of the registered callbacks.</param>
        /// <param name="c">Type of the registered callback.</param>
        public static void Register(object de, List<GCHandle> callbacks, Callback c)
        {
            switch (c)
            {
                case Callback.PrintCallback:
                    RegisterPrintCallback((String_Bool_Delegate)de);
                    break;

                case Callback.FrameParsed:
                    RegisterOnFrameParsedCallback((Frame_Parsed_Delegate)de);
                    break;

                case Callback.OperationFinished:
                    RegisterOnOperationFinishedCallback((Integer_Delegate)de);
                    break;

                case Callback.ServerTimeChanged:
                    RegisterOnServerTimeChangedCallback((Integer_Delegate)de);
                    break;

                case Callback.ParseEntityState:
                    RegisterOnEntityParsedCallback((Entity_Delegate)de);
                    break;

                case Callback.ParseConfigString:
                    RegisterOnConfigStringParsedCallback((ConfigStr_Delegate)de);
                    break;

                case Callback.ParseServerCommand:
                    RegisterOnServerCommandParsedCallback((String_Int_Delegate)de);
                    break;

                case Callback.ParseObituary:
                    RegisterOnObituaryParsedCallback((Obituary_Delegate)de);
                    break;

                case Callback.WritePlayerState:
                    RegisterOnWriteDeltaPlayerStateCallback((PlayerState_Delegate)de);
                    break;

                case Callback.WriteEntityState:
                    RegisterOnWriteDeltaEntityCallback((Entity_Delegate)de);
                    break;

                case Callback.WriteConfigString:
                    RegisterOnWriteConfigStringCallback((ConfigStr_Delegate)de);
                    break;

                case Callback.WriteServerCommand:
                    RegisterOnWriteServerCommandCallback((ServerCmd_Delegate)de);
                    break;

                case Callback.WriteObituary:
                    RegisterOnWriteObituaryCallback((Obituary_Delegate)de);
                    break;
            }

            callbacks.Add(GCHandle.Alloc(de));
        }
    }

    /// <summary>
    /// A client entity that has been parsed.
    /// </summary>
    public class ClientEntity : IClientEntity
	{
		public bool Valid { get; set; }
		
		public obituary_t Obituary { get; set; }
		public bool PreviousEvent { get; set; }
    }

    public class TeamInfo : IDisposable
    {
        public static int TEAM_NAME_MIN_CHAR = 3;
        public static int MIN_TEAM_OCCURRENCE = 3;

        private IDemo _demo;

        public TeamInfo(IDemo demo)
        {
            _demo = demo;
        }

        // Methods
        public void Dispose()
        {
            _demo = null;
        }

        /// <summary>
        /// Parse the team info.
        /// </summary>
        public void Parse()
        {
            // retrieve both team names
            string axisTeamName;
            string alliesTeamName;

            if (_demo.DemoType != SupportedGame.Q3)
            {
                axisTeamName = GetTeamTag(Team.Axis);
                alliesTeamName = GetTeamTag(Team.Allies);
            }
            else
            {
                axisTeamName = GetTeamTag(Team.Red);
                alliesTeamName = GetTeamTag(Team.Blue);
            }

            _demo.TeamTags = String.Format("{0} vs {1}", alliesTeamName, axisTeamName);
        }

        /// <summary>
        /// Get the tag of the team (via a team type enum)
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        private string GetTeamTag(Team team)
        {
            List<string> playerList = new List<string>();
            string name;
            foreach (IPlayer p in _demo.Players.Values)
            {
                if (_demo.DemoType == SupportedGame.Q3)
                    name = Library.CheckForColoredName(p.CleanName);
                else
                    name = p.CleanName;

                if (p.Team == team && !playerList.Contains(name)) playerList.Add(name);
            }

            ArrayList teamNameList = new ArrayList();

            string name1 = null;
            string name2 = null;

            for (int i = 0; i < playerList.Count; i++)
            {
                name1 = playerList[i];

                for (int j = i + 1; j < playerList.Count; j++)
                {
                    name2 = playerList[j];

                    FindTeamName(teamNameList, name1, name2);
                }
            }

            teamNameList.Sort(new ListComparer());

            StringBuilder sb = new StringBuilder();
            if (teamNameList.Count > 0)
                sb.Append((String)teamNameList[0]);

            return sb.ToString();
        }

        /// <summary>
        /// Find the teamname string between 2 names.
        /// </summary>
        /// <param name="teamNameList"></param>
        /// <param name="name1"></param>
        /// <param name="name2"></param>
        private void FindTeamName(ArrayList teamNameList, string name1, string name2)
        {
            int indexName = 0,
                indexTeamName = 0;

            int length1 = name1.Length;
            int length2 = name2.Length;

            char[] name1Array = name1.ToCharArray();
            char[] name2Array = name2.ToCharArray();

            string teamName = null;

            StringBuilder sTeamName = new StringBuilder();

            for (int i = 0; i < name1Array.Length - TEAM_NAME_MIN_CHAR + 1; i++)
            {
                indexName = -1;

                do
                {
                    indexName++; // increment by 1

                    if (indexName >= name2Array.Length) break;

                    indexTeamName = Array.IndexOf(name2Array, name1Array[i], indexName);

                    if (indexTeamName == -1) break;

                    int index1 = i;

                    indexName = indexTeamName;

                    int length1_1 = length1 - index1;
                    int length2_1 = length2 - indexName;

                    if (length1_1 < TEAM_NAME_MIN_CHAR) break;

                    if (length2_1 >= TEAM_NAME_MIN_CHAR)
                    {
                        int minLen = length1_1 < length2_1 ? length1_1 : length2_1;

                        for (int j = 0; j < minLen; j++)
                        {
                            if (!name1Array[index1 + j].Equals(name2Array[indexName + j])) break;

                            sTeamName.Append(name1Array[index1 + j]);
                        }

                        teamName = sTeamName.ToString().Trim(new char[] { ' ', '.' });

                        if (teamName.Length >= TEAM_NAME_MIN_CHAR) break;

                        sTeamName.Length = 0;
                        teamName = null;
                    }
                }
                while (true);

                if (teamName != null) break;
            }

            if (teamName != null && !teamNameList.Contains(teamName)) teamNameList.Add(teamName);

            sTeamName = null;
        }

        /// <summary>
        /// A list comparer.
        /// </summary>
        private class ListComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                if ((x as string).Length > (y as string).Length) return -1;
                if ((x as string).Length < (y as string).Length) return 1;
                if ((x as string).Length == (y as string).Length) return 0;

                return 0;
            }
        }
    }
}
