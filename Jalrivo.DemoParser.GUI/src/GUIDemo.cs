/*
 * Turns either a bare folder or file path, or a parsed recording, into display strings for one
 * list entry. The path constructor fills only Name and FullName and leaves Demo null. The
 * recording constructor stores the IDemo and copies its details through UpdateDemo, which can be
 * called again after the recording changes. Every text field starts empty, so list cells are never
 * null.
 */
using System;
using System.IO;

using Jalrivo.Gaming.Decoder;


namespace Jalrivo.DemoParser.GUI
{
    public class GUIDemo
    {
        public string Name { get; private set; }
        public string FullName { get; private set; }
        public string MapName { get; private set; }
        public string ClientName { get; private set; }
        public string ServerName { get; private set; }
        public string PlayerCount { get; private set; }
        public string TeamTags { get; private set; }
        public string ServerConfig { get; private set; }
        public string DemoLength { get; set; }
        public string GameType { get; private set; }
        public string DemoPlayers { get; private set; }
        public string DemoChat { get; private set; }

        public IDemo Demo { get; private set; }
        public bool IsDirectory { get; private set; }

        /// <summary>
        /// Resets every text field, which UpdateDemo needs because the player and chat strings are
        /// built by appending; DemoLength has a public setter but is cleared here too.
        /// </summary>
        private void Init()
        {
            Name = string.Empty;
            FullName = string.Empty;
            MapName = string.Empty;
            ClientName = string.Empty;
            ServerName = string.Empty;
            PlayerCount = string.Empty;
            TeamTags = string.Empty;
            ServerConfig = string.Empty;
            DemoLength = string.Empty;
            GameType = string.Empty;
            DemoPlayers = string.Empty;
            DemoChat = string.Empty;
        }

        public GUIDemo(string fullName, bool isDirectory)
        {
            IsDirectory = isDirectory;
            Init();

            if (isDirectory)
            {
                // "Parent Directory" is a label rather than a path: it is kept as the name and
                // gets an empty FullName instead of a resolved path.
                if (!fullName.Equals("Parent Directory"))
                {
                    var dirInfo = new DirectoryInfo(fullName);
                    // For "C:\Demos\Cup" the name is "Cup" and FullName the absolute path;
                    // relative paths are resolved against the current directory.
                    Name = dirInfo.Name;
                    FullName = dirInfo.FullName;
                    return;
                }

                Name = fullName;
                FullName = string.Empty;
                return;
            }

            var fileInfo = new FileInfo(fullName);
            Name = fileInfo.Name;
            FullName = fileInfo.FullName;
        }

        public GUIDemo(IDemo demo)
        {
            Demo = demo;

            UpdateDemo();
        }

        public void UpdateDemo()
        {
            IsDirectory = false;

            Init();

            Name = Demo.DemoName;
            FullName = Demo.DemoFullPath;
            MapName = Demo.ServerMap;
            // Stays "unknown" when no player is recorded under the client number.
            ClientName = "unknown";
            DemoLength = Demo.DemoLength;

            if (Demo.Players.ContainsKey(Demo.ClientNumber))
            {
                ClientName = Demo.Players[Demo.ClientNumber].CleanName;
            }


            ServerName = Demo.ServerCleanName;
            PlayerCount = Demo.PlayerCount.ToString();
            TeamTags = Demo.TeamTags;
            ServerConfig = Demo.ServerCfg;

            // Recording types outside the four listed keep "unknown"; Enemy Territory is further
            // split on the TV flag.
            string gameType = "unknown";
            if (Demo.DemoType == SupportedGame.ET)
            {
                if (Demo.IsTVDemo)
                    gameType = "Enemy Territory TV";
                else
                    gameType = "Enemy Territory";
            }
            else if (Demo.DemoType == SupportedGame.Q3)
            {
                gameType = "Quake 3";
            }
            else if (Demo.DemoType == SupportedGame.QL)
            {
                gameType = "Quake Live";
            }
            else if (Demo.DemoType == SupportedGame.RTCW)
            {
                gameType = "Return to Castle Wolfenstein";
            }
            GameType = gameType;

            
            // All Players
            if (Demo.Players != null && Demo.Players.Count > 0)
            {
                foreach (IPlayer player in Demo.Players.Values)
                {
                    // Names are joined with a trailing space, so players A and B give "A B ".
                    DemoPlayers = DemoPlayers + player.CleanName + " ";
                }
            }

            // All Chat
            if (Demo.ChatList != null && Demo.ChatList.Count > 0)
            {
                foreach (IServerCommand svrCmd in Demo.ChatList.Values)
                {
                    // Each chat message passes through Library.CleanString before being joined the
                    // same way.
                    DemoChat = DemoChat + Library.CleanString(svrCmd.Message) + " ";
                }
            }

        }
    }
}
