
/*
 * Holds one popup event's raw text, cleaned text, attacker, target, time and weapon as plain
 * settable properties with no logic of their own.
 */
namespace Jalrivo.Gaming.Decoder
{
    public class PopupEvent : IPopupEvent
    {
        /// <summary>
        /// Both texts start empty. Nothing here derives CleanPopup from Popup, so callers set each
        /// one.
        /// </summary>
        private string _Popup = string.Empty;
        private string _cPopup = string.Empty;

        private string _AttackerName = string.Empty;
        private string _TargetName = string.Empty;
        private string _TimeString = string.Empty;

        /// <summary>
        /// IDs, time and weapon start at -1, and names and the time string start empty, until a
        /// caller assigns them.
        /// </summary>
        private int _AttackerID = -1;
        private int _TargetID = -1;
        private int _Time = -1;
        private int _Weapon = -1;

        public string Popup
        {
            get { return _Popup; }
            set { _Popup = value; }
        }
        public string CleanPopup
        {
            get { return _cPopup; }
            set { _cPopup = value; }
        }
        public string AttackerName
        {
            get { return _AttackerName; }
            set { _AttackerName = value; }
        }
        public string TargetName
        {
            get { return _TargetName; }
            set { _TargetName = value; }
        }
        public string TimeString
        {
            get { return _TimeString; }
            set { _TimeString = value; }
        }

        public int AttackerID
        {
            get { return _AttackerID; }
            set { _AttackerID = value; }
        }
        public int TargetID
        {
            get { return _TargetID; }
            set { _TargetID = value; }
        }
        public int Time
        {
            get { return _Time; }
            set { _Time = value; }
        }
        public int Weapon
        {
            get { return _Weapon; }
            set { _Weapon = value; }
        }

        /// <summary>
        /// A new instance carries only the field defaults above.
        /// </summary>
        public PopupEvent() { }
    }
}
