/*
 * Turns Quake 3 demo data into chat entries, frag popups and player statistics. ParseDemo sets up
 * a 1024-slot entity table and then hands off to the base parser. Server commands arrive at
 * HandleServerCommand, which sends chat to one of two handlers; both write into Demo.ChatList,
 * keyed by command number. Each obituary is stored in its ClientEnts slot and passed to
 * CreateFragPopup. That method reads sender and victim names from Demo.Players, updates their
 * Deaths, Kills, TeamKills and SelfKills counters, and returns text that is appended to
 * Demo.FragMessages.
 */
using System;
using System.Text;
using Jalrivo.Gaming.Decoder;

namespace Jalrivo.Gaming.Decoder
{
    public class Q3Parser : ParserBase
    {
        public Q3Parser(IDemo demo)
            : base(demo)
        {
        }

        public override void ParseDemo()
        {
            // A new array is built on every call, so entities from an earlier parse are dropped.
            // It must exist before the base parse runs, because OnObituaryParsed checks indices
            // against its Length.
            ClientEnts = new ClientEntity[1024];
            base.ParseDemo();
        }

        void HandleChatMessage(ServerCommand cmd)
        {
            string fullString = cmd.FullCommand.Replace("\n", "");

            // Keeps the text between the first and last double quote. For `chat "hi"` the first
            // quote is at 5, so posStart is 6 and posEnded is 8, which gives "hi". With no quote,
            // or only one, the difference is -1 and the whole line is kept.
            int posStart = fullString.IndexOf("\"", 0) + 1;
            int posEnded = fullString.LastIndexOf("\"");
            string strParsedCommand = fullString;

            if (posEnded - posStart >= 0)
            {
                strParsedCommand = fullString.Substring(posStart, posEnded - posStart);
            }

            int clientNum = -1;

            // Split() with no arguments splits the raw command on any whitespace, so adjacent
            // spaces produce empty tokens that still count toward the indices below.
            string[] chatparts = cmd.FullCommand.Split();

            if (chatparts.Length > 1)
            {
                // When TryParse fails it sets clientNum to 0, not -1, so a non-numeric second
                // token makes the lookups below use client 0.
                int.TryParse(chatparts[1], out clientNum);
            }

            string senderName = string.Empty;

            switch (cmd.Type)
            {
                case ServerCommandType.VCHAT:

                    // For voice chat with at least five tokens, the fifth token becomes the
                    // message and the third token becomes the client number. Shorter voice
                    // commands keep the quoted text and the second-token client.
                    if (chatparts.Length > 4)
                    {
                        strParsedCommand = chatparts[4];
                        int.TryParse(chatparts[2], out clientNum);
                    }
                    if (!Demo.Players.ContainsKey(clientNum))
                    {
                        senderName = "unknown";
                    }
                    else
                    {
                        senderName = Demo.Players[clientNum].CleanName;
                    }

                    break;
                case ServerCommandType.VTCHAT:
                    if (chatparts.Length > 4)
                    {
                        strParsedCommand = chatparts[4];
                        int.TryParse(chatparts[2], out clientNum);
                    }
                    if (!Demo.Players.ContainsKey(clientNum))
                    {
                        senderName = "unknown";
                    }
                    else
                    {
                        senderName = Demo.Players[clientNum].CleanName;
                    }
                    break;
                case ServerCommandType.CHAT:
                    // Here the quote extraction is thrown away. Every occurrence of "chat", every
                    // double quote and every \x19 is removed from the whole line, including any
                    // inside the spoken text. The sender is left empty.
                    strParsedCommand = fullString.Replace("chat", "").Replace("\"", "").Replace("\x19", "");
                    senderName = string.Empty;
                    break;
                case ServerCommandType.TCHAT:
                    strParsedCommand = fullString.Replace("tchat", "").Replace("\"", "").Replace("\x19", "");
                    senderName = string.Empty;
                    break;
                default:
                    // Other chat types keep the quoted text and take the sender's cleaned name
                    // from the second token's client number, or "unknown" if no such player
                    // exists.
                    if (!Demo.Players.ContainsKey(clientNum))
                    {
                        senderName = "unknown";
                    }
                    else
                    {
                        senderName = Demo.Players[clientNum].CleanName;
                    }
                    break;
            }

            cmd.Message = strParsedCommand.Replace("[lof]", "").Replace("[lon]", "");

            cmd.Name = senderName;

            // Only the first command with a given number is stored. Later duplicates are dropped,
            // and their Message and Name are still set but never added.
            if (!Demo.ChatList.ContainsKey(cmd.Number))
            {
                cmd.TimeString = "";
                Demo.ChatList.Add(cmd.Number, cmd);
            }

            strParsedCommand = null;
            fullString = null;
            senderName = null;
        }

