/*
 * Handles RTCW demos on top of ParserBase. Each ParseDemo run starts with a new 1024-entry client
 * entity array. HandleServerCommand routes player and server chat into Demo.ChatList, stamped with
 * mission time and round state, and sends "sc" scoreboard lines to the matching player's stats.
 */
using System;
using System.Collections.Generic;

namespace Jalrivo.Gaming.Decoder
{
    public class RTCWParser : ParserBase
    {
        public RTCWParser(IDemo demo) : base(demo) { }

        public override void ParseDemo()
        {
            ClientEnts = new ClientEntity[1024];
            base.ParseDemo();
        }

        void ParseGameStats(ServerCommand cmd)
        {
            // The scoreboard header line carries no player row.
            if (cmd.FullCommand.StartsWith("sc \"\n^7TEAM   Player"))
            {
                return;
            }
            // Any exception, such as too few tokens for the fixed offsets, is swallowed and the
            // row is skipped.
            try
            {
                // Empty tokens are dropped so that offsets counted from the end stay fixed.
                string[] split = Library.CleanString(cmd.FullCommand).Replace("\n", "").Split(new char[0]);
                List<string> cleanSplit = new List<string>();
                foreach (string s in split)
                {
                    if (string.IsNullOrEmpty(s)) continue;
                    cleanSplit.Add(s);
                }
                split = cleanSplit.ToArray();
                split[split.Length - 1] = split[split.Length - 1].Replace("\"", "");
                cleanSplit = null;
                string name = string.Empty;
                // The name is every token from index 2 up to the last eleven, so names with spaces
                // survive. For example, sc X John Doe 12 3 a b 45 2 1500 900 50 30 (14 tokens)
                // gives the name John Doe, kills 12, deaths 3, efficiency 45, gibs 2, damage
                // 1500/900, team damage 50 and score 30.
                for (int i = 2; i < split.Length - 10; i++)
                {
                    name += split[i] + " ";
                }
                if (string.IsNullOrEmpty(name.Trim()))
                {
                    return;
                }
                IPlayer p = null;
                // The trimmed, lowercased name goes to ContainsPlayerExact; a null result drops
                // the row.
                if ((p = Demo.ContainsPlayerExact(name.Trim().ToLower())) == null)
                {
                    return;
                }
                int efficiency = 0;
                int dmgGiven = 0;
                int dmgTaken = 0;
                int teamDmg = 0;
                int score = 0;
                int gibs = 0;
                int deaths = 0;
                int kills = 0;
                // A token that fails to parse leaves its stat at 0, which is still written to the
                // player.
                int.TryParse(split[split.Length - 4], out dmgGiven);
                int.TryParse(split[split.Length - 3], out dmgTaken);
                int.TryParse(split[split.Length - 2], out teamDmg);
                int.TryParse(split[split.Length - 1], out score);
                int.TryParse(split[split.Length - 5], out gibs);
                int.TryParse(split[split.Length - 6], out efficiency);
                int.TryParse(split[split.Length - 9], out deaths);
                int.TryParse(split[split.Length - 10], out kills);
                p.DamageGiven = dmgGiven;
                p.DamageTaken = dmgTaken;
                p.TeamDamage = teamDmg;
                p.Score = score;
                p.Gibs = gibs;
                p.Efficiency = efficiency;
                p.Deaths = deaths;
                p.Kills = kills;
            }
            catch
            {
            }
        }

        private void HandleChatMessage(ServerCommand cmd)
        {
            // Only plain, team and encoded chat types are handled; other types in the chat range
            // return untouched.
            if (cmd.Type != ServerCommandType.CHAT && cmd.Type != ServerCommandType.TCHAT &&
                cmd.Type != ServerCommandType.ENC_CHAT && cmd.Type != ServerCommandType.ENC_TCHAT)
            {
                return;
            }
            string str = cmd.FullCommand.Replace("\n", "");
            int startIndex = str.IndexOf("\"", 0) + 1;
            int endIndex = str.LastIndexOf("\"");
            cmd.Message = str.Substring(startIndex, endIndex - startIndex);
            // Tagged as playing or initializing by the round state at the moment the chat arrives.
            cmd.GameState = IsRoundGameState() ? GameStateType.GS_PLAYING : GameStateType.GS_INITIALIZE;
            if (!Demo.ChatList.ContainsKey(cmd.Number))
            {
                // Mission time is stamped only on first insertion, so a repeated number keeps the
                // first entry.
                cmd.TimeString = GetCurrentMissionTime();
                Demo.ChatList.Add(cmd.Number, cmd);
            }
        }

        private void HandleServerChatMessage(ServerCommand cmd)
        {
            string str = cmd.FullCommand.Replace("\n", "");
            int startIndex = str.IndexOf("\"", 0) + 1;
            int endIndex = str.LastIndexOf("\"");
            string text = str;
            if ((endIndex - startIndex) >= 0)
            {
                text = str.Substring(startIndex, endIndex - startIndex);
            }
            // The [lof] and [lon] markers are stripped from server messages.
            cmd.Message = text.Replace("[lof]", "").Replace("[lon]", "");
            cmd.Name = "Server";
            cmd.GameState = IsRoundGameState() ? GameStateType.GS_PLAYING : GameStateType.GS_INITIALIZE;
            if (!Demo.ChatList.ContainsKey(cmd.Number))
            {
                cmd.TimeString = GetCurrentMissionTime();
                Demo.ChatList.Add(cmd.Number, cmd);
            }
        }

        public override void HandleServerCommand(ServerCommand cmd)
        {
            if (cmd.Number < LastServerCommandNum)
            {
                return;
            }
            if (cmd.IsChatMessage)
            {
                HandleChatMessage(cmd);
            }
            else if (cmd.IsServerChatMessage)
            {
                HandleServerChatMessage(cmd);
            }
            else if (cmd.Type == ServerCommandType.SC)
            {
                ParseGameStats(cmd);
            }
        }
    }
}
