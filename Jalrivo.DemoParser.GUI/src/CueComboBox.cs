/*
 * A ComboBox that stores its cue text and passes it to the native control through
 * WinAPI.SetCueText each time the text is set.
 */
using System.Windows.Forms;

namespace Jalrivo.DemoParser.GUI
{
    public class CueComboBox : ComboBox
    {
        public CueComboBox()
        {
        }

        private string cuetext_ = string.Empty;

        public string CueText
        {
            get { return cuetext_; }
            set
            {
                cuetext_ = value;
                WinAPI.SetCueText(this, cuetext_);
            }
        }

        /// <summary>
        /// Sends the stored cue text to the control again without changing it.
        /// </summary>
        public void UpdateCueText()
        {
            WinAPI.SetCueText(this, this.CueText);
        }
    }
}
