/*
 * Checks that SQLManager stores a demo only once it is in the Scanned state, that reading it back
 * fills a new Demo with the same MD5 hash, and that deleting it removes it from the cache. It also
 * checks that an insert failing part way through leaves no demo behind, reports its message once
 * through the error callback, and leaves IsInserting false.
 */
using System;
using System.Collections.Generic;
using Jalrivo.Gaming.Decoder;
using Xunit;

namespace Jalrivo.Tests
{
    /// <summary>
    /// Tests in the Decoder collection run one after another, never in parallel with each other.
    /// </summary>
    [Collection("Decoder")]
    public class SQLManagerTests
    {
        [Fact]
        public void ScannedDemoIsStoredReadBackAndDeleted()
        {
            string path = DecoderRulesTests.TempFile(".dm_84");
            // A fresh GUID as the hash keeps this demo's key apart from anything already in the
            // cache.
            var demo = new Demo(path) { MD5Hash = Guid.NewGuid().ToString("N"), ClientNumber = 2, FrameCount = 40 };
            // The name carries an apostrophe, so the round trip checks that quotes in stored text
            // survive; the read-back expects the name O'Neil and Team.Axis from this string.
            demo.Players.Add(2, new Player("n\\O'Neil\\t\\1", 2, SupportedGame.ET) { Kills = 3, Deaths = 1 });
            demo.FragMessages = new List<IPopupEvent> { new PopupEvent { AttackerID = 2, TargetID = 5, Time = 1500, Weapon = 6, Popup = "x was stabbed by O'Neil", CleanPopup = "x was stabbed by O'Neil", AttackerName = "O'Neil", TargetName = "x", TimeString = "00:01" } };
            demo.ChatList.Add(7, new ServerCommand("chat \"O'Neil: hi\"", 7) { Message = "hi", Name = "O'Neil", TimeString = "00:02", GameState = GameStateType.GS_PLAYING });

            using (var sql = new SQLManager(null))
            {
                // The demo is not yet Scanned, so this call must not store it.
                sql.Demo2DB(demo);
                Assert.False(sql.DemoExist(demo));

                demo.SetDemoState(DemoState.Scanned);
                sql.Demo2DB(demo);
                Assert.True(sql.DemoExist(demo));

                // Only the hash is copied, so every value asserted below must come from the
                // database.
                var cached = new Demo(path) { MD5Hash = demo.MD5Hash };
                sql.DB2Demo(cached);
                Assert.Equal(2, cached.ClientNumber);
                Assert.Equal(40, cached.FrameCount);
                Assert.Equal("O'Neil", cached.Players[2].Name);
                Assert.Equal(3, cached.Players[2].Kills);
                Assert.Equal(Team.Axis, cached.Players[2].Team);
                Assert.Equal("x was stabbed by O'Neil", Assert.Single(cached.FragMessages).Popup);
                Assert.Equal(ServerCommandType.CHAT, cached.ChatList[7].Type);
                Assert.Equal(GameStateType.GS_PLAYING, cached.ChatList[7].GameState);

                // The demo is deleted by its hash, so DemoExist is false afterwards.
                sql.DeleteFromCache(demo);
                Assert.False(sql.DemoExist(demo));
            }
        }

        [Fact]
        public void FailedStoreIsReportedAndLeavesNoPartialDemo()
        {
            var demo = new Demo(DecoderRulesTests.TempFile(".dm_84")) { MD5Hash = Guid.NewGuid().ToString("N") };
            // One empty popup is enough to make Demo2DB attempt a Popup row, which the trigger
            // below rejects.
            demo.FragMessages = new List<IPopupEvent> { new PopupEvent() };
            demo.SetDemoState(DemoState.Scanned);
            var errors = new List<string>();

            using (var sql = new SQLManager((message, error) => { if (error) errors.Add(message); }))
            {
                // The popup rows fail as on a full disk, after the demo row went in.
                sql.ExecuteNonQuery("CREATE TEMP TRIGGER refuse BEFORE INSERT ON Popup BEGIN SELECT RAISE(ABORT, 'database or disk is full'); END");
                // The demo row goes in before the popup insert aborts, so DemoExist being false
                // shows that the demo row is removed too.
                sql.Demo2DB(demo);
                Assert.False(sql.DemoExist(demo));
            }
            // IsInserting is static, so it is read after the manager is disposed to show that the
            // failure did not leave it set.
            Assert.False(SQLManager.IsInserting);
            Assert.Contains("database or disk is full", Assert.Single(errors));
        }
    }
}
