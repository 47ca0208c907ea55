using System;
using System.Drawing;
using System.IO;

namespace Jalrivo.Gaming.Decoder
{
    /// <summary>
    /// A library of functions used for the wrapper.
    /// </summary>
    public static class Library
    {
        public static System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
        public static System.Globalization.NumberStyles numberStyles = System.Globalization.NumberStyles.AllowLeadingSign |
        System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent;

        //application methods
        public static string CleanString(string token)
        {
            if (token == null) return string.Empty;

            return System.Text.RegularExpressions.Regex.Replace(
                            token.Trim(), @"(\^\D)|(\$\D)|(\^\d)|(\$\d)",
                            string.Empty);
        }

        public static string CheckForColoredName(string name)
        {
            if (name.Length > 6 && CleanString(name).Length >= 6)
            {
                string colref = CleanString(name).Substring(0, 6);
                Color col = Color.Empty;

                try
                {
                    col = ColorTranslator.FromHtml("#" + colref);
                }
                catch
                {
                    return name;
                }

                if (col != Color.Empty)
                    return name.Replace(colref, string.Empty);
            }

            return name;
        }

        /// <summary>
        /// Convert milliseconds to a timestring.
        /// </summary>
        /// <param name="msec">The millisec.</param>
        /// <returns>A timestring (MM:SS)</returns>
        public static string MsecToTimestring(int msec)
        {
            int totalSeconds = msec / 1000;

            int minutes = totalSeconds / 60;
            totalSeconds -= minutes * 60;

            int seconds = totalSeconds / 10;
            totalSeconds -= seconds * 10;

            if (minutes < 0 || seconds < 0 || totalSeconds < 0)
                return "0";

            return String.Format("{0}:{1}{2}", minutes, seconds, totalSeconds);
        }

        /// <summary>
        /// Find the spree for a frag.
        /// </summary>
        /// <param name="demo">The demo.</param>
        /// <param name="baseFrag">The base frag.</param>
        /// <param name="player">The player.</param>
        /// <param name="maxSeconds">The maximum amount of seconds.</param>
        /// <param name="minFrags">The minimum amount of frags.</param>
        /// <returns></returns>
        public static KillingSpree FindSpreeForFrag(IDemo demo, IPopupEvent baseFrag, IPlayer player, int maxSeconds, int minFrags)
        {
            if (player == null || baseFrag == null)
                return null;

            KillingSpree retVal = new KillingSpree();

            retVal.MaxTime = baseFrag.Time + maxSeconds * 1000;

            IPlayer target = null;

            foreach (var frag in demo.FragMessages)
            {
                if (frag.AttackerID == player.ClientNum || frag.TargetID == player.ClientNum)
                {
                    if (frag.Time <= retVal.MaxTime && frag.Time >= baseFrag.Time)
                    {
                        // player is dead, no more spree possible
                        if (frag.TargetID == player.ClientNum) break;

                        if (frag.AttackerID == player.ClientNum && frag.TargetID != player.ClientNum)
                        {
                            target = demo.Players.ContainsKey(frag.TargetID) ? demo.Players[frag.TargetID] : null; 

                            if (target == null || target.Team == player.Team) 
                                break; // There was a team kill or the target is unknown. No point to spree, stop loop

                            retVal.Kills.Add(frag);
                        }
                    }
                }
            }

            if (retVal.Kills.Count < minFrags)
                return null;

            return retVal;
        }

        public static string ComputeMD5Hash(string fileName)
        {
            FileStream file = File.OpenRead(fileName);
            System.Security.Cryptography.MD5 md = new System.Security.Cryptography.MD5CryptoServiceProvider();

            byte[] retVal = md.ComputeHash(file);
            file.Close();

            return System.BitConverter.ToString(retVal).Replace("-", "");
        }

        /// <summary>
        /// Checks the entities and resets previousEvent accordingly.
        /// </summary>
        /// <param name="storage">The storage to check.</param>
        public static void ResetClientEvents(IClientEntity[] storage)
        {
            for (int i = 0; i < storage.Length; i++)
            {
                if (storage[i] != null)
                {
                    if (!storage[i].Valid)
                        storage[i].PreviousEvent = false;

                    storage[i].Valid = false;
                }
            }
        }
    }
}
