/*
 * Turns server commands and obituaries decoded from an ET demo into chat entries, per-player
 * end-of-round stats and kill popups stored on Demo. HandleServerCommand sends each command to at
 * most one of the chat, server-chat or stats parsers. OnObituaryParsed stores each obituary in the
 * ClientEnts slot for its entity number and asks CreateFragPopup for a popup. ParseDemo must
 * allocate ClientEnts before the base parse runs, because the obituary callback writes into it.
 * Building popups bumps kill, death, team-kill and self-kill counters on players, while
 * ParseGameStats overwrites Kills and Deaths with totals read from a stats reply when one arrives.
 */
using System;
using System.Collections.Generic;
using Jalrivo.Gaming.Decoder;

namespace Jalrivo.Gaming.Decoder
{
    public class ETParser : ParserBase
    {
        public ETParser(IDemo demo)
            : base(demo)
        {
        }

        public override void ParseDemo()
        {
            // Sized for entity numbers 0..1023. OnObituaryParsed indexes it directly by ent.number
            // with no range check, so the array must exist before base.ParseDemo starts delivering
            // obituaries.
            ClientEnts = new ClientEntity[1024];
            base.ParseDemo();
        }

        /// <summary>
        /// Reads one player's row from an SC stats reply. Tokens are split on whitespace, the name
        /// is the run of tokens from index 2 up to the last ten, and each stat is read by its
        /// offset from the end. Example: 14 tokens give a name from tokens 2 and 3, Kills from 4,
        /// Deaths from 5, Efficiency from 8, Gibs from 9, DamageGiven 10, DamageTaken 11,
        /// TeamDamage 12 and Score 13; tokens 6 and 7 are not read.
        /// </summary>
        private void ParseGameStats(ServerCommand cmd)
        {
            // dont parse empty reply
            if (cmd.FullCommand.StartsWith("sc \"\n^7TEAM   Player"))
                return;
            try
            {
                // Split with an empty separator array splits on whitespace. Runs of spaces yield
                // empty strings, which the loop below drops. Newlines are removed outright rather
                // than turned into spaces.
                string[] args = (Library.CleanString(cmd.FullCommand).Replace("\n", "")).Split(new char[0]);
                List<string> argsList = new List<string>();
                foreach (string a in args)
                {
                    if (a != string.Empty)
                        argsList.Add(a);
                }

                args = argsList.ToArray();
                // The command's closing quote sticks to the last token, the Score, so it is
                // stripped before that value is parsed. A command with no tokens throws here, and
                // the catch below swallows the exception.
                args[args.Length - 1] = args[args.Length - 1].Replace("\"", "");
                argsList = null;
                string playerName = string.Empty;
         
                // At least 13 tokens are needed to collect any name. Shorter rows leave the name
                // empty and return at the check below.
                for (int i = 2; i < args.Length - 10; i++)
                {
                    playerName += args[i] + " ";
                }
                if (string.IsNullOrEmpty(playerName.Trim()))
                    return;
                IPlayer p = null;
                // The lookup uses the trimmed, lower-cased name, and Trim removes the trailing
                // space the loop added. Rows for players that Demo does not know are ignored.
                if ((p = Demo.ContainsPlayerExact(playerName.Trim().ToLower())) == null)
                    return;
                int ret = 0;
                // On a non-numeric token int.TryParse sets ret to 0, so a bad field is stored as 0
                // rather than skipped. The offsets below all count back from the Score at the last
                // token.
                int.TryParse(args[args.Length - 4], out ret);
                p.DamageGiven = ret;
                ret = 0;
                int.TryParse(args[args.Length - 3], out ret);
                p.DamageTaken = ret;
                ret = 0;
                int.TryParse(args[args.Length - 2], out ret);
                p.TeamDamage = ret;
                ret = 0;
                int.TryParse(args[args.Length - 1], out ret);
                p.Score = ret;
                ret = 0;
                int.TryParse(args[args.Length - 5], out ret);
                p.Gibs = ret;
                ret = 0;
                int.TryParse(args[args.Length - 6], out ret);
                p.Efficiency = ret;
                ret = 0;
                int.TryParse(args[args.Length - 9], out ret);
                p.Deaths = ret;
                ret = 0;
                int.TryParse(args[args.Length - 10], out ret);
                p.Kills = ret;
                ret = 0;
            }
            catch { }
        }

