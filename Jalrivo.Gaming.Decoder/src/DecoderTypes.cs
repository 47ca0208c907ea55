/*
 * Declares the shared contracts and native-layout types the recording reader works through. IDemo
 * is the per-recording hub holding players, chat, kill messages, config strings, state and
 * progress. IFrame and ISnapshot carry per-frame parse results, and IExportSettings carries cut
 * and export options. The one-byte-packed structs Entity, PlayerState, obituary_t and trace_t
 * mirror native memory layouts and reach handlers by reference through the callback delegates. The
 * enumerations name the raw integers stored in those structs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Jalrivo.Gaming.Decoder
{
    #region Delegates

    /// <summary>
    /// The struct is passed by ref, so the handler works on the caller's instance and any field it
    /// changes is still changed after the callback returns.
    /// </summary>
    public delegate void Obituary_Delegate(ref obituary_t obit);

    /// <summary>
    /// Same by-ref contract as Obituary_Delegate: edits land in the caller's PlayerState.
    /// </summary>
    public delegate void PlayerState_Delegate(ref PlayerState playerValue);

    /// <summary>
    /// Same by-ref contract, for Entity.
    /// </summary>
    public delegate void Entity_Delegate(ref Entity entValue);

    public delegate void Integer_Delegate(int intValue);

    public delegate void Frame_Parsed_Delegate(bool gamestateParsed, bool snapshotParsed, int clientNr, int msgNr);

    public delegate void PrintMessageHandler(string message, bool isError);

    /// <summary>
    /// The sender is passed as the IDemo itself, so one handler can serve several demos and tell
    /// them apart.
    /// </summary>
    public delegate void ProgressChangedHandler(IDemo demo, int percent);

    #endregion

    /// <summary>
    /// Players and ChatList map int keys to entries, FragMessages keeps kill messages in an ordered
    /// List, and ServerConfig maps config keys to string values. Every collection property except
    /// ServerConfig has a setter, so callers can replace a whole collection, not only fill it.
    /// </summary>
    public interface IDemo
    {        
        int Shoutcasters { get; }
        int TVs { get; }       
        int Progress { get; }      
        int Spectators { get; }       
        int PlayerCount { get; }        
        int DemoFeed { get; set; }
        int FrameCount { get; set; }
        int ClientNumber { get; set; }
        int CurrentFrame { get; set; }
        string DemoPath { get; }        
        string DemoName { get; }
        string ServerMap { get; }
        string ServerMod { get; }
        string ServerName { get; }
        string MD5Hash{ get; set; }
        string DemoFullPath { get; }
        string DemoExtension { get; }
        string TeamTags { get; set; }
        string ServerVersion { get; }        
        string ServerCfg { get; set; }        
        string ServerProtocol { get; }        
        string DemoLength { get; set; }
        string ServerCleanName { get; }
        string ServerMotd { get; set; }
        string ServerModVersion { get; }

        bool IsTVDemo { get; }
        bool IsSupported { get; }
        bool CanFullParse { get; }

        SupportedGame DemoType { get; }
        
        IDemoConfig Config { get; }
        
        DemoState CurrentState { get; set; }

        Protocol Protocol { get; }

        /// <summary>
        /// IListViewItem exposes only DoUpdate, so the demo can ask its display row to refresh
        /// without knowing the row's concrete type.
        /// </summary>
        IListViewItem ListViewItem { get; set; }

        IExportSettings ExportSettings { get; set; }
        
        TimeSpan ScanTime { get; set; }
        
        List<IPopupEvent> FragMessages { get; set; }

        Dictionary<int, IPlayer> Players { get; set; }        
        
        Dictionary<int, IServerCommand> ChatList { get; set; }        
        
        Dictionary<string, string> ServerConfig { get; }
        IPlayer ContainsPlayer(string name);
        IPlayer ContainsPlayerExact(string name);
        bool IsMotdSlot(int idx);
        bool IsClientSlot(int idx);
        bool IsState(DemoState state);
        int ClientSlotForIndex(int idx);
        void ReportProgress();
        void ReportProgress(int percent);
        void SetDemoState(DemoState state);
        void SetDemoState(DemoState state, bool remove);
       
        /// <summary>
        /// The event is declared with ProgressChangedHandler, so subscribers receive the raising
        /// IDemo along with the percent value.
        /// </summary>
        event ProgressChangedHandler ProgressChanged;
    }
    public interface IClientEntity
    {
        obituary_t Obituary { get; set; }

        bool Valid { get; set; }
        bool PreviousEvent { get; set; }
    }
    /// <summary>
    /// Table sizes, bit widths and config-string indexes are settable properties rather than
    /// constants. Each SupportedGame named by GAME_TYPE can therefore bring its own values to the
    /// same parsing code, with the CanParse flags stored alongside.
    /// </summary>
    public interface IDemoConfig
    {
        int CS_GAMESTATE { get; set; }
        int CS_LEVELSTARTTIME { get; set; }
        int CS_PLAYERS { get; set; }
        int CS_MOTD { get; set; }
        int ENTITYNUM_NONE { get; set; }
        int ENTITYNUM_WORLD { get; set; }
        int EV_EVENT_BIT1 { get; set; }
        int EV_EVENT_BIT2 { get; set; }
        int EV_EVENT_BITS { get; set; }
        int GENTITYNUM_BITS { get; set; }
        int MAX_CLIENTS { get; set; }
        int MAX_GENTITIES { get; set; }
        int MAX_PARSE_ENTITIES { get; set; }
        int MAX_SERVERCMDS { get; set; }
        int PACKET_BACKUP { get; set; }
        int PACKET_MASK { get; set; }
        int PARSE_ENTITIES_MASK { get; set; }
        int SERVERCMD_MASK { get; set; }


        SupportedGame GAME_TYPE { get; set; }

        bool CanParseSnapshots { get; set; }
        bool CanParseGamestate { get; set; }
        bool CanParseEntities { get; set; }
        bool CanParsePlayerstate { get; set; }
        bool CanPlaybackDemo { get; set; }
    }
    /// <summary>
    /// A mostly read-only view of an entity; only Number and Remove have setters.
    /// </summary>
    public interface IEntity
    {
        int Time { get; }
        int Time2 { get; }
        int EventParm { get; }
        int EntityType { get; }
        int Number { get; set; }
        int EntityFlags { get; }
        int ClientNumber { get; }
        int OtherEntityNum { get; }
        int OtherEntityNum2 { get; }

        IVector3d Origin { get;  }

        bool Remove { get; set; }
    }
    /// <summary>
    /// Type holds a CutType (Start, End, Both or None) stored alongside StartTime and StopTime.
    /// ExportFlags holds any combination of EditFlags bits. Stream and the CopyDemo argument are
    /// both BinaryWriter instances.
    /// </summary>
    public interface IExportSettings
    {
        bool DoCut { get; set; }

        void CopyDemo(System.IO.BinaryWriter bw);

        int StopTime { get; set; }
        int StartTime { get; set; }
        int TotalFrames { get; set; }        

        string ExportFileName { get; set; }

        System.IO.BinaryWriter Stream { get; set; }
        
        CutType Type { get; set; }
        
        EditFlags ExportFlags { get; set; }
    }
    /// <summary>
    /// Holds two snapshots side by side, Snap and OldSnap, together with flags recording whether a
    /// snapshot and the game state have been read for this frame.
    /// </summary>
    public interface IFrame
    {
        bool SnapShotRead { get; set; }
        bool GameStateRead { get; set; }

        ISnapshot Snap { get; set; }
        ISnapshot OldSnap { get; set; }

        GameStateType CurrentGameState { get; set; }
        
        List<IServerCommand> Commands { get; set; }
        List<IPopupEvent> FragMessages { get; set; }


        Dictionary<int, IPlayer> Players { get; set; }
    }

    public interface IListViewItem
    {        
        void DoUpdate();
    }
    /// <summary>
    /// The counters have setters so they can be accumulated during parsing, while Connected, the
    /// role flags, Team, CleanName and InfoString are exposed read-only.
    /// </summary>
    public interface IPlayer
    {
        int Gibs { get; set; }
        int Score { get; set; }
        int Kills { get; set; }
        int Deaths { get; set; }
        int SelfKills { get; set; }
        int TeamKills { get; set; }
        int ClientNum { get; set; }
        int Efficiency { get; set; }
        int TeamDamage { get; set; }
        int DamageGiven { get; set; }
        int DamageTaken { get; set; }

        bool Connected { get; }
        bool IsTVCaster { get; }
        bool IsSpectator { get; }
        bool IsShoutCaster { get; }
        bool IsTeamPlayer { get; }
        bool ShowPopups { get; set; }
        bool ReplaceName { get; set; }
        bool ShowSelfkills { get; set; }
        bool ShowTeamkills { get; set; }

        string Name { get; set; }
        string CleanName { get; }
        string InfoString { get; }
        string ReplacedName { get; set; }

        Team Team { get;  }

        IVector3d Origin {get; set;}

        /// <summary>
        /// Declared with new, so a call through an IPlayer reference binds to this interface
        /// member; an implementing class satisfies it with its public ToString().
        /// </summary>
        new string ToString();
    }
    /// <summary>
    /// Float components, matching the float[3] origin arrays in Entity and PlayerState.
    /// </summary>
    public interface IVector3d
    {
        float X { get; set; }
        float Y { get; set; }
        float Z { get; set; }
    }
    public interface IPopupEvent
    {
        int Time { get; set; }
        int Weapon { get; set; }
        int TargetID { get; set; }
        int AttackerID { get; set; }

        string Popup { get; set; }
        string CleanPopup { get; set; }
        string TargetName { get; set; }
        string TimeString { get; set; }
        string AttackerName { get; set; }
        
    }
    public interface IServerCommand
    {
        string Name { get; set; }
        string[] Data { get; set; }
        string Message { get; set; }
        string TimeString { get; set; }
        string FullCommand { get; set; }

        bool DoWrite { get; set; }
        bool IsChatMessage { get; }
        bool IsConfigString { get; }
        bool IsETPROCommand { get; }
        bool IsServerChatMessage { get; }

        int Number { get; set; }

        GameStateType GameState { get; set; }

        ServerCommandType Type { get; }
    }
    public interface ISnapshot
    {
        int DeltaNum { get; set; }
        int SnapFlags { get; set; }
        int AreaBytes { get; set; }
        int ServerTime { get; set; }
        int MessageNum { get; set; }
        int NumEntities { get; set; }
        int DeltaSequence { get; set; }
        int ParseEntitiesNumber { get; set; }
        int ServerCommandNumber { get; set; }

        IPlayerState PlayerState { get; set; }

        List<IEntity> Entities { get; set; }

        byte[] AreaBits { get; set; }
    }
    /// <summary>
    /// Carries the same per-player tables as PlayerState as settable int[] properties. The
    /// interface does not enforce the 16- or 64-slot lengths those fields are marshalled with.
    /// </summary>
    public interface IPlayerState
    {
        int[] Ammo { get; set; }
        int[] Stats { get; set; }
        int[] Ammoclip { get; set; }
        int[] Holdable { get; set; }
        int[] Powerups { get; set; }
        int[] Persistant { get; set; }
        int ClientNum { get; set; }        

        IVector3d Origin { get; }
    }
    /// <summary>
    /// Three ints with no padding, so the native size is 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ctfFlagStatus_t
    {
      public int red;
      public int blue;
      public int neutral;
    };

    /// <summary>
    /// Field order and types define the native layout byte for byte: sequential with Pack = 1, so
    /// there is no padding. Reordering, inserting or retyping a field shifts every later offset.
    /// Each array marked ByValArray is laid out inline with exactly SizeConst elements, and a
    /// shorter managed array fails to marshal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct Entity
    {
        public int number; /// num of the entity  
        public int eType; /// entity type      
        public int eFlags; /// entity flags    
        /// <summary>
        /// Trajectory is a struct, so pos and apos are stored inline, and their fields and arrays
        /// are part of Entity's own layout.
        /// </summary>
        public Trajectory pos; /// position, etc for ent, used by client side entities            
        public Trajectory apos; /// angles, etc for ent, used by client side entities    
        public int time;
        public int time2;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] origin;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] origin2;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] angles;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] angles2;
        
        public int otherEntityNum; /// shotgun sources, etc.
        
        public int otherEntityNum2;
        public int groundEntityNum; /// -1 = in air, else entity number   
        
        /// <summary>
        /// Worked example for the packing shown: r 255, g 128, b 0, intensity 64 gives 255 + 32768
        /// + 0 + 1073741824 = 1073774847. An intensity of 128 or more sets the top bit, so the int
        /// becomes negative.
        /// </summary>
        public int constantLight; /// r + (g<<8) + (b<<16) + (intensity<<24)        
        public int dl_intensity; /// used for coronas        
        public int loopSound; /// constantly loop this sound        
        public int modelindex;        
        public int modelindex2;        
        public int clientNum; /// 0 to (MAX_CLIENTS - 1), for players and corpses    
        public int frame;        
        public int solid;/// for client side prediction, trap_linkentity sets this properly    

        public int evt;
        public int eventParm;
        public int eventSequence;

        /// impulse events -- muzzle flashes, footsteps, etc                    
        ///  events only go out for a single frame, they are automatically cleared each frame
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] events;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] eventParms;

        // for players
        public int powerups;        
        public int weapon;        // determines weapon and flash model, etc        
        public int legsAnim;        // mask off ANIM_TOGGLEBIT        
        public int torsoAnim;        // mask off ANIM_TOGGLEBIT               

        public int density;        // for particle effects        
        public int dmgFlags;        // for UI display

        // ET Timers
        public int onFireStart;
        public int onFireEnd;

        public int nextWeapon;
        public int teamNum;
        public int effect1Time;
        public int effect2Time;
        public int effect3Time;

        public int aiState;
        public int animMovetype;
        public int generic1;
        
        /// <summary>
        /// With default marshalling, a bool inside a struct becomes a 4-byte Win32 BOOL. This field
        /// therefore occupies 4 native bytes, not 1.
        /// </summary>
        public bool remove;
    }
    /// <summary>
    /// Follows the same layout rules as Entity: field order is the native order, there is no
    /// padding, and each ByValArray must have its SizeConst length. The 16-slot stats, persistant,
    /// powerups and holdable tables accept indexes 0 to 15.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PlayerState
    {
        public int commandTime;
        
        public int pm_type;
        
        public int bobCycle;
        public int pm_flags;
        public int pm_time;
        public int weaponTime;
        public int weaponDelay;
        
        public int grenadeTimeLeft;
        
        public int gravity;
        
        public int speed;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] delta_angles;
        public int groundEntityNum;

        public int legsTimer;
        
        public int legsAnim;
        
        public int torsoTimer;
        
        public int torsoAnim;

        public int movementDir;

        public int eFlags; // copied to entityState_t->eFlags     

        public int eventSequence;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] events;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] eventParms;
        public int clientNum; /// ranges from 0 to MAX_CLIENTS-1    
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[] weapons; // 64 bits to show which weapons are available    

        public int weapon; /// current weapon    
        public int weaponstate;
        public int weapAnim; /// mask off ANIM_TOGGLEBIT    
        public int viewheight;
        
        public int damageEvent; /// when it changes, latch the other parms        
        public int damageYaw;        
        public int damagePitch;        
        public int damageCount;        
        public int viewlocked;        
        public int viewlocked_entNum;        
        public int nextWeapon;        
        public int teamNum;         
        public int onFireStart;        
        public int curWeapHeat;        
        public int aimSpreadScale; /// Sync (0-255) to player accuracy - More accurate, less "kick"      
        public int serverCursorHint; /// What cursor should be displayed    
        public int serverCursorHintVal; // synced with server data like health/stamina, scale for clent display  
        public int classWeaponTime;        
        public int identifyClient;        
        public int identifyClientHealth;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] stats;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] persistant; /// stats that aren't cleared on death     

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] powerups; /// level.time that the powerup runs out    

        /// <summary>
        /// ammo and ammoclip have 64 slots each. If either is indexed by a WeaponVariations value,
        /// every member up to NUMBER_OF_WEAPONS (44) fits.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public int[] ammo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public int[] ammoclip;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] holdable;
        
        public float leanf; // fractional lean amount
        
        public float crouchMaxZ;
        public float crouchViewHeight;
        public float standViewHeight;
        public float deadViewHeight;

        public float runSpeedScale;
        public float sprintSpeedScale;
        public float crouchSpeedScale;
        public float friction; // friction modifier for inside water and slime

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] mins;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] maxs;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] viewangles;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] origin;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] velocity;

        public int aiState;
        
        public int externalEvent;
        
        public int externalEventParm;

        // from entityState_t        
        public int generic1;        
        public int jumppad_ent;        
        public int loopSound;        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] grapplePoint;
        /// <summary>
        /// Marshalled as a 4-byte BOOL, like Entity.remove.
        /// </summary>
        public bool remove;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct obituary_t
    {
        public const int MAX_CLIENTS = 64;

        public int killer;
        public int victim;
        /// <summary>
        /// Cast to ET_MeanOfDeath to name it; for example, 45 names MOD_LANDMINE.
        /// </summary>
        public int mod;          // reason for death
        public int time;
        public int fired;
        public int hit;
        
        /// <summary>
        /// Stored as int[3], unlike the float[3] origins elsewhere, so these coordinates carry no
        /// fractional part.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] killerXYZ;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] targetXYZ;

        /// <summary>
        /// One bool per client slot. Its length is fixed when the code is compiled by MAX_CLIENTS,
        /// and an array of any other length does not marshal into this layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CLIENTS)]
        public bool[] damaged;

        /// <summary>
        /// The number of the entity that carried the obituary event.
        /// </summary>
        public int number;

        /// <summary>
        /// Marshalled as a 4-byte BOOL, like Entity.remove.
        /// </summary>
        public bool remove;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct configString_t
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8192)]
        public string str;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct serverCommand_t
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string str;
        public int number;
        /// <summary>
        /// Marshalled as a 4-byte BOOL, like Entity.remove.
        /// </summary>
        public bool remove;
    }

    /// <summary>
    /// An ETPro message: the base64 text after the '*' goes in, its decoded bytes come out.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct etproMsg_t
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public char[] input;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] output;
    }

    /// <summary>
    /// What to cut: startTime and stopTime are read as the type says.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct cutInfo_t
    {
        public SupportedGame game;
        public int startTime;
        public int stopTime;
        public CutType type;
        [MarshalAs(UnmanagedType.LPStr)]
        public string outFilename;
    }

    /// <summary>
    /// Values are implicit and positional, starting at MOD_UNKNOWN = 0. For example, MOD_LANDMINE
    /// is 45, MOD_SATCHEL is 46 and MOD_NUM_MODS is 65, the count of real causes. Inserting or
    /// removing a member renumbers everything after it, and mod values already recorded would then
    /// name the wrong cause.
    /// </summary>
    public enum ET_MeanOfDeath
    {
        MOD_UNKNOWN,
        MOD_MACHINEGUN,
        MOD_BROWNING,
        MOD_MG42,
        MOD_GRENADE,
        MOD_ROCKET,
        MOD_KNIFE,
        MOD_LUGER,
        MOD_COLT,
        MOD_MP40,
        MOD_THOMPSON,
        MOD_STEN,
        MOD_GARAND,
        MOD_SNOOPERSCOPE,
        MOD_SILENCER,
        MOD_FG42,
        MOD_FG42SCOPE, // the unused scope version          
        MOD_PANZERFAUST,
        MOD_GRENADE_LAUNCHER,
        MOD_FLAMETHROWER,
        MOD_GRENADE_PINEAPPLE,
        MOD_CROSS,
        MOD_MAPMORTAR,
        MOD_MAPMORTAR_SPLASH,
        MOD_KICKED,
        MOD_GRABBER,
        MOD_DYNAMITE,
        MOD_AIRSTRIKE,
        MOD_SYRINGE,
        MOD_AMMO,
        MOD_ARTY,
        MOD_WATER,
        MOD_SLIME,
        MOD_LAVA,
        MOD_CRUSH,
        MOD_TELEFRAG,
        MOD_FALLING,
        MOD_SUICIDE,
        MOD_TARGET_LASER,
        MOD_TRIGGER_HURT,
        MOD_EXPLOSIVE,
        MOD_CARBINE,
        MOD_KAR98,
        MOD_GPG40,
        MOD_M7,
        MOD_LANDMINE,
        // 1.2 versions are below
        MOD_SATCHEL,
        MOD_TRIPMINE,
        MOD_SMOKEBOMB,
        MOD_MOBILE_MG42,
        MOD_SILENCED_COLT,
        MOD_GARAND_SCOPE, // scope version                        
        MOD_CRUSH_CONSTRUCTION,
        MOD_CRUSH_CONSTRUCTIONDEATH,
        MOD_CRUSH_CONSTRUCTIONDEATH_NOATTACKER,
        MOD_K43,
        MOD_K43_SCOPE, // scope version
        MOD_MORTAR,
        MOD_AKIMBO_COLT,
        MOD_AKIMBO_LUGER,
        MOD_AKIMBO_SILENCEDCOLT,
        MOD_AKIMBO_SILENCEDLUGER,
        MOD_SMOKEGRENADE,
        MOD_SWAP_PLACES,
        MOD_SWITCHTEAM,
        MOD_NUM_MODS
    }

    /// <summary>
    /// The Quake 3 causes of death the Q3 parser names, with the values the game sends.
    /// </summary>
    public enum Q3_MeanOfDeath
    {
        MOD_SHOTGUN = 1,
        MOD_GAUNTLET = 2,
        MOD_MACHINEGUN = 3,
        MOD_GRENADE = 4,
        MOD_GRENADE_SPLASH = 5,
        MOD_ROCKET = 6,
        MOD_ROCKET_SPLASH = 7,
        MOD_PLASMA = 8,
        MOD_PLASMA_SPLASH = 9,
        MOD_RAILGUN = 10,
        MOD_LIGHTNING = 11,
        MOD_BFG = 12,
        MOD_BFG_SPLASH = 13,
        MOD_WATER = 14,
        MOD_SLIME = 15,
        MOD_LAVA = 16,
        MOD_CRUSH = 17,
        MOD_TELEFRAG = 18,
        MOD_FALLING = 19,
        MOD_SUICIDE = 20,
        MOD_TARGET_LASER = 21,
        MOD_TRIGGER_HURT = 22,
        MOD_TELEFRAG_SPEC = 23
    }

    /// <summary>
    /// Explicit and implicit values are mixed. CONNECTED through EFFICIENCY run 0 to 9, GAME_FLAGS
    /// is 10, and GIBS, TEAM_DAMAGE and REPLACED_NAME take -1 to -3. From N = 14 values count up
    /// one at a time, so T is 15 and SA is 32. They restart at SKILL = 41, giving model 42 and NICK
    /// 57, and HEAD is pinned at 70.
    /// </summary>
    public enum PlayerFlags
    {
        CONNECTED,
        KILLS,
        TEAMKILLS,
        DEATHS,
        ID,
        SELFKILLS,
        SCORE,
        DAMAGE_GIVEN,
        DAMAGE_TAKEN,
        EFFICIENCY,
        GIBS = -1,
        TEAM_DAMAGE = -2,
        REPLACED_NAME = -3,
        GAME_FLAGS = 10,
        N = 14,
        T,
        C,
        R,
        M,
        S,
        DN,
        DR,
        W,
        SW,
        MU,
        REF,
        P,
        SS,
        SC,
        TV,       
        LC,
        LW,
        SA,
        SKILL = 41,
        model,
        hmodel,
        C1,
        C2,
        HC,
        L,
        TT,
        TL,
        RP,
        RT,
        ST,
        G_REDTEAM,
        G_BLUETEAM,
        A,
        F,
        NICK,
        HEAD = 70 
    }

    /// <summary>
    /// ET_EVENTS is 13 here. ET_EntityTypes shares only the first eleven names and values; at 11
    /// this enum has ET_GRAPPLE where that one has ET_CONCUSSIVE_TRIGGER.
    /// </summary>
    public enum Q3_EntityTypes
    {
        ET_GENERAL,
        ET_PLAYER,
        ET_ITEM,
        ET_MISSILE,
        ET_MOVER,
        ET_BEAM,
        ET_PORTAL,
        ET_SPEAKER,
        ET_PUSH_TRIGGER,
        ET_TELEPORT_TRIGGER,
        ET_INVISIBLE,
        ET_GRAPPLE, // grapple hooked on wall
        ET_TEAM,
        ET_EVENTS // any of the EV_* events can be added freestanding by setting eType to ET_EVENTS + eventNum        
    }
    /// <summary>
    /// Values are positional: WEAP_MORTAR is 24, WEAPONDUMMY1 is 25 and NUMBER_OF_WEAPONS is 44.
    /// The dummy members hold their places so that the later values do not move.
    /// </summary>
    public enum WeaponVariations
    {
        WEAP_NONE,
        WEAP_LUGER,
        WEAP_COLT,
        WEAP_SILENCERPISTOL,
        WEAP_MP40,
        WEAP_THOMPSON,
        WEAP_STEN,
        WEAP_GARAND,
        WEAP_GARANDSCOPE,
        WEAP_KAR98,
        WEAP_KAR98_2,
        WEAP_CARBINE,
        WEAP_KAR98SCOPE,
        WEAP_CARBINESCOPE,
        WEAP_SILENCEDSTEN,
        WEAP_GRENADE,
        WEAP_GRENADE2,
        WEAP_SMOKEGRENADE,
        WEAP_FLAME,
        WEAP_MOBILEMG42,
        WEAP_K43,
        WEAP_K43SCOPE,
        WEAP_FG42,
        WEAP_FG42SCOPE,
        WEAP_MORTAR,
        WEAPONDUMMY1, // .48
        WEAP_AKIMBO_LUGER, // .49 double client sided luger/ silenced luger
        WEAP_AKIMBO_COLT, // .50 double client sided colt/silenced colt
        WEAP_SATCHEL,
        WEAPONDUMMY3,
        WEAP_SILENCEDPISTOL, //.53
        WEAP_BAZOOKA, // .54
        WEAP_GRENADELAUNCHER, // .55
        WEAP_MORTAR2_SET, // .56
        WEAP_BINOCULARS, // .57
        WEAP_ARTY, // .58
        WEAPONDUMMY4,
        WEAPONDUMMY5,
        WEAPONDUMMY6,
        WEAPONDUMMY7,
        WEAPONDUMMY8,
        WEAPONDUMMY9,
        WEAPONDUMMY10,
        WEAPONDUMMY11,
        NUMBER_OF_WEAPONS
    }
    /// <summary>
    /// Every member is a distinct power of two up to 262144, so members combine with | and are
    /// tested with &amp;. For example, Remove_ChatMessages | ChangeObits is 32 + 64 = 96. An unset
    /// EditFlags value is 0, which matches no named member.
    /// </summary>
    [Flags]
    public enum EditFlags
    {
        Remove_ConnectMessages = 1,          // 0x00001
        Remove_DisConnectMessages = 2,          // 0x00002
        Remove_PickupMessages = 4,          // 0x00004
        Remove_EtproPopups = 8,          // 0x00008
        Remove_ServerMessages = 16,         // 0x00010
        Remove_ChatMessages = 32,         // 0x00020
        ChangeObits = 64,         // 0x00040
        OnlyShowSelfPopups = 128,        // 0x00080
        Remove_ScreenShake = 256,        // 0x00100
        Remove_EtproMessages = 512,        // 0x00200
        Remove_EtproObjectivePopups = 1024,       // 0x00400
        Remove_EtproDynamitePopups = 2048,       // 0x00800
        Remove_EtproLandmineMessages = 4096,       // 0x01000
        Remove_EtproDynamiteMessages = 8192,       // 0x02000
        Remove_EtproConstructionMessages = 16384,      // 0x04000
        Remove_EtproSatchelMessages = 32768,      // 0x08000
        Remove_EtproReviveMessages = 65536,      // 0x10000
        Allow_ETPROExport = 131072,     // 0x20000
        None = 262144,     // 0x40000
    }

    /// <summary>
    /// None has value 3, so an unassigned CutType field defaults to Start (0), not None. The SNAP
    /// members name what the start and stop values of a cut count: snapshot numbers, server time
    /// or a number of snapshots from the start.
    /// </summary>
    public enum CutType
    {
        Start,
        End,
        Both,
        None,
        SNAPNUMBER,
        SNAPTIME,
        SNAPCOUNT
    }
    /// <summary>
    /// Every value is explicit and all of them are distinct, so member order has no effect;
    /// SEMISUPPORTED is 51 even though it is listed after RTCW (60). Casting an integer that is not
    /// listed gives an unnamed Protocol value; Enum.IsDefined tells the two apart.
    /// </summary>
    public enum Protocol
    {
        START   = -1,
        DM_66   = 7,
        DM_67   = 8,
        DM_68   = 9,				
		Q3	    = 10,
        DM_83   = 18,
        DM_84   = 19,
        ET      = 20,
        TV_83   = 28,
        TV_84   = 29,      
        ETTV    = 30,
        DM_57	= 56,
		DM_58	= 57,
		DM_59	= 58,
		DM_60	= 59,
		RTCW	= 60,
		SEMISUPPORTED = 51,
        DM_73   = 69,
        QUAKELIVE = 70,
        NONE    = 90,
    }
    /// <summary>
    /// GS_INITIALIZE is -1, so the implicit values run from GS_PLAYING = 0 to GS_RESET = 5.
    /// </summary>
    public enum GameStateType
    {
        GS_INITIALIZE = -1,
        GS_PLAYING,
        GS_WARMUP_COUNTDOWN,
        GS_WARMUP,
        GS_INTERMISSION,
        GS_WAITING_FOR_PLAYERS,
        GS_RESET
    }

    /// <summary>
    /// The two bools marshal as 4-byte BOOLs, giving 4 + 4 + 4 + 12 + 4 × 4 = 40 native bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct trace_t
    {
      public  bool allsolid;	// if true, plane is not valid
      public bool startsolid;	// if true, the initial point was in a solid area
      public  float fraction;		// time completed, 1.0 = didn't hit anything
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
      public  float[] endpos;	// final position
      public  int index;
      public  int plane;	// surface normal at impact
      public  int surfaceFlags;	// surface hit
      public  int entityNum;	// entity the contacted sirface is a part of
    
    };

    /// <summary>
    /// Members are the upper-cased command words. Chat messages run from 0 to 8 and server chat
    /// messages from 10 to 18; None (9) is a command of no known word.
    /// </summary>
    public enum ServerCommandType
    { 
        CHAT = 0,
        TCHAT = 1,
        ENC_CHAT = 2,
        ENC_TCHAT = 3,
        VCHAT = 4,
        VTCHAT = 5,
        None = 9,
        PRINT = 10,
        CPM = 11,
        CS = 19,
        SC = 20,
        TINFO = 21
    }

    /// <summary>
    /// Implicit values run from Q3 = 0 to QL = 14; None (-1) is a demo of no supported game. QUAKELIVE (4) and QL (14) are separate values.
    /// Like-named members of Protocol carry unrelated numbers (ET is 5 here and 20 there), so a
    /// cast between the two enums does not map names.
    /// </summary>
    public enum SupportedGame
    {
        Q3,
        CPMA,
        DEFRAG,
        Q4,
        QUAKELIVE,        
        ET,
        ETPRO,
        ETL,
        WOLF,
        WOLFMP,
        RTCW,
        RTCWPRO,
        RTCWMP,
        SEMISUPPORTED,
        QL,
        None = -1
    }
}
