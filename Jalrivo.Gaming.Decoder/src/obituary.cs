/*
 * Presents one kill message as read-only properties over internal fields that are set within the
 * assembly. It resolves the attacker and target client numbers to clean display names through the
 * players list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Jalrivo.Gaming.Decoder
{
    /// <summary>
    /// Representative object for obituaries
    /// </summary>
    public partial class obituary : IPopupEvent
    {
        /// <summary>
        /// Scans players for the first player whose ClientNum equals attacker and returns its
        /// CleanName, or "N/A" when none matches. The list is walked twice, once by Exists and
        /// again by Find. A null players list throws.
        /// </summary>
        public string attackerName
        {
            get
            {
                if (players.Exists(p => p.ClientNum == attacker))
                {
                    return players.Find(p => p.ClientNum == attacker).CleanName;
                }
                return "N/A";
            }
        }
        public string clanTag
        {
            get
            {
                return clanTag_;
            }
        }

        /// <summary>
        /// Indexes constants.modNames with MeanOfDeath, so that table needs an entry for every
        /// value MeanOfDeath can hold.
        /// </summary>
        public string modName
        {
            get
            {
                return constants.modNames[MeanOfDeath];
            }
        }

        /// <summary>
        /// Same lookup as attackerName, keyed on target.
        /// </summary>
        public string targetName
        {
            get
            {
                if (players.Exists(p => p.ClientNum == target))
                {
                    return players.Find(p => p.ClientNum == target).CleanName;
                }
                return "N/A";
            }
        }

        public string timeString
        {
            get
            {
                return timeString_;
            }
        }

        internal string clanTag_;
        internal string timeString_;

        /// <summary>
        /// Both name properties read this list on every call, so it must already hold the players
        /// whose names are to be resolved.
        /// </summary>
        public List<IPlayer> players;
        public Int32 deathTime;
        public int time
        {
            get
            {
                return time_;
            }
        }

        internal int time_;

        public int attacker;
        public int target;
        

        public string cleanPopup
        {
            get
            {
                return cleanPopup_;
            }
        }

        internal string cleanPopup_;

        public string popup
        {
            get
            {
                return popup_;
            }
        }
        internal string popup_;
    }
}
