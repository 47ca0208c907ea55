/*
 * Tests demo cutting through the ParserManager that the decoder tests share. Each cut
 * header-parses a sample, sets its ExportSettings, flags it LaunchAfterCut, queues the cut and
 * waits for FinishedDemoCut to name that demo. Output files are read as text lines and checked for
 * their "snap", "cmd", "cs" and message lines. Some outputs are then fully parsed again, so their
 * frags, players and chat can be compared with the source recording.
 */
using System;
using System.IO;
using System.Linq;
using Jalrivo.Gaming.Decoder;
using Xunit;

namespace Jalrivo.Tests
{
    /// <summary>
    /// The shared collection makes these tests run one at a time with the other decoder tests, and
    /// they share its temp folder fixture.
    /// </summary>
    [Collection("Decoder")]
    public class CutJobsTests
    {
        static string Cut(Demo demo, CutType type, int start, int stop, EditFlags flags)
        {
            // The random name keeps the source extension, which decides the game a Demo is read
            // as.
            string output = Path.Combine(Samples.Temp, Guid.NewGuid().ToString("N") + demo.DemoExtension);
            // Stays null until FinishedDemoCut fires for this demo. It then holds the launch flag
            // that the event passes.
            bool? launched = null;
            // The event is static, so the handler ignores cuts of any other demo.
            DemoCutHandler finished = (d, launch) => { if (d == demo) launched = launch; };
            ParserManager.FinishedDemoCut += finished;
            demo.ExportSettings = new ExportSettings { ExportFileName = output, StartTime = start, StopTime = stop, Type = type, ExportFlags = flags };
            // The flag is set so that the asserts can check that finishing the cut clears it
            // again.
            demo.SetDemoState(DemoState.LaunchAfterCut);

            ParserJobsTests.Parser.CutDemo(demo);
            ParserJobsTests.WaitFor(() => launched.HasValue);
            // The handler is detached before the asserts, so later cuts do not update this
            // closure.
            ParserManager.FinishedDemoCut -= finished;

            Assert.True(launched.Value);
            Assert.False(demo.IsState(DemoState.LaunchAfterCut));
            return output;
        }

        static Demo HeaderParsed(string sample)
        {
            var demo = ParserJobsTests.FreshDemo(ParserJobsTests.Sample(sample));
            ParserJobsTests.Parser.ParseDemoHeader(demo);
            return demo;
        }

        static int Snaps(string file)
        {
            // Counts one per line that starts with "snap ".
            return File.ReadAllLines(file).Count(l => l.StartsWith("snap "));
        }

        [Fact]
        public void CutBySnapTimeNumberAndCount()
        {
            var demo = HeaderParsed("etpro_supply.dm_84");

            // SNAPTIME bounds are times and both ends are kept, so 108000 to 112000 gives the five
            // snaps listed below. SNAPNUMBER 3 to 6 gives 6 − 3 + 1 = 4 snaps. SNAPCOUNT starting
            // at 3 with 2 keeps exactly 2 snaps.
            string byTime = Cut(demo, CutType.SNAPTIME, 108000, 112000, EditFlags.None);
            string byNumber = Cut(demo, CutType.SNAPNUMBER, 3, 6, EditFlags.None);
            string byCount = Cut(demo, CutType.SNAPCOUNT, 3, 2, EditFlags.None);

            Assert.Equal(new[] { "snap 108000", "snap 109500", "snap 110000", "snap 111000", "snap 112000" },
                File.ReadAllLines(byTime).Where(l => l.StartsWith("snap ")));
            Assert.Equal(4, Snaps(byNumber));
            Assert.Equal(2, Snaps(byCount));
            var cut = ParserJobsTests.FullParse(byTime);
            Assert.Equal(3, cut.FragMessages.Count);
            Assert.Equal(8, cut.Players.Count);
        }

