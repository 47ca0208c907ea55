/*
 * Sets up the shared launcher for SupportedGame.QL, which passes no executable name and chooses
 * its folder from a demos folder instead of from a program file.
 */
using System.IO;
using System.Windows.Forms;
using Jalrivo.Gaming.Decoder;

namespace Jalrivo.DemoParser.GUI
{
    /// <summary>
    /// QL Game
    /// </summary>
    public class QLGame : BaseGame
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QLGame"/> class.
        /// </summary>
        public QLGame()
            : base(SupportedGame.QL, "baseq3", string.Empty)
        {
        }

        /// <summary>
        /// Shows the choose path dialog.
        /// </summary>
        public override void SetPathDialog()
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = "Search for the QuakeLive Demos Folder";

            // Cancelling leaves any saved path unchanged.
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            DirectoryInfo directory = new DirectoryInfo(dialog.SelectedPath);
            if (directory == null || !directory.Exists)
            {
                return;
            }

            // The saved game folder is two levels above the chosen one. For example, choosing
            // C:\QL\baseq3\demos saves C:\QL.
            this.SetPath(directory.Parent == null ? null : directory.Parent.Parent);
        }
    }
}
