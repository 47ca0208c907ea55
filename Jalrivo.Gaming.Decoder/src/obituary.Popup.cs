/*
 * The IPopupEvent side of obituary: its members read and write the kill message's own fields, and
 * MeanOfDeath names the cause that modName looks up in constants.modNames.
 */
using System;

namespace Jalrivo.Gaming.Decoder
{
    public partial class obituary
    {
        /// <summary>
        /// The cause of death, an ET_MeanOfDeath value.
        /// </summary>
        public int MeanOfDeath;

        public int Time
        {
            get { return time_; }
            set { time_ = value; }
        }
        public int Weapon
        {
            get { return MeanOfDeath; }
            set { MeanOfDeath = value; }
        }
        public int TargetID
        {
            get { return target; }
            set { target = value; }
        }
        public int AttackerID
        {
            get { return attacker; }
            set { attacker = value; }
        }
        public string Popup
        {
            get { return popup_; }
            set { popup_ = value; }
        }
        public string CleanPopup
        {
            get { return cleanPopup_; }
            set { cleanPopup_ = value; }
        }
        public string TimeString
        {
            get { return timeString_; }
            set { timeString_ = value; }
        }

        /// <summary>
        /// Read from the players list; a set has nowhere to go, as the names are not stored.
        /// </summary>
        public string TargetName
        {
            get { return targetName; }
            set { }
        }
        public string AttackerName
        {
            get { return attackerName; }
            set { }
        }
    }

    public static class constants
    {
        /// <summary>
        /// One name per ET_MeanOfDeath value, indexed by that value.
        /// </summary>
        public static readonly string[] modNames = Enum.GetNames(typeof(ET_MeanOfDeath));
    }
}
