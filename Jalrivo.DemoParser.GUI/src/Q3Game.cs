/*
 * Sets up the shared launcher for Quake 3, with baseq3 as the starting mod and quake3.exe as the
 * file the folder dialog must match. The override only calls the base dialog.
 */
namespace Jalrivo.DemoParser.GUI
{
    using Jalrivo.Gaming.Decoder;

    /// <summary>
    /// Q3 Game
    /// </summary>
    public class Q3Game : BaseGame
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Q3Game"/> class.
        /// </summary>
        public Q3Game()
            : base(SupportedGame.Q3, "baseq3", "quake3.exe")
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
