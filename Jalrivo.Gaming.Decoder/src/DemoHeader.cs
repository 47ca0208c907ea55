/*
 * Reads a demo's header through DecoderLibWrapper.ParseDemoHeader and copies the results onto the
 * IDemo passed to the constructor. The constructor wraps ConfigstringParsed in a delegate held by
 * a GCHandle. ParseDemoHeader receives that delegate and calls it with each configstring and its
 * index, which fills the server config, the ETPro config name, the MOTD buffer and the player
 * table. Parse then stores the client number, seed and joined MOTD. Call Parse before Dispose,
 * because Dispose drops the demo and the MOTD builder.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Jalrivo.Gaming.Decoder
{
    public class DemoHeader : IDisposable
    {
        #region Member Variables
        private IDemo _demo;
        /// <summary>
        /// Allocated once in InitParser and freed in Dispose; while allocated it keeps the callback
        /// delegate from being garbage-collected.
        /// </summary>
        private GCHandle _configstringHandle;
        private String_Int_Delegate _configstringDelegate;
        /// <summary>
        /// Collects MOTD configstrings in arrival order, each followed by Environment.NewLine.
        /// </summary>
        private StringBuilder _motdBuilder = new StringBuilder();
        #endregion

        public DemoHeader(IDemo d)
        {
            _demo = d;
            InitParser();
        }

        public void Parse()
        {
            int demoSeed = 0;
            int clientNumber = 0;
            DecoderLibWrapper.ParseDemoHeader(_demo.DemoFullPath, ref clientNumber, ref demoSeed, _demo.DemoType, _configstringDelegate);
            _demo.ClientNumber = clientNumber;
            _demo.DemoFeed = demoSeed;
            if (_demo.DemoType == SupportedGame.QL)
            {
                // QL demos report client number -1, whatever the header gave.
                _demo.ClientNumber = -1;
            }
            // Drops the newline after the last MOTD line, so lines "a" and "b" give "a\r\nb" on
            // Windows instead of ending in a line break.
            if (_motdBuilder.Length > 2)
            {
                _motdBuilder.Remove(_motdBuilder.Length - Environment.NewLine.Length, Environment.NewLine.Length);
            }
            _demo.ServerMotd = _motdBuilder.ToString();
        }

        public void Dispose()
        {
            _demo = null;
            _motdBuilder = null;
            if (_configstringHandle.IsAllocated)
            {
                _configstringHandle.Free();
            }
            _configstringDelegate = null;
            GC.Collect();
        }

        private void InitParser()
        {
            _configstringDelegate = new String_Int_Delegate(ConfigstringParsed);
            _configstringHandle = GCHandle.Alloc(_configstringDelegate);
            if (_demo.Players == null)
            {
                // Created only when missing, so players already on the demo are kept and get
                // overwritten slot by slot.
                _demo.Players = new Dictionary<int, IPlayer>();
            }
        }

        private void ParseServerInfo(string message)
        {
            _demo.ServerConfig.Clear();
            // Pairs are backslash-separated key/value tokens: \sv_a\1\sv_b\2 becomes sv_a=1 and
            // sv_b=2, and a trailing key with no value is skipped by the Length - 1 bound.
            string[] ssconfig = message.Split("\\".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < ssconfig.Length - 1; i++, i++)
            {
                _demo.ServerConfig[ssconfig[i]] = ssconfig[(i + 1)];
            }
            ssconfig = null;
        }

        private void ParseModificationInfo(string message)
        {
            string[] ssconfig = message.Split("\\".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < ssconfig.Length - 1; i++, i++)
            {
                string key = ssconfig[i];
                // Only the first "cn" key is used, and its cleaned value becomes ServerCfg.
                if (key.Equals("cn"))
                {
                    _demo.ServerCfg = Library.CleanString(ssconfig[(i + 1)]);
                    break;
                }
            }
            ssconfig = null;
        }

        private void ConfigstringParsed(string message, int index)
        {
            if (message == null)
            {
                return;
            }
            // The checks run in this order, so index 0, and index 2 on ETPro, never reach the MOTD
            // or client-slot tests.
            if (index == 0)
            {
                ParseServerInfo(message);
            }
            else if (index == 2 && _demo.ServerMod.ToLower().Equals("etpro"))
            {
                ParseModificationInfo(message);
            }
            else if (_demo.IsMotdSlot(index))
            {
                _motdBuilder.Append(message + Environment.NewLine);
            }
            else if (_demo.IsClientSlot(index))
            {
                int clientSlot = _demo.ClientSlotForIndex(index);
                if (_demo.Players.ContainsKey(clientSlot))
                {
                    _demo.Players[clientSlot] = null;
                    _demo.Players[clientSlot] = new Player(message, clientSlot, _demo.DemoType);
                }
                else
                {
                    _demo.Players[clientSlot] = new Player(message, clientSlot, _demo.DemoType);
                }
            }
            message = null;
        }
    }
}
