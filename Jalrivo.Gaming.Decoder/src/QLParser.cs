/*
 * Handles Quake Live demos on top of ParserBase. ParseDemo gives each run a new 1024-entry client
 * entity array before the base parse. HandleServerCommand files player and server chat into
 * Demo.ChatList.
 */
using System;

namespace Jalrivo.Gaming.Decoder
{
    public class QLParser : ParserBase
    {
        public QLParser(IDemo demo) : base(demo) { }

        public override void ParseDemo()
        {
            ClientEnts = new ClientEntity[1024];
            base.ParseDemo();
        }

        private void HandleChatMessage(ServerCommand cmd)
        {
            string str = cmd.FullCommand.Replace("\n", "");
            // Keeps the text between the first and last double quote: chat "hi" gives startIndex
            // 6, endIndex 8 and text hi.
            int startIndex = str.IndexOf("\"", 0) + 1;
            int endIndex = str.LastIndexOf("\"");
            string text = str.Substring(startIndex, endIndex - startIndex);
            int clientNum = -1;
            string[] parts = cmd.FullCommand.Split(new char[0]);
            int.TryParse(parts[1], out clientNum);
            // Character 0x19 is removed from the message.
            cmd.Message = text.Replace("\x19", "");
            cmd.Name = string.Empty;
            cmd.GameState = GameStateType.GS_INITIALIZE;
            // The first command with a given number wins and later duplicates are ignored; QL chat
            // gets an empty time string.
            if (!Demo.ChatList.ContainsKey(cmd.Number))
            {
                cmd.TimeString = "";
                Demo.ChatList.Add(cmd.Number, cmd);
            }
        }

        private void HandleServerChatMessage(ServerCommand cmd)
        {
            string str = cmd.FullCommand.Replace("\n", "");
            int startIndex = str.IndexOf("\"", 0) + 1;
            int endIndex = str.LastIndexOf("\"");
            string text = str;
            // Without a usable quote pair, the whole command line is kept as the message.
            if ((endIndex - startIndex) >= 0)
            {
                text = str.Substring(startIndex, endIndex - startIndex);
            }
            cmd.Message = text.Replace("\x19", "");
            cmd.Name = "Server";
            cmd.GameState = GameStateType.GS_INITIALIZE;
            if (!Demo.ChatList.ContainsKey(cmd.Number))
            {
                cmd.TimeString = "";
                Demo.ChatList.Add(cmd.Number, cmd);
            }
        }

        public override void HandleServerCommand(ServerCommand cmd)
        {
            if (cmd.Number < LastServerCommandNum)
            {
                return;
            }
            // Chat is checked before server chat; other command types are ignored here.
            if (cmd.IsChatMessage)
            {
                HandleChatMessage(cmd);
            }
            else if (cmd.IsServerChatMessage)
            {
                HandleServerChatMessage(cmd);
            }
        }
    }
}