        /// <summary>
        /// Builds a display string for player chat and adds it to Demo.ChatList under the command
        /// number. The text is taken between the first and last double quote, and the sender comes
        /// from Data[1] looked up in Demo.Players, falling back to "unknown".
        /// </summary>
        private void HandleChatMessage(ServerCommand cmd)
        {
            // Only the plain and encoded chat and team-chat types go on; any other chat-flagged
            // command returns here untouched.
            if (cmd.Type != ServerCommandType.CHAT && cmd.Type != ServerCommandType.TCHAT &&
                cmd.Type != ServerCommandType.ENC_CHAT && cmd.Type != ServerCommandType.ENC_TCHAT)
                return;
            string cleanCmd = cmd.FullCommand.Replace("\n", "");
            // The command must contain a quoted message. With no quote, index is 0 and index2 is
            // -1, and the Substring below throws.
            int index = cleanCmd.IndexOf("\"", 0) + 1;
            int index2 = cleanCmd.LastIndexOf("\"");
            string message = cleanCmd.Substring(index, index2 - index);
            int playerID = -1;
            // If Data[1] is not numeric, playerID becomes 0 and the sender resolves to whoever is
            // in slot 0, or "unknown" if that slot is empty.
            int.TryParse(cmd.Data[1], out playerID);
            string name = string.Empty;

            switch (cmd.Type)
            {
                case ServerCommandType.VCHAT:
                    message = cmd.Data[4];
                    int.TryParse(cmd.Data[2], out playerID);
                    name = Demo.Players[playerID].CleanName;
                    break;
                case ServerCommandType.VTCHAT:
                    message = cmd.Data[4];
                    int.TryParse(cmd.Data[2], out playerID);
                    if (Demo.Players.ContainsKey(playerID) == false)
                        name = "unknown";
                    else
                        name = Demo.Players[playerID].CleanName;
                    break;
                // All four accepted chat types land here, keeping the quoted text and the Data[1]
                // sender.
                default:
                    if (Demo.Players.ContainsKey(playerID) == false)
                        name = "unknown";
                    else
                        name = Demo.Players[playerID].CleanName;
                    break;
            }


            // Messages containing "ETTV" get no "name: " prefix, and the [lof] and [lon] markers
            // are stripped. Example: name "Bob" and text "hi[lon]" give "Bob: hi".
            cmd.Message = (message.Contains("ETTV") ? string.Empty : name + ": ") + message.Replace("[lof]", "").Replace("[lon]", "");
            // For TV demos the Name field is left empty, even though the prefix above still uses
            // the looked-up name.
            cmd.Name = Demo.IsTVDemo ? string.Empty : name;
            cmd.GameState = CurrentGameState;
            // The first command with a given number wins. A repeat is not re-added and gets no
            // TimeString, though its other fields were already overwritten above.
            if (Demo.ChatList.ContainsKey(cmd.Number) == false)
            {
                cmd.TimeString = GetCurrentMissionTime();
                Demo.ChatList.Add(cmd.Number, cmd);
            }
            message = null;
            cleanCmd = null;
            name = null;
        }

