/*
 * Runs the decoder's jobs through one ParserManager that all decoder test classes share, built
 * over a SQLManager that caches finished parses. FreshDemo opens a sample, hashes it and deletes
 * any cached entry for it. FullParse then header-parses the demo, queues a full parse on the
 * manager's workers and polls until the demo is Scanned and present in the cache. The tests check
 * header fields, frame counts, frags, chat and tags on each game's sample. They also check how the
 * workers handle cancellation, thrown errors, a caller-supplied database and a second parse of the
 * same recording.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Jalrivo.Gaming.Decoder;
using Xunit;

namespace Jalrivo.Tests
{
    /// <summary>The decoder tests share one temp folder, removed after the last of them.</summary>
    [CollectionDefinition("Decoder")]
    public class DecoderCollection : ICollectionFixture<TempFolder>
    {
    }

    /// <summary>
    /// The library's jobs through ParserManager as the programs call it, on the sample recordings
    /// and the native decoder's stand-in.
    /// </summary>
    [Collection("Decoder")]
    public class ParserJobsTests
    {
        /// <summary>
        /// Static so that one database and one manager serve every decoder test. CutJobsTests
        /// reaches them through internal access.
        /// </summary>
        internal static readonly SQLManager Sql;
        internal static readonly ParserManager Parser;

        static ParserJobsTests()
        {
            var sql = new SQLManager(null);
            // Made outside xunit's synchronization context, which would otherwise wait at the
            // end of the test for the manager's workers, and they run for good.
            Parser = System.Threading.Tasks.Task.Run(() => new ParserManager(null, sql)).Result;
            Sql = sql;
        }

        internal class Row : IListViewItem
        {
            /// <summary>
            /// Counts DoUpdate calls, so a demo can have a list item without any real list view.
            /// </summary>
            public int Updates;
            public void DoUpdate() { Updates++; }
        }

        internal static string Sample(string name)
        {
            // The sample recordings live in a "demos" folder next to the test assembly.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "demos", name);
        }

        internal static Demo FreshDemo(string path)
        {
            var demo = new Demo(path) { ListViewItem = new Row() };
            // The hash is set before DeleteFromCache, which receives the demo with its hash. With
            // the cache cleared, a parse in the test reads the file rather than reusing an earlier
            // result.
            demo.MD5Hash = Library.ComputeMD5Hash(demo.DemoFullPath);
            Sql.DeleteFromCache(demo);
            return demo;
        }

        internal static void WaitFor(Func<bool> done)
        {
            // Uses the same 300 × 50 ms polling as GuiApp, but evaluates done on the calling
            // thread.
            for (int i = 0; i < 300 && !done(); i++)
                Thread.Sleep(50);
            Assert.True(done());
        }

        internal static Demo FullParse(string path)
        {
            var demo = FreshDemo(path);
            // The header parse finishes before this call returns, while the full parse is only
            // queued. The wait therefore requires both Scanned and a cache row, so a test never
            // reads the cache before the row is written.
            Parser.ParseDemoHeader(demo);
            Parser.FullParseDemo(demo);
            WaitFor(() => demo.IsState(DemoState.Scanned) && Sql.DemoExist(demo));
            return demo;
        }

        [Fact]
        public void HeaderParseReadsServerPlayersAndMotd()
        {
            var demo = FreshDemo(Sample("etpro_supply.dm_84"));

            Parser.ParseDemoHeader(demo);

            Assert.True(demo.IsState(DemoState.IsKnown));
            Assert.Equal("^1=AX= ^7vs ^4[AL] ^7Cup Server", demo.ServerName);
            Assert.Equal("supply", demo.ServerMap);
            Assert.Equal("etpro", demo.ServerMod);
            Assert.Equal("ET 2.60b linux-i386 May  8 2006", demo.ServerVersion);
            Assert.Equal("Cup 5on5 Config", demo.ServerCfg);
            Assert.Equal(0, demo.ClientNumber);
            Assert.Equal(7, demo.Players.Count);
            // MOTD lines are joined with Environment.NewLine.
            Assert.Equal("^3Welcome to the Cup Server" + Environment.NewLine + "^7Rules: no spawn camping, no sniper-only teams", demo.ServerMotd);
            Assert.Equal("[AL] vs =AX=", demo.TeamTags);
        }

        [Fact]
        public void OtherGamesHaveNoMotdAndTagsByTheirTeams()
        {
            var q3 = FreshDemo(Sample("q3_ctf_q3ctf1.dm_68"));
            var rtcw = FreshDemo(Sample("rtcw_beach.dm_60"));

            Parser.ParseDemoHeader(q3);
            Parser.ParseDemoHeader(rtcw);

            // A game without a MOTD gets an empty string, not null.
            Assert.Equal("", q3.ServerMotd);
            Assert.Equal("<BL> vs =RD=", q3.TeamTags);
            Assert.Equal("(DR) vs |SS|", rtcw.TeamTags);
        }

        [Fact]
        public void AnalyseCountsFramesAndLength()
        {
            var demo = FreshDemo(Sample("etpro_supply.dm_84"));
            // The second copy is parsed directly by ETParser instead of through AnalyseDemo. Both
            // paths must agree on 30 frames and a length of "0:50".
            var parsed = FreshDemo(Sample("etpro_supply.dm_84"));

            Parser.AnalyseDemo(demo);
            using (var parser = new ETParser(parsed))
                parser.ParseDemo();

            foreach (var d in new[] { demo, parsed })
            {
                Assert.Equal(30, d.FrameCount);
                Assert.Equal("0:50", d.DemoLength);
            }
        }

        [Fact]
        public void FullParseOfEtCountsKillsChatStatsAndStoresTheResult()
        {
            var demo = FullParse(Sample("etpro_supply.dm_84"));

            // Players are looked up by client number.
            IPlayer zeta = demo.Players[0], bolt = demo.Players[1], rook = demo.Players[3];
            Assert.Equal(3, zeta.Kills);
            Assert.Equal(520, zeta.DamageGiven);
            Assert.Equal(1, bolt.TeamKills);
            Assert.Equal(1, rook.SelfKills);
            Assert.Equal(8, demo.FragMessages.Count);
            Assert.Equal("[AL]Rook was killed by =AX=Zeta's MP40.", demo.FragMessages[0].CleanPopup);
            Assert.Contains("fell to his death", demo.FragMessages[5].CleanPopup);
            // The chat entry is looked up by its Number. Its TimeString "9:58" and GS_PLAYING
            // state come from the point in the recording where it was sent.
            var chat = demo.ChatList.Values.Single(c => c.Number == 10);
            Assert.Equal("=AX=Zeta: ^3push the gate, I cover", chat.Message);
            Assert.Equal("9:58", chat.TimeString);
            Assert.Equal(GameStateType.GS_PLAYING, chat.GameState);
            Assert.Equal("[AL] vs =AX=", demo.TeamTags);
            Assert.True(Sql.DemoExist(demo));
        }

        [Theory]
        [InlineData("ettv_radar.tv_84", 7, 7, "-KoR- vs oRb")]
        [InlineData("q3_ctf_q3ctf1.dm_68", 7, 8, "<BL> vs =RD=")]
        [InlineData("rtcw_beach.dm_60", 0, 6, "(DR) vs |SS|")]
        [InlineData("ql_campgrounds.dm_73", 0, 6, "~Ice~ vs `Fx`")]
        public void FullParseOfEachGameFindsFragsChatAndTags(string sample, int frags, int chat, string tags)
        {
            var demo = FullParse(Sample(sample));

            Assert.Equal(frags, demo.FragMessages.Count);
            Assert.Equal(chat, demo.ChatList.Count);
            Assert.Equal(tags, demo.TeamTags);
        }

        [Fact]
        public void PlayersThatLeftOrWereNeverSeenKeepTheParseGoing()
        {
            string path = Path.Combine(Samples.Temp, Guid.NewGuid().ToString("N") + ".dm_84");
            // Writes a minimal recording with two players. Player 1's configstring is emptied and
            // then sent again, and the two obituaries each involve a client that has no player,
            // shown as "unknown" in the expected popups.
            File.WriteAllText(path, "client 0 1\ncs 21 gamestate\\0\ncs 689 n\\Zeta\\t\\1\ncs 690 n\\Bolt\\t\\2\nsnap 1000\n"
                + "cmd 1 cs 690 \"\"\ncmd 2 cs 690 \"n\\Bolt\\t\\2\"\nobit 130 0 7 9\nobit 131 7 1 9\n");
            // The switch is static, so the finally block resets it even if the parse fails,
            // keeping later tests unaffected.
            Player.ClearDataOnDisconnect = true;
            Demo demo;
            try
            {
                demo = FullParse(path);
            }
            finally
            {
                Player.ClearDataOnDisconnect = false;
            }

            Assert.Equal(new[] { "unknown was killed by Zeta's MP40.", "Bolt was killed by unknown's MP40." },
                demo.FragMessages.Select(f => f.CleanPopup));
            demo.Players[1].ReplaceName = true;
            // After its configstring was emptied and restored, player 1's InfoString still ends
            // with its team field while ReplaceName is set.
            Assert.EndsWith("t\\2", demo.Players[1].InfoString);
        }

        [Fact]
        public void CancelStopsTheParseAndNothingIsCached()
        {
            var demo = FreshDemo(Sample("etpro_supply.dm_84"));
            demo.ProgressChanged += (d, percent) =>
            {
                // Cancels from inside progress reporting at frame 5. The guard keeps later reports
                // from setting Canceled again.
                if (d.CurrentFrame == 5 && !d.IsState(DemoState.Canceled))
                    d.SetDemoState(DemoState.Canceled);
            };

            Parser.FullParseDemo(demo);
            WaitFor(() => demo.IsState(DemoState.Canceled) && !demo.IsState(DemoState.Scanning));
            // The extra 300 ms gives any late work time to finish, so a result stored after the
            // scan stopped would still fail the asserts below.
            Thread.Sleep(300);

            Assert.False(demo.IsState(DemoState.Scanned));
            Assert.True(demo.CurrentFrame < 10);
            Assert.False(Sql.DemoExist(demo));
        }

        [Fact]
        public void WorkerErrorsAreReportedAndTheWorkersGoOn()
        {
            string path = DecoderRulesTests.TempFile(".dm_84");
            var gone = new Demo(path);
            // The Demo is built while the file exists and the file is then deleted, so the scan
            // worker fails when it reads it. The expected error message must contain this path.
            File.Delete(path);
            var cut = FreshDemo(Sample("q3_ctf_q3ctf1.dm_68"));
            Parser.ParseDemoHeader(cut);
            cut.ExportSettings = new ExportSettings { ExportFileName = Path.Combine(Samples.Temp, "launch" + cut.DemoExtension) };
            // Throws from the cut's completion event, so the error comes out of the cut worker.
            DemoCutHandler launchFails = (d, launch) => { if (d == cut) throw new IOException("cannot start the game"); };
            var errors = new System.Collections.Generic.List<string>();
            // Collects only error messages. The lock is needed because the workers call
            // PrintFunction from their own threads.
            ParserManager.PrintFunction = (message, error) => { if (error) lock (errors) errors.Add(message); };
            ParserManager.FinishedDemoCut += launchFails;
            try
            {
                Parser.FullParseDemo(gone);
                Parser.CutDemo(cut);
                WaitFor(() =>
                {
                    lock (errors)
                        return errors.Any(m => m.StartsWith("ParserManager: Scan Thread") && m.Contains(path))
                            && errors.Any(m => m.StartsWith("ParserManager: Cut Thread") && m.EndsWith("cannot start the game"));
                });
            }
            finally
            {
                // Both hooks are static, so they are reset even when the wait fails.
                ParserManager.FinishedDemoCut -= launchFails;
                ParserManager.PrintFunction = null;
            }

            // A normal parse still completes and the cutter is still running, so neither worker
            // stopped after its error.
            FullParse(Sample("rtcw_beach.dm_60"));
            Assert.True(Parser.CutterRunning);
        }

        [Fact]
        public void ParseIsCachedInTheDatabaseTheCallerHandsIn()
        {
            string cwd = Environment.CurrentDirectory;
            // The SQLManager is built while the current directory is a temp subfolder, and the
            // directory is restored right after. The asserts below expect it to keep a database
            // separate from the shared one.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Samples.Temp, "elsewhere")).FullName;
            var own = new SQLManager(null);
            Environment.CurrentDirectory = cwd;
            var parser = System.Threading.Tasks.Task.Run(() => new ParserManager(null, own)).Result;
            var demo = FreshDemo(Sample("rtcw_beach.dm_60"));

            parser.FullParseDemo(demo);
            // Waiting on either cache lets a result stored in the wrong database fail at the
            // asserts rather than by timeout.
            WaitFor(() => own.DemoExist(demo) || Sql.DemoExist(demo));
            // Stops the second manager's workers and waits for the decoder to stop before its
            // database is disposed.
            parser.DecoderRunning = parser.CutterRunning = false;
            WaitFor(() => !parser.DecoderRunning);

            Assert.True(own.DemoExist(demo));
            Assert.False(Sql.DemoExist(demo));
            own.Dispose();
        }

        [Fact]
        public void SecondParseOfTheSameRecordingComesFromTheCache()
        {
            var first = FullParse(Sample("q3_ctf_q3ctf1.dm_68"));

            // Built without FreshDemo, so nothing is hashed or removed from the cache before this
            // parse.
            var second = new Demo(first.DemoFullPath) { ListViewItem = new Row() };
            Parser.FullParseDemo(second);
            WaitFor(() => second.IsState(DemoState.Scanned));

            Assert.Equal(first.MD5Hash, second.MD5Hash);
            Assert.Equal(first.FragMessages.Select(f => f.Popup), second.FragMessages.Select(f => f.Popup));
            Assert.Equal(first.Players[0].Kills, second.Players[0].Kills);
            Assert.Equal(first.TeamTags, second.TeamTags);
            // The cached result is expected to come back with an empty ServerConfig, while frags,
            // kills and tags match the first parse.
            Assert.Empty(second.ServerConfig);
        }
    }
}
