/*
 * Decides which server commands a cut drops for this demo type, based on the removal flags in
 * Demo.ExportSettings, and keeps everything else.
 */
using System;
using System.Text;

namespace Jalrivo.Gaming.Decoder
{
    public class Q3Exporter : ExporterBase
    {
        public Q3Exporter(IDemo demo) : base(demo) { }

        public override void CutDemo()
        {
            base.CutDemo();
        }
        #region Implemented methodes

        public override bool RemoveServerCommand(ServerCommand command)
        {
            if (command.IsServerChatMessage == true && 
                (Demo.ExportSettings.ExportFlags & EditFlags.Remove_ServerMessages) == EditFlags.Remove_ServerMessages)
                return true;

            // Connect and disconnect notices are recognised by their last whitespace token, and
            // only when there is more than one token. Example: "Bob connected" splits into Bob and
            // connected", which matches once the quote is trimmed and the token is lower-cased.
            if (command.IsServerChatMessage == true && 
                (Demo.ExportSettings.ExportFlags & EditFlags.Remove_ConnectMessages) == EditFlags.Remove_ConnectMessages)
            {
                string[] args = command.FullCommand.Replace("\n", "").Split(new char[0]);
                if (args.Length > 1 && args[args.Length - 1].Trim('"').ToLower().Equals("connected"))
                    return true;
            }

            if (command.IsServerChatMessage == true &&
                (Demo.ExportSettings.ExportFlags & EditFlags.Remove_DisConnectMessages) == EditFlags.Remove_DisConnectMessages)
            {
                string[] args = command.FullCommand.Replace("\n", "").Split(new char[0]);
                if (args.Length > 1 && args[args.Length - 1].Trim('"').ToLower().Equals("disconnected"))
                    return true;
            }

            if (command.IsChatMessage == true && 
                (Demo.ExportSettings.ExportFlags & EditFlags.Remove_ChatMessages) == EditFlags.Remove_ChatMessages)
                return true;

            return false;
        }
        #endregion Implemented methodes
    }
}