        private PopupEvent CreateFragPopup(ClientEntity ent)
        {
            // Once PreviousEvent is set, this entity yields no further popup. OnObituaryParsed
            // reuses the same entity object for a slot, so the flag carries over to later
            // obituaries in that slot. It is set before the range checks, so a rejected obituary
            // also marks the entity.
            if (ent.PreviousEvent == true)
            {
                return null;
            }

            ent.PreviousEvent = true;

            int targetID = ent.Obituary.victim;
            int killerID = ent.Obituary.killer;
            Q3_MeanOfDeath weapon = (Q3_MeanOfDeath)ent.Obituary.mod;

            // Valid victims are client numbers 0 through MAX_CLIENTS - 1. Anything else produces
            // no popup and changes no counters.
            if (targetID < 0 || targetID >= Demo.Config.MAX_CLIENTS)
            {
                Console.WriteLine("CreateQ3Popup: target out of range", true);
                return null;
            }

            string attackerName, targetName;

            if (killerID < 0 || killerID >= Demo.Config.MAX_CLIENTS)
            {
                // A killer outside the client range is treated as the world. It is given the
                // sentinel ENTITYNUM_NONE - 1, which the check further down uses to skip the
                // attacker phrases.
                killerID = Demo.Config.ENTITYNUM_NONE - 1;
                attackerName = "WORLD";
            }
            else if (Demo.Players.ContainsKey(killerID))
            {
                attackerName = Demo.Players[killerID].Name;
            }
            else
            {
                attackerName = "unknown";
            }

            targetName = Demo.Players.ContainsKey(targetID) ? Demo.Players[targetID].Name : "unknown";

            targetName = Library.CheckForColoredName(targetName);
            attackerName = Library.CheckForColoredName(attackerName);

            string attackString = "";
            string deathString = "";

            // Environmental causes get a victim-only phrase. Every other cause leaves deathString
            // empty so that it can be filled in later.
            switch (weapon)
            {
                case Q3_MeanOfDeath.MOD_SUICIDE:
                    deathString = "suicides";
                    break;
                case Q3_MeanOfDeath.MOD_FALLING:
                    deathString = "cratered";
                    break;
                case Q3_MeanOfDeath.MOD_CRUSH:
                    deathString = "was squished";
                    break;
                case Q3_MeanOfDeath.MOD_WATER:
                    deathString = "sank like a rock";
                    break;
                case Q3_MeanOfDeath.MOD_SLIME:
                    deathString = "melted";
                    break;
                case Q3_MeanOfDeath.MOD_LAVA:
                    deathString = "does a back flip into the lava";
                    break;
                case Q3_MeanOfDeath.MOD_TARGET_LASER:
                    deathString = "saw the light";
                    break;
                case Q3_MeanOfDeath.MOD_TRIGGER_HURT:
                    deathString = "was in the wrong place";
                    break;
                default:
                    deathString = "";
                    break;
            }

            // A self-kill replaces any environmental phrase with a splash-specific or generic
            // self-kill phrase, and counts as both a death and a self-kill for the victim.
            if (killerID == targetID)
            {
                switch (weapon)
                {
                    case Q3_MeanOfDeath.MOD_GRENADE_SPLASH:
                        deathString = "tripped on his own grenade";
                        break;
                    case Q3_MeanOfDeath.MOD_ROCKET_SPLASH:
                        deathString = "blew himself up";
                        break;
                    case Q3_MeanOfDeath.MOD_PLASMA_SPLASH:
                        deathString = "melted himself";
                        break;
                    case Q3_MeanOfDeath.MOD_BFG_SPLASH:
                        deathString = "should have used a smaller gun";
                        break;
                    default:
                        deathString = "killed himself";
                        break;
                }

                if (Demo.Players.ContainsKey(targetID))
                {
                    Demo.Players[targetID].Deaths++;
                    Demo.Players[targetID].SelfKills++;
                }
            }

            // A non-empty phrase at this point means an environmental death or a self-kill. The
            // text is "Target phrase.", with no attacker name. Example: MOD_FALLING with an
            // out-of-range killer gives "Name cratered.", and no counter changes because the
            // victim is not the world sentinel.
            if (!deathString.Equals(""))
            {
                PopupEvent popup = new PopupEvent();
                popup.AttackerID = killerID;
                popup.AttackerName = attackerName;
                popup.Popup = string.Format("{0} {1}.", targetName, deathString);
                popup.CleanPopup = string.Format("{0} {1}.",
                                               Library.CleanString(targetName),
                                               deathString);
                popup.TargetID = targetID;
                popup.TargetName = targetName;
                popup.Time = ent.Obituary.time;
                popup.Weapon = (int)weapon;
                return popup;
            }

            // This is reached only when deathString is empty. For a world killer that means a
            // cause with no environmental phrase, so the method returns null without counting
            // anything.
            if (killerID != Demo.Config.ENTITYNUM_NONE - 1)
            {
                switch (weapon)
                {
                    case Q3_MeanOfDeath.MOD_TELEFRAG_SPEC:
                        attackString = "was caught by";
                        break;
                    case Q3_MeanOfDeath.MOD_GAUNTLET:
                        attackString = "was pummeled by";
                        break;
                    case Q3_MeanOfDeath.MOD_MACHINEGUN:
                        attackString = "was machinegunned by";
                        break;
                    case Q3_MeanOfDeath.MOD_SHOTGUN:
                        attackString = "was gunned down by";
                        break;
                    case Q3_MeanOfDeath.MOD_GRENADE:
                        attackString = "ate";
                        // In this switch, deathString holds the possessive suffix that follows the
                        // attacker's name, not a victim-only phrase.
                        deathString = "'s grenade";
                        break;
                    case Q3_MeanOfDeath.MOD_GRENADE_SPLASH:
                        attackString = "was shredded by";
                        deathString = "'s shrapnel";
                        break;
                    case Q3_MeanOfDeath.MOD_ROCKET:
                        attackString = "ate";
                        deathString = "'s rocket";
                        break;
                    case Q3_MeanOfDeath.MOD_ROCKET_SPLASH:
                        attackString = "almost dodged";
                        deathString = "'s rocket";
                        break;
                    case Q3_MeanOfDeath.MOD_PLASMA:
                        attackString = "was melted by";
                        deathString = "'s plasmagun";
                        break;
                    case Q3_MeanOfDeath.MOD_PLASMA_SPLASH:
                        attackString = "was melted by";
                        deathString = "'s plasmagun";
                        break;
                    case Q3_MeanOfDeath.MOD_RAILGUN:
                        attackString = "was railed by";
                        break;
                    case Q3_MeanOfDeath.MOD_LIGHTNING:
                        attackString = "was electrocuted by";
                        break;
                    case Q3_MeanOfDeath.MOD_BFG:
                    case Q3_MeanOfDeath.MOD_BFG_SPLASH:
                        attackString = "was blasted by";
                        deathString = "'s BFG";
                        break;
                    case Q3_MeanOfDeath.MOD_TELEFRAG:
                        attackString = "tried to invade";
                        deathString = "'s personal space";
                        break;
                    default:
                        attackString = "was killed by";
                        break;
                }

                if (Demo.Players.ContainsKey(targetID))
                {
                    Demo.Players[targetID].Deaths++;
                }

                // A kill counts as a team kill when both players' Team values match. If the victim
                // is not a known player, it counts as a normal kill.
                if (Demo.Players.ContainsKey(killerID))
                {
                    if (Demo.Players.ContainsKey(targetID))
                    {
                        if (Demo.Players[targetID].Team == Demo.Players[killerID].Team)
                        {
                            Demo.Players[killerID].TeamKills++;
                        }
                        else
                        {
                            Demo.Players[killerID].Kills++;
                        }
                    }
                    else
                    {
                        Demo.Players[killerID].Kills++;
                    }
                }

                // Every case in the switch above sets a non-empty attackString, so a popup is
                // always returned when a real client is the killer.
                if (!attackString.Equals(""))
                {
                    PopupEvent popup = new PopupEvent();
                    popup.AttackerID = killerID;
                    popup.AttackerName = attackerName;
                    // The argument order places the victim first. Example: victim "A", attacker
                    // "B" and MOD_ROCKET give "A ate B's rocket."
                    popup.Popup = string.Format("{2} {0} {3}{1}.", attackString, deathString, targetName, attackerName);
                    popup.CleanPopup = string.Format("{2} {0} {3}{1}.",
                                                   attackString,
                                                   deathString,
                                                   Library.CleanString(targetName),
                                                   Library.CleanString(attackerName));
                    popup.TargetID = targetID;
                    popup.TargetName = targetName;
                    popup.Time = ent.Obituary.time;
                    popup.Weapon = (int)weapon;
                    return popup;
                }
            }

            // Reached only when the killer was mapped to the world sentinel and the cause had no
            // environmental phrase.
            return null;
        }