        /// <summary>
        /// Turns the obituary stored on ent into a PopupEvent, or null, and updates the victim's
        /// and attacker's counters as a side effect. Environmental causes and self-kills give
        /// "target text." popups. Kills by another client give "target verb attacker's weapon."
        /// popups.
        /// </summary>
        private PopupEvent CreateFragPopup(ClientEntity ent)
        {
            int target, attacker;
            string targetName, attackerName;
            string text = string.Empty, textSim = string.Empty;

            // PreviousEvent marks the entity as handled, so one stored obituary yields at most one
            // popup and one round of counter changes. The flag is set before the game-state check,
            // so obituaries seen outside GS_PLAYING are also consumed, without any counting.
            if (ent.PreviousEvent)
                return null;

            ent.PreviousEvent = true;

            if (CurrentGameState != GameStateType.GS_PLAYING)
                return null;

            target = ent.Obituary.victim;
            attacker = ent.Obituary.killer;
            Jalrivo.Gaming.Decoder.ET_MeanOfDeath mod = (Jalrivo.Gaming.Decoder.ET_MeanOfDeath)ent.Obituary.mod;
            // A victim outside 0..MAX_CLIENTS-1 cannot be named or counted, so no popup is made.
            if (target < 0 || target >= Demo.Config.MAX_CLIENTS)
            {
                Console.WriteLine("CreateETPopup: target out of range", true);
                return null;
            }

            if (attacker < 0 || attacker >= Demo.Config.MAX_CLIENTS)
            {
                // Any out-of-range killer becomes the value ENTITYNUM_NONE - 1 and is named
                // "WORLD". The check before the weapon switch compares against that value to skip
                // player-kill messages and kill counting.
                attacker = Demo.Config.ENTITYNUM_NONE - 1;
                attackerName = "WORLD";
            }
            else
                attackerName = Demo.Players.ContainsKey(attacker) ? Demo.Players[attacker].Name : "unknown";
            targetName = Demo.Players.ContainsKey(target) ? Demo.Players[target].Name : "unknown";

            // Causes listed here are environmental. They always get a popup through the early
            // return below, whoever the killer is, and Deaths is not changed for them. Every other
            // cause leaves textSim empty.
            switch (mod)
            {

                case Jalrivo.Gaming.Decoder.ET_MeanOfDeath.MOD_SUICIDE:
                    textSim = "committed suicide";
                    break;
                case Jalrivo.Gaming.Decoder.ET_MeanOfDeath.MOD_FALLING:
                    textSim = "fell to his death";
                    break;
                case Jalrivo.Gaming.Decoder.ET_MeanOfDeath.MOD_CRUSH:
                    textSim = "was crushed";
                    break;
                case Jalrivo.Gaming.Decoder.ET_MeanOfDeath.MOD_WATER:
                    textSim = "drowned";
                    break;
                case Jalrivo.Gaming.Decoder.ET_MeanOfDeath.MOD_SLIME:
                    textSim = "died by toxic materials";
                    break;
                case Jalrivo.Gaming.Decoder.ET_MeanOfDeath.MOD_TELEFRAG:
                case Jalrivo.Gaming.Decoder.ET_MeanOfDeath.MOD_TARGET_LASER:
                case Jalrivo.Gaming.Decoder.ET_MeanOfDeath.MOD_TRIGGER_HURT:
                    textSim = "was killed";
                    break;
                case Jalrivo.Gaming.Decoder.ET_MeanOfDeath.MOD_CRUSH_CONSTRUCTIONDEATH_NOATTACKER:
                    textSim = "got buried under a pile of rubble";
                    break;
                case Jalrivo.Gaming.Decoder.ET_MeanOfDeath.MOD_LAVA:
                    textSim = "was incinerated";
                    break;
                default:
                    textSim = "";
                    break;
            }

            // A self-kill replaces any environmental text. Every case except MOD_SWITCHTEAM sets a
            // non-empty textSim, so self-kills always return through the popup below.
            if (attacker == target)
            {
                switch (mod)
                {
                    case ET_MeanOfDeath.MOD_PANZERFAUST:
                        textSim = "vaporized himself";
                        break;
                    case ET_MeanOfDeath.MOD_GRENADE_LAUNCHER:
                    case ET_MeanOfDeath.MOD_GRENADE_PINEAPPLE:
                        textSim = "dove on his own grenade";
                        break;
                    case ET_MeanOfDeath.MOD_FLAMETHROWER:
                        textSim = "played with fire";
                        break;
                    case ET_MeanOfDeath.MOD_DYNAMITE:
                        textSim = "dynamited himself to pieces";
                        break;
                    case ET_MeanOfDeath.MOD_AIRSTRIKE:
                        textSim = "obliterated himself";
                        break;
                    case ET_MeanOfDeath.MOD_ARTY:
                        textSim = "fired-for-effect on himself";
                        break;
                    case ET_MeanOfDeath.MOD_EXPLOSIVE:
                        textSim = "died in his own explosion";
                        break;
                    case ET_MeanOfDeath.MOD_GPG40:
                    case ET_MeanOfDeath.MOD_M7:
                        textSim = "ate his own rifle grenade";
                        break;
                    case ET_MeanOfDeath.MOD_LANDMINE:
                        textSim = "failed to spot his own landmine";
                        break;
                    case ET_MeanOfDeath.MOD_SATCHEL:
                        textSim = "embraced his own satchel explosion";
                        break;
                    case ET_MeanOfDeath.MOD_TRIPMINE:
                        textSim = "forgot where his tripmine was";
                        break;
                    case ET_MeanOfDeath.MOD_CRUSH_CONSTRUCTION:
                        textSim = "engineered himself into oblivion";
                        break;
                    case ET_MeanOfDeath.MOD_CRUSH_CONSTRUCTIONDEATH:
                        textSim = "buried himself alive";
                        break;
                    case ET_MeanOfDeath.MOD_MORTAR:
                        textSim = "never saw his own mortar round coming";
                        break;
                    case ET_MeanOfDeath.MOD_SMOKEGRENADE:
                        textSim = "danced on his airstrike marker";
                        break;
                    case ET_MeanOfDeath.MOD_SWITCHTEAM:
                        // A team switch arrives with the player as both killer and victim; it
                        // yields no popup and changes no counter.
                        return null;
                    default:
                        textSim = "killed himself";
                        break;
                }
                // Unknown victims are skipped. A known victim gets both a death and a self-kill.
                if (Demo.Players.ContainsKey(target))
                {
                    Demo.Players[target].Deaths++;
                    Demo.Players[target].SelfKills++;
                }
            }

            // Example: victim "Bob" with MOD_FALLING gives Popup "Bob fell to his death.", and
            // CleanPopup holds the same text built from the CleanString form of the name.
            if (!textSim.Equals(""))
            {
                return new PopupEvent()
                {
                    AttackerID = attacker,
                    AttackerName = attackerName,
                    Popup = string.Format("{0} {1}.", targetName, textSim),
                    CleanPopup = string.Format("{0} {1}.", Library.CleanString(targetName), textSim),
                    TargetID = target,
                    TargetName = targetName,
                    Time = ent.Obituary.time,
                    TimeString = GetCurrentMissionTime(),
                    Weapon = (int)mod
                };
            }

            // This point is reached only with textSim empty. A world killer with an unlisted cause
            // skips this block and returns null.
            if (attacker != Demo.Config.ENTITYNUM_NONE - 1)
            {
                // Each case sets the verb textSim and the possessive suffix text that is appended
                // to the attacker name. The default uses "was killed by" with no suffix.
                switch (mod)
                {
                    case ET_MeanOfDeath.MOD_KNIFE:
                        textSim = "was stabbed by";
                        text = "'s knife";
                        break;
                    case ET_MeanOfDeath.MOD_AKIMBO_COLT:
                    case ET_MeanOfDeath.MOD_AKIMBO_SILENCEDCOLT:
                        textSim = "was killed by";
                        text = "'s Akimbo .45ACP 1911s";
                        break;
                    case ET_MeanOfDeath.MOD_AKIMBO_LUGER:
                    case ET_MeanOfDeath.MOD_AKIMBO_SILENCEDLUGER:
                        textSim = "was killed by";
                        text = "'s Akimbo Luger 9mms";
                        break;
                    case ET_MeanOfDeath.MOD_LUGER:
                    case ET_MeanOfDeath.MOD_SILENCER:
                        textSim = "was killed by";
                        text = "'s Luger 9mm";
                        break;
                    case ET_MeanOfDeath.MOD_COLT:
                    case ET_MeanOfDeath.MOD_SILENCED_COLT:
                        textSim = "was killed by";
                        text = "'s .45ACP 1911";
                        break;
                    case ET_MeanOfDeath.MOD_MP40:
                        textSim = "was killed by";
                        text = "'s MP40";
                        break;
                    case ET_MeanOfDeath.MOD_THOMPSON:
                        textSim = "was killed by";
                        text = "'s Thompson";
                        break;
                    case ET_MeanOfDeath.MOD_STEN:
                        textSim = "was killed by";
                        text = "'s Sten";
                        break;
                    case ET_MeanOfDeath.MOD_DYNAMITE:
                        textSim = "was blasted by";
                        text = "'s dynamite";
                        break;
                    case ET_MeanOfDeath.MOD_PANZERFAUST:
                        textSim = "was blasted by";
                        text = "'s Panzerfaust";
                        break;
                    case ET_MeanOfDeath.MOD_GRENADE_LAUNCHER:
                    case ET_MeanOfDeath.MOD_GRENADE_PINEAPPLE:
                        textSim = "was exploded by";
                        text = "'s grenade";
                        break;
                    case ET_MeanOfDeath.MOD_FLAMETHROWER:
                        textSim = "was cooked by";
                        text = "'s flamethrower";
                        break;
                    case ET_MeanOfDeath.MOD_MORTAR:
                        textSim = "never saw";
                        text = "'s mortar round coming";
                        break;
                    case ET_MeanOfDeath.MOD_MACHINEGUN:
                        textSim = "was perforated by";
                        text = "'s crew-served MG";
                        break;
                    case ET_MeanOfDeath.MOD_BROWNING:
                        textSim = "was perforated by";
                        text = "'s tank-mounted browning 30cal";
                        break;
                    case ET_MeanOfDeath.MOD_MG42:
                        textSim = "was perforated by";
                        text = "'s tank-mounted MG42";
                        break;
                    case ET_MeanOfDeath.MOD_AIRSTRIKE:
                        textSim = "was blasted by";
                        text = "'s support fire";
                        break;
                    case ET_MeanOfDeath.MOD_ARTY:
                        textSim = "was shelled by";
                        text = "'s artillery support";
                        break;
                    case ET_MeanOfDeath.MOD_SWAP_PLACES:
                        textSim = "^2swapped places with^7";
                        text = "";
                        break;
                    case ET_MeanOfDeath.MOD_KAR98:
                    case ET_MeanOfDeath.MOD_K43:
                        textSim = "was killed by";
                        text = "'s K43";
                        break;
                    case ET_MeanOfDeath.MOD_GARAND:
                    case ET_MeanOfDeath.MOD_CARBINE:
                        textSim = "was killed by";
                        text = "'s Garand";
                        break;
                    case ET_MeanOfDeath.MOD_GPG40:
                    case ET_MeanOfDeath.MOD_M7:
                        textSim = "was killed by";
                        text = "'s rifle grenade";
                        break;
                    case ET_MeanOfDeath.MOD_LANDMINE:
                        textSim = "failed to spot";
                        text = "'s Landmine";
                        break;
                    case ET_MeanOfDeath.MOD_CRUSH_CONSTRUCTION:
                        textSim = "got caught in";
                        text = "'s construction madness";
                        break;
                    case ET_MeanOfDeath.MOD_CRUSH_CONSTRUCTIONDEATH:
                        textSim = "got burried under";
                        text = "'s rubble";
                        break;
                    case ET_MeanOfDeath.MOD_MOBILE_MG42:
                        textSim = "was mown down by";
                        text = "'s Mobile MG42";
                        break;
                    case ET_MeanOfDeath.MOD_GARAND_SCOPE:
                        textSim = "was silenced by";
                        text = "'s Garand";
                        break;
                    case ET_MeanOfDeath.MOD_K43_SCOPE:
                        textSim = "was silenced by";
                        text = "'s K43";
                        break;
                    case ET_MeanOfDeath.MOD_FG42:
                        textSim = "was killed by";
                        text = "'s FG42";
                        break;
                    case ET_MeanOfDeath.MOD_FG42SCOPE:
                        textSim = "was sniped by";
                        text = "'s FG42";
                        break;
                    case ET_MeanOfDeath.MOD_SATCHEL:
                        textSim = "was blasted by";
                        text = "'s Satchel Charge";
                        break;
                    case ET_MeanOfDeath.MOD_TRIPMINE:
                        textSim = "was detonated by";
                        text = "'s trip mine";
                        break;
                    case ET_MeanOfDeath.MOD_SMOKEGRENADE:
                        textSim = "stood on";
                        text = "'s airstrike marker";
                        break;
                    default:
                        textSim = "was killed by";
                        break;
                }

                // A known victim gets a death. A known attacker gets a team kill when both share a
                // Team, and a kill otherwise, including when the victim is unknown.
                if (Demo.Players.ContainsKey(target))
                    Demo.Players[target].Deaths++;
                if (Demo.Players.ContainsKey(attacker))
                {
                    if (Demo.Players.ContainsKey(target))
                    {
                        if (Demo.Players[target].Team == Demo.Players[attacker].Team)
                            Demo.Players[attacker].TeamKills++;
                        else
                            Demo.Players[attacker].Kills++;
                    }
                    else
                        Demo.Players[attacker].Kills++;
                }
                
                // Always true here, since every case above sets textSim. Example: victim "Bob",
                // attacker "Ann" and MOD_KNIFE give "Bob was stabbed by Ann's knife.".
                if (textSim.Equals("") == false)
                {
                    PopupEvent popup = new PopupEvent();
                    popup.AttackerID = attacker;
                    popup.AttackerName = attackerName;
                    popup.Popup = string.Format("{2} {0} {3}{1}.", textSim, text, targetName, attackerName);
                    popup.CleanPopup = string.Format("{2} {0} {3}{1}.", textSim, text, Library.CleanString(targetName), Library.CleanString(attackerName));
                    popup.TargetID = target;
                    popup.TargetName = targetName;
                    popup.Time = ent.Obituary.time;
                    popup.Weapon = (int)mod;
                    popup.TimeString = GetCurrentMissionTime();
                    return popup;
                }
            }

            return null;
        }

