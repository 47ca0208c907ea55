namespace Jalrivo.Gaming.Decoder
{
	/// <summary>
	/// Configuration used for Quake Live games.
	/// </summary>
	public class QLConfig : DemoConfig
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="QLConfig" /> class.
		/// </summary>
		public QLConfig()
		{
			base.CS_PLAYERS = 529;
			base.MAX_CLIENTS = 16;
			base.CS_GAMESTATE = 999;
			base.CS_LEVELSTARTTIME = 999;
			base.GAME_TYPE = SupportedGame.QL;

			base.CanPlaybackDemo = false;
			base.CanParseEntities = false;
			base.CanParseSnapshots = false;
			base.CanParseGamestate = false;
			base.CanParsePlayerstate = false;
		}
	}
}