        void HandleServerChatMessage(ServerCommand cmd)
        {
            string fullString = cmd.FullCommand.Replace("\n", "");

            // Uses the same quote extraction as HandleChatMessage. Here the "[lof]"/"[lon]"
            // markers are not removed, and the sender is always "Server".
            int posStart = fullString.IndexOf("\"", 0) + 1;
            int posEnded = fullString.LastIndexOf("\"");

            string strParsedCommand = fullString;

            if (posEnded - posStart >= 0)
            {
                strParsedCommand = fullString.Substring(posStart, posEnded - posStart);
            }

            cmd.Message = strParsedCommand;

            cmd.Name = "Server";

            if (!Demo.ChatList.ContainsKey(cmd.Number))
            {
                cmd.TimeString = "";
                Demo.ChatList.Add(cmd.Number, cmd);
            }

            strParsedCommand = null;
            fullString = null;
        }

        public override void HandleServerCommand(ServerCommand cmd)
        {
            // Commands numbered below LastServerCommandNum are ignored. Player chat is checked
            // before server chat, and any other command type does nothing here.
            if (cmd.Number < LastServerCommandNum)
            {
                return;
            }

            if (cmd.IsChatMessage)
            {
                HandleChatMessage(cmd);
                return;
            }

            if (cmd.IsServerChatMessage)
            {
                HandleServerChatMessage(cmd);
                return;
            }
        }

        /// <summary>
        /// Called when a Q3 'Obituary' snapshot is received.
        /// </summary>
        /// <param name="ent"></param>
        public override void OnObituaryParsed(obituary_t ent)
        {
            // The bounds check uses the table allocated in ParseDemo, which has 1024 slots. A
            // slot's entity is created on first use and reused afterwards.
            if (ent.number < 0 || ent.number >= ClientEnts.Length)
                return;

            if (ClientEnts[ent.number] == null)
                ClientEnts[ent.number] = new ClientEntity();

            ClientEnts[ent.number].Obituary = ent;
            ClientEnts[ent.number].Valid = true;

            PopupEvent q3Popup = CreateFragPopup(ClientEnts[ent.number]);

            // CreateFragPopup returns null for repeated, out-of-range or uncounted world
            // obituaries, so only real popups are added to Demo.FragMessages.
            if (q3Popup != null)
            {
                Demo.FragMessages.Add(q3Popup);
            }
        }
    }
}
