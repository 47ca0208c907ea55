/*
 * Checks decoder rules that need no parse. These cover the game, TV flag and protocol a Demo takes
 * from its file extension, and how SetDemoState combines or refuses state flags. They also cover
 * the progress of a queued demo, how ServerCommand classifies text by its first word, how names
 * and info strings are read into a Player, and team-tag detection in TeamInfo. Most tests build a
 * Demo over a throwaway file from TempFile.
 */
using System;
using System.IO;
using Jalrivo.Gaming.Decoder;
using Xunit;

namespace Jalrivo.Tests
{
    [Collection("Decoder")]
    public class DecoderRulesTests
    {
        /// <summary>
        /// Internal so that ParserJobsTests can reuse it.
        /// </summary>
        internal static string TempFile(string extension)
        {
            string path = Path.Combine(Samples.Temp, Guid.NewGuid().ToString("N") + extension);
            // A one-line comment is enough for the file to exist; these tests only read its
            // extension.
            File.WriteAllText(path, "# empty\n");
            return path;
        }

        [Theory]
        [InlineData(".dm_84", SupportedGame.ET, false)]
        [InlineData(".tv_84", SupportedGame.ET, true)]
        [InlineData(".dm_68", SupportedGame.Q3, false)]
        [InlineData(".dm_60", SupportedGame.RTCW, false)]
        [InlineData(".dm_73", SupportedGame.QL, false)]
        public void DemoGameAndProtocolComeFromTheExtension(string extension, SupportedGame game, bool tv)
        {
            // Only the extension matters. For example, ".tv_84" gives ET with IsTVDemo true, and
            // ".dm_84" gives ET without it.
            var demo = new Demo(TempFile(extension));

            Assert.True(demo.IsSupported);
            Assert.Equal(game, demo.DemoType);
            Assert.Equal(tv, demo.IsTVDemo);
            // A newly built demo starts in the None state.
            Assert.True(demo.IsState(DemoState.None));
        }

        [Fact]
        public void UnknownExtensionIsNotSupported()
        {
            var demo = new Demo(TempFile(".txt"));

            Assert.False(demo.IsSupported);
            Assert.Equal(Protocol.NONE, demo.Protocol);
        }

        [Fact]
        public void DemoStateTransitionsKeepOneScanState()
        {
            var demo = new Demo(TempFile(".dm_84"));

            // Setting IsKnown clears None.
            demo.SetDemoState(DemoState.IsKnown);
            Assert.False(demo.IsState(DemoState.None));

            demo.SetDemoState(DemoState.Queued);
            // Scanning replaces Queued rather than being added to it.
            demo.SetDemoState(DemoState.Scanning);
            Assert.False(demo.IsState(DemoState.Queued));

            demo.SetDemoState(DemoState.Canceled);
            // Once Canceled, a later Scanned is not taken and Canceled stays set.
            demo.SetDemoState(DemoState.Scanned);
            Assert.False(demo.IsState(DemoState.Scanned));
            Assert.True(demo.IsState(DemoState.Canceled));

            // A new Queued after the cancel lets Scanned be set again.
            demo.SetDemoState(DemoState.Queued);
            demo.SetDemoState(DemoState.Scanned);
            Assert.True(demo.IsState(DemoState.Scanned | DemoState.IsKnown));

            demo.SetDemoState(DemoState.LaunchAfterCut);
            // The true argument removes the flag. Scanned survives, as the next assert shows.
            demo.SetDemoState(DemoState.LaunchAfterCut, true);
            Assert.False(demo.IsState(DemoState.LaunchAfterCut));
            Assert.True(demo.IsState(DemoState.Scanned));
        }

        [Fact]
        public void QueuedDemoOfUnknownLengthReportsNoProgress()
        {
            // Row gives the demo a list item that only counts its updates.
            var demo = new Demo(TempFile(".dm_84")) { ListViewItem = new ParserJobsTests.Row() };
            int? percent = null;
            demo.ProgressChanged += (d, p) => percent = p;

            demo.SetDemoState(DemoState.Queued);

            // A queued demo whose length is not yet known still reports progress, and it reports 0
            // rather than staying silent.
            Assert.Equal(0, percent);
        }

