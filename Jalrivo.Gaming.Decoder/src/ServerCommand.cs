/*
 * Wraps one server command string with its sequence number and classifies it on construction. The
 * first whitespace token, uppercased, is matched against ServerCommandType names and sets the
 * read-only Type, which the Is* properties turn into categories. Message, Name, TimeString and
 * GameState start empty or at GS_INITIALIZE and are filled in by callers.
 */
using System;

namespace Jalrivo.Gaming.Decoder
{
    public class ServerCommand : IServerCommand
    {
        private string _cmd = string.Empty;
        private string _msg = string.Empty;
        private string _name = string.Empty;
        private bool _write = true;
        private ServerCommandType _type = ServerCommandType.None;
        private string _time = string.Empty;

        public string FullCommand
        {
            get { return _cmd; }
            set { _cmd = value; }
        }
        public string Message
        {
            get { return _msg; }
            set { _msg = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public int Number { get; set; }
        public bool DoWrite
        {
            get { return _write; }
            set { _write = value; }
        }
        public ServerCommandType Type
        {
            get { return _type; }
        }
        public string TimeString
        {
            get { return _time; }
            set { _time = value; }
        }
        public GameStateType GameState { get; set; }
        public string[] Data { get; set; }

        public ServerCommand(string command, int number)
        {
            GameState = GameStateType.GS_INITIALIZE;
            _cmd = command;
            Number = number;
            _write = true;

            ParseCommand();
        }

        ~ServerCommand()
        {
            Data = null;
        }

        public bool IsConfigString { get { return Type == ServerCommandType.CS; } }
        /// <summary>
        /// Chat covers Type values 0 to 8 and server chat covers 10 to 18, so value 9 and values
        /// from 19 up fall in neither.
        /// </summary>
        public bool IsChatMessage { get { return (int)Type >= 0 && (int)Type < 9; } }
        public bool IsServerChatMessage { get { return (int)Type > 9 && (int)Type < 19; } }
        public bool IsETPROCommand { get { return FullCommand.Length > 0 && FullCommand[0] == '*'; } }

        private void ParseCommand()
        {
            // Commands starting with '*' keep Type None and leave Data null.
            if (IsETPROCommand)
            {
                return;
            }
            // Split with no separator characters splits on whitespace.
            Data = FullCommand.Split(new char[0]);
            if (Data.Length > 0)
            {
                string command = Data[0].ToUpper().Trim();
                // Only names are matched, so a numeric token such as "5" gives None rather than
                // enum value 5. An empty command yields one empty token and also gives None.
                if (!Enum.IsDefined(typeof(ServerCommandType), command))
                {
                    _type = ServerCommandType.None;
                    return;
                }
                _type = (ServerCommandType)Enum.Parse(typeof(ServerCommandType), command);
            }
            else
            {
                _type = ServerCommandType.None;
            }
        }
    }
}
