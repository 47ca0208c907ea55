namespace Jalrivo.Gaming.Decoder
{
	/// <summary>
	/// Configuration used for Quake 3 games.
	/// </summary>
	public class Q3Config : DemoConfig
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Q3Config" /> class.
		/// </summary>
		public Q3Config()
		{
			base.CS_PLAYERS = 544;
			base.MAX_CLIENTS = 64;
			base.CS_GAMESTATE = 999;
			base.CS_LEVELSTARTTIME = 999;
			base.GAME_TYPE = SupportedGame.Q3;

			base.CanPlaybackDemo = true;
			base.CanParseEntities = true;
			base.CanParseSnapshots = true;
			base.CanParseGamestate = true;
			base.CanParsePlayerstate = true;
		}
	}
}