        [Theory]
        [InlineData("chat \"^1Bob^7: hello\"", ServerCommandType.CHAT, true, false)]
        [InlineData("tchat \"(Bob): go\"", ServerCommandType.TCHAT, true, false)]
        [InlineData("print \"Bob connected\n\"", ServerCommandType.PRINT, false, true)]
        [InlineData("cpm \"Bob disconnected\"", ServerCommandType.CPM, false, true)]
        [InlineData("cs 689 \"n\\Bob\\t\\1\"", ServerCommandType.CS, false, false)]
        [InlineData("scores 3 1 2", ServerCommandType.None, false, false)]
        [InlineData("", ServerCommandType.None, false, false)]
        public void ServerCommandIsClassifiedByItsWord(string text, ServerCommandType type, bool chat, bool serverChat)
        {
            // The first word picks the type. An unrecognised word ("scores") and an empty string
            // both give None without throwing, and IsConfigString is true only for CS.
            var cmd = new ServerCommand(text, 1);

            Assert.Equal(type, cmd.Type);
            Assert.Equal(chat, cmd.IsChatMessage);
            Assert.Equal(serverChat, cmd.IsServerChatMessage);
            Assert.Equal(type == ServerCommandType.CS, cmd.IsConfigString);
            Assert.False(cmd.IsETPROCommand);
        }

        [Fact]
        public void EtproCommandKeepsNoType()
        {
            // This '*'-prefixed text counts as an ETPRO command, with no type, no chat flag and
            // null Data.
            var cmd = new ServerCommand("*AAECAw==", 2);

            Assert.True(cmd.IsETPROCommand);
            Assert.Equal(ServerCommandType.None, cmd.Type);
            Assert.False(cmd.IsChatMessage);
            Assert.Null(cmd.Data);
        }

        [Theory]
        [InlineData("ff0000Viper", "Viper")]
        [InlineData("^1^2^3Bob^7", "^1^2^3Bob^7")]
        public void ColoredNameLosesOnlyAnHtmlColorPrefix(string name, string expected)
        {
            // Only a leading six-character HTML color such as "ff0000" is removed. Caret color
            // codes are left as they are.
            Assert.Equal(expected, Library.CheckForColoredName(name));
        }

        [Theory]
        [InlineData(SupportedGame.ET, "1", Team.Axis)]
        [InlineData(SupportedGame.ET, "2", Team.Allies)]
        [InlineData(SupportedGame.RTCW, "3", Team.Spectator)]
        [InlineData(SupportedGame.Q3, "1", Team.Red)]
        [InlineData(SupportedGame.Q3, "2", Team.Blue)]
        public void PlayerReadsItsInfoString(SupportedGame game, string team, Team expected)
        {
            // The info string holds backslash-separated key/value pairs, with n as the name and t
            // as the team. The team number maps differently per game: in ET 1 is Axis and 2 is
            // Allies, and in Q3 1 is Red and 2 is Blue. CleanName drops the caret codes, so
            // "^1Bo^7b" becomes "Bob".
            var player = new Player("n\\^1Bo^7b\\t\\" + team + "\\c\\0", 4, game);

            Assert.Equal("^1Bo^7b", player.Name);
            Assert.Equal("Bob", player.CleanName);
            Assert.Equal(4, player.ClientNum);
            Assert.Equal(expected, player.Team);
            Assert.True(player.Connected);
            Assert.Contains("n\\^1Bo^7b", player.InfoString);
        }

        [Fact]
        public void TeamInfoFindsTheTagsEachTeamShares()
        {
            var demo = new Demo(TempFile(".dm_84"));
            demo.Players.Add(0, new Player("n\\[ABC]one\\t\\2", 0, SupportedGame.ET));
            demo.Players.Add(1, new Player("n\\[ABC]two\\t\\2", 1, SupportedGame.ET));
            demo.Players.Add(2, new Player("n\\xyz.alpha\\t\\1", 2, SupportedGame.ET));
            demo.Players.Add(3, new Player("n\\xyz.beta\\t\\1", 3, SupportedGame.ET));

            // The team-2 players share "[ABC]" and the team-1 players share "xyz". The dot after
            // "xyz" is not part of the tag, and here the team-2 tag comes first.
            new TeamInfo(demo).Parse();

            Assert.Equal("[ABC] vs xyz", demo.TeamTags);
        }
    }
}
