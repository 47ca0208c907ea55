/*
 * A text box that stores a cue string and passes it to the native control through
 * WinAPI.SetCueText whenever it is set.
 */
namespace Jalrivo.DemoParser.GUI
{
    /// <summary>
    /// CueTextbox that is either a search textbox or path textbox.
    /// </summary>
    public class CueTextbox : System.Windows.Forms.TextBox
    {
        /// <summary>
        /// The cuetext
        /// </summary>
        private string cuetext_ = string.Empty;

        /// <summary>
        /// Gets or sets the cue text.
        /// </summary>
        /// <value>The cue text.</value>
        public string CueText
        {
                get
                {
                        return this.cuetext_;
                }

                set
                {
                        this.cuetext_ = value;
                        // The text is applied on every assignment, even when the value has not
                        // changed.
                        WinAPI.SetCueText(this, this.cuetext_);
                }
        }

        /// <summary>
        /// Updates the cue text.
        /// </summary>
        public void UpdateCueText()
        {
                // Reapplies the stored text without changing it.
                WinAPI.SetCueText(this, this.CueText);
        }
    }
}
