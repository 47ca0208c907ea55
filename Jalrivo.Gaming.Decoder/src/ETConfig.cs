namespace Jalrivo.Gaming.Decoder
{
	/// <summary>
	/// Configuration used for Enemy Territory games.
	/// </summary>
	public class ETConfig : DemoConfig
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ETConfig" /> class.
		/// </summary>
		public ETConfig()
		{
			base.CS_MOTD = 905;
			base.CS_PLAYERS = 689;
			base.MAX_CLIENTS = 64;
			base.CS_GAMESTATE = 21;
			base.CS_LEVELSTARTTIME = 11;
			base.GAME_TYPE = SupportedGame.ET;

			base.CanPlaybackDemo = true;
			base.CanParseEntities = true;
			base.CanParseSnapshots = true;
			base.CanParseGamestate = true;
			base.CanParsePlayerstate = true;
		}
	}
}
