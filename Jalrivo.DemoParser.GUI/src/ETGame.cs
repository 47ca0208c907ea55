/*
 * Sets up the shared launcher for Enemy Territory, with etmain as the starting mod and ET.exe as
 * the file the folder dialog must match. The override only calls the base dialog.
 */
namespace Jalrivo.DemoParser.GUI
{
    using Jalrivo.Gaming.Decoder;

    /// <summary>
    /// ET Game
    /// </summary>
    public class ETGame : BaseGame
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ETGame"/> class.
        /// </summary>
        public ETGame()
            : base(SupportedGame.ET, "etmain", "ET.exe")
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
