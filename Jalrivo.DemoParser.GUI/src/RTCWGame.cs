/*
 * Sets up the shared launcher for RTCW, with Main as the starting mod and WolfMP.exe as the file
 * the folder dialog must match. The override only calls the base dialog.
 */
namespace Jalrivo.DemoParser.GUI
{
    using Jalrivo.Gaming.Decoder;

    /// <summary>
    /// RtCW Game
    /// </summary>
    public class RTCWGame : BaseGame
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RTCWGame"/> class.
        /// </summary>
        public RTCWGame()
            : base(SupportedGame.RTCW, "Main", "WolfMP.exe")
        {
        }

        /// <summary>
        /// Shows the choose path dialog.
        /// </summary>
        public override void SetPathDialog()
        {
            base.SetPathDialog();
        }
    }
}