        [Fact]
        public void EtCutAppliesTheCheckedFiltersAndNameReplacement()
        {
            var demo = HeaderParsed("etpro_supply.dm_84");
            // Player 0's popups are turned off and player 3 gets a replacement name, so that the
            // flags below have something to act on.
            demo.Players[0].ShowPopups = false;
            demo.Players[3].ReplaceName = true;
            demo.Players[3].ReplacedName = "Renamed";
            var flags = EditFlags.Remove_ChatMessages | EditFlags.Remove_ConnectMessages | EditFlags.Remove_ScreenShake
                | EditFlags.Remove_PickupMessages | EditFlags.Allow_ETPROExport | EditFlags.Remove_EtproPopups | EditFlags.OnlyShowSelfPopups;

            // CutType.None with 0 and 0 keeps the whole time range, which is why the snap count
            // must equal the source's count.
            string output = Cut(demo, CutType.None, 0, 0, flags);

            string[] lines = File.ReadAllLines(output);
            Assert.Equal(Snaps(demo.DemoFullPath), Snaps(output));
            Assert.DoesNotContain(lines, l => l.Contains("chat "));
            Assert.DoesNotContain(lines, l => l.EndsWith(" connected\\n\""));
            Assert.Contains(lines, l => l.EndsWith(" disconnected\\n\""));
            Assert.DoesNotContain(lines, l => l.StartsWith("ent "));
            Assert.DoesNotContain(lines, l => l.StartsWith("ps ") && l.Split(' ').Skip(1).Any(e => e == "29"));
            Assert.DoesNotContain(lines, l => l.StartsWith("cmd ") && l.Contains(" *B"));
            Assert.Contains(lines, l => l.StartsWith("cmd ") && l.Contains(" *C"));
            // The replacement name must appear as the n field of a configstring line.
            Assert.Contains(lines, l => l.StartsWith("cs 692 ") && l.Contains("n\\Renamed\\"));

            var original = ParserJobsTests.FullParse(demo.DemoFullPath);
            var cut = ParserJobsTests.FullParse(output);
            // The cut keeps only frags whose AttackerID is not 0. In each popup the renamed
            // player's colored original name is replaced by "Renamed".
            Assert.Equal(original.FragMessages.Where(f => f.AttackerID != 0).Select(f => f.Popup.Replace("^4[AL]^7Rook", "Renamed")),
                cut.FragMessages.Select(f => f.Popup));
            Assert.DoesNotContain(cut.ChatList.Values, c => c.IsChatMessage);
            // Chat lines are gone, and the cut keeps one entry fewer than the source has non-chat
            // entries.
            Assert.Equal(original.ChatList.Values.Count(c => !c.IsChatMessage) - 1, cut.ChatList.Count);
        }

        [Fact]
        public void EtCutRemovesDisconnectMessagesAndKeepsConnects()
        {
            // This is the reverse of the previous test: only disconnect lines are removed, and
            // connect lines stay.
            string output = Cut(HeaderParsed("etpro_supply.dm_84"), CutType.None, 0, 0, EditFlags.Remove_DisConnectMessages);

            string[] lines = File.ReadAllLines(output);
            Assert.DoesNotContain(lines, l => l.EndsWith(" disconnected\\n\""));
            Assert.Contains(lines, l => l.EndsWith(" connected\\n\""));
        }

        [Fact]
        public void Q3CutRemovesServerMessagesAndKeepsChat()
        {
            var demo = HeaderParsed("q3_ctf_q3ctf1.dm_68");

            // Removing server messages must keep every other chat entry in its original order and
            // must leave the frag count unchanged.
            string output = Cut(demo, CutType.None, 0, 0, EditFlags.Remove_ServerMessages);

            var original = ParserJobsTests.FullParse(demo.DemoFullPath);
            var cut = ParserJobsTests.FullParse(output);
            Assert.Equal(original.ChatList.Values.Where(c => !c.IsServerChatMessage).Select(c => c.FullCommand),
                cut.ChatList.Values.Select(c => c.FullCommand));
            Assert.Equal(original.FragMessages.Count, cut.FragMessages.Count);
        }
    }
}