        /// <summary>
        /// Records a server-originated message in Demo.ChatList with the sender "Server". Without a
        /// proper quote pair the whole cleaned command is kept: with no quote, index is 0 and
        /// index2 is -1, so the length check fails.
        /// </summary>
        private void HandleServerChatMessage(ServerCommand cmd)
        {
            string cleanCmd = cmd.FullCommand.Replace("\n", "");
            int index = cleanCmd.IndexOf("\"", 0) + 1;
            int index2 = cleanCmd.LastIndexOf("\"");
            string message = cleanCmd;
            if ((index2 - index) >= 0)
                message = cleanCmd.Substring(index, index2 - index);
            cmd.Message = message.Replace("[lof]", "").Replace("[lon]", "");
            cmd.Name = "Server";
            cmd.GameState = CurrentGameState;
            // Uses the same first-wins rule by command number as player chat.
            if (Demo.ChatList.ContainsKey(cmd.Number) == false)
            {
                cmd.TimeString = GetCurrentMissionTime();
                Demo.ChatList.Add(cmd.Number, cmd);
            }
            cleanCmd = null;
            message = null;
        }

        public override void HandleServerCommand(ServerCommand cmd)
        {
            // Commands numbered below LastServerCommandNum are dropped. Each remaining command
            // goes to at most one handler, and the two chat checks take precedence over SC stats.
            if (cmd.Number < LastServerCommandNum)
                return;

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

            if (cmd.Type == ServerCommandType.SC)
            {
                ParseGameStats(cmd);
            }
        }

        /// <summary>
        /// Stores the obituary in the ClientEnts slot for its entity number, creating the slot on
        /// first use, and appends any resulting popup to Demo.FragMessages. The slot object is
        /// reused for later obituaries with the same number, and CreateFragPopup reads its
        /// PreviousEvent flag.
        /// </summary>
        public override void OnObituaryParsed(obituary_t ent)
        {
            if (ClientEnts[ent.number] == null)
                ClientEnts[ent.number] = new ClientEntity();
            ClientEnts[ent.number].Obituary = ent;
            ClientEnts[ent.number].Valid = true;

            PopupEvent ev = CreateFragPopup(ClientEnts[ent.number]);
            if (ev != null)
                Demo.FragMessages.Add(ev);
        }
    }
}
