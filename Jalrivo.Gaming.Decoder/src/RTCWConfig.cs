namespace Jalrivo.Gaming.Decoder
{
	/// <summary>
	/// Configuration used for RTCW games.
	/// </summary>
	public class RTCWConfig : DemoConfig
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RTCWConfig" /> class.
		/// </summary>
		public RTCWConfig()
		{
			base.CS_PLAYERS = 576;
			base.MAX_CLIENTS = 64;
			base.CS_GAMESTATE = 36;
			base.CS_LEVELSTARTTIME = 13;
			base.GAME_TYPE = SupportedGame.RTCW;

			base.CanPlaybackDemo = true;
			base.CanParseEntities = true;
			base.CanParseGamestate = true;

			this.CanParseSnapshots = false;
			this.CanParsePlayerstate = false;
		}
	}
}
