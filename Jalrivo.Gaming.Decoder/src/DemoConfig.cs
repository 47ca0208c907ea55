/*
 * Holds the game-specific constants and capability flags that Demo reads, such as the client slot
 * range, MOTD slot and game type. Subclass constructors run after this base constructor and
 * overwrite the per-game values. The masks and limits derived here are computed only once, so
 * changing a base value later does not update them.
 */
namespace Jalrivo.Gaming.Decoder
{
	public abstract class DemoConfig : IDemoConfig
	{
		public DemoConfig()
		{
			this.GAME_TYPE			= SupportedGame.None;
			this.CS_LEVELSTARTTIME	= 0;
			this.CS_GAMESTATE       = 0;
			this.EV_EVENT_BITS      = 0;
			this.EV_EVENT_BIT2      = 512;
			this.EV_EVENT_BIT1      = 256;
			this.ENTITYNUM_NONE     = 0;
			this.GENTITYNUM_BITS    = 10;
			this.PACKET_BACKUP      = 32;
			this.PARSE_ENTITIES_MASK= 0;
			this.SERVERCMD_MASK     = 0;
			this.PACKET_MASK        = 0;
			this.MAX_PARSE_ENTITIES = 2048;
			this.MAX_SERVERCMDS     = 64;
			this.MAX_GENTITIES      = 0;
			this.MAX_CLIENTS		= 64;
			// -1 marks "no MOTD slot", and Demo.IsMotdSlot returns false for any index while it is
			// negative.
			this.CS_MOTD			= -1;

			// With the defaults, 1 << 10 gives 1024 entities and ENTITYNUM_NONE 1023. The masks
			// are 63, 31 and 2047, and they act as a modulo only because each size is a power of
			// two.
			this.MAX_GENTITIES = (1 << GENTITYNUM_BITS);
			this.SERVERCMD_MASK = (MAX_SERVERCMDS - 1);
			this.PACKET_MASK = (PACKET_BACKUP - 1);
			this.PARSE_ENTITIES_MASK = (MAX_PARSE_ENTITIES - 1);
			this.ENTITYNUM_NONE = (MAX_GENTITIES - 1);
			// 256 | 512 gives 768.
			this.EV_EVENT_BITS = (EV_EVENT_BIT1 | EV_EVENT_BIT2);
		}

		public int CS_MOTD { get; set; }
		public int CS_PLAYERS { get; set; }
		public int MAX_CLIENTS { get; set; }
	    public int PACKET_MASK { get; set; }
		public int CS_GAMESTATE { get; set; }
		public int PACKET_BACKUP { get; set; }
		public int MAX_GENTITIES { get; set; }
		public int EV_EVENT_BIT1 { get; set; }
		public int EV_EVENT_BIT2 { get; set; }
		public int EV_EVENT_BITS { get; set; }
		public int MAX_SERVERCMDS { get; set; }
		public int SERVERCMD_MASK { get; set; }
		public int ENTITYNUM_NONE { get; set; }
		public int GENTITYNUM_BITS { get; set; }
		public int ENTITYNUM_WORLD { get; set; }
		public int CS_LEVELSTARTTIME { get; set; }
		public int MAX_PARSE_ENTITIES { get; set; }
		public int PARSE_ENTITIES_MASK { get; set; }

		public SupportedGame GAME_TYPE { get; set; }

		/// <summary>
		/// Demo's constructor sets this to false for ET TV demos.
		/// </summary>
		public bool CanPlaybackDemo { get; set; }
		public bool CanParseEntities { get; set; }
		public bool CanParseSnapshots { get; set; }
		public bool CanParseGamestate { get; set; }
		public bool CanParsePlayerstate { get; set; }
    }
}
