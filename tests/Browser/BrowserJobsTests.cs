/*
 * UI tests that drive the real browser window through GuiApp. Each test relies on state left by
 * the tests before it: the database, the open folder, the game paths and the panels. InOrder
 * together with the named orderer runs them in the order they appear in the file. Parsed and
 * GameFolder are the shared setup: one waits until a recording is both scanned and stored, and the
 * other points a game at a fresh folder, where cuts, previews and play look for files.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Jalrivo.DemoParser.GUI;
using Jalrivo.Gaming.Decoder;
using Microsoft.Win32;
using Xunit;

namespace Jalrivo.Tests
{
    /// <summary>
    /// The browser's jobs through the real MainFrame, GUIManager and Manager as Program joins
    /// them; closing the browser comes last.
    /// </summary>
    [TestCaseOrderer("Jalrivo.Tests.InFileOrder", "Jalrivo.Browser.Tests")]
    public class BrowserJobsTests : IClassFixture<TempFolder>, IClassFixture<SavedSettings>
    {
        static MainFrame Frame { get { return GuiApp.Frame; } }

        /// <summary>
        /// Finds the column by its DemoBrowser.Columns header instead of by position, so the
        /// lookups still work if the column order changes; the cell is read inside GuiApp.Do.
        /// </summary>
        static string Sub(ListViewItemEx row, string column)
        {
            return GuiApp.Do(() => row.SubItems[GuiApp.List.Columns.IndexOf(DemoBrowser.Columns[column])].Text);
        }

        static IDemo Parsed(string folder, string name)
        {
            GuiApp.Open(folder);
            GuiApp.DoubleClick(name);
            var demo = GuiApp.Row(name).Demo.Demo;
            // Double-clicking only starts the parse, so the wait needs both the Scanned state and
            // the database row before returning.
            GuiApp.WaitFor(() => demo.IsState(DemoState.Scanned) && Manager.SQLManager.DemoExist(demo));
            return demo;
        }

        /// <summary>A game folder with the mod folder, saved for the game as the path dialog would.</summary>
        static string GameFolder(SupportedGame game, string mod)
        {
            // The Guid in "N" format (32 hex digits with no hyphens) gives each call its own
            // folder, so several game folders in one run do not collide.
            string folder = Path.Combine(Samples.Temp, "game-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, mod));
            // Overwrites the game's saved path, so later cuts, previews and play for this game use
            // this folder.
            GuiApp.Do(() => GUIManager.Games[game].Path = new DirectoryInfo(folder));
            return folder;
        }

        [InOrder]
        public void BrowserStartsWithItsDatabase()
        {
            Assert.True(GuiApp.Do(() => Frame.Visible));
            Assert.True(File.Exists(Path.Combine("database", "demoDatabase.db3")));
            // System tables whose names start with "sqlite" are left out, and the sort makes the
            // expected list match by position: exactly these four tables, in name order.
            using (var reader = Manager.SQLManager.ExecuteReader("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%' ORDER BY name"))
            {
                var tables = new System.Collections.Generic.List<string>();
                while (reader.Read())
                    tables.Add(reader.GetString(0));
                Assert.Equal(new[] { "Demo", "Player", "Popup", "ServerCommand" }, tables);
            }
        }

        [InOrder]
        public void BrowseListsRecordingsAndNavigates()
        {
            string folder = Samples.Folder();
            Directory.CreateDirectory(Path.Combine(folder, "sub"));

            GuiApp.Open(folder);

            // Navigation rows come first, then the subfolder, then the recordings by name, shown
            // without their extensions.
            Assert.Equal(new[] { "Parent Directory", "sub", "etpro_supply", "ettv_radar", "q3_ctf_q3ctf1", "ql_campgrounds", "rtcw_beach" },
                GuiApp.Do(() => GuiApp.List.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
            var et = GuiApp.Row("etpro_supply");
            Assert.Equal("supply", Sub(et, "Map"));
            Assert.Equal("=AX=Zeta", Sub(et, "Client"));
            Assert.Equal("7", Sub(et, "Players"));
            Assert.Equal("[AL] vs =AX=", Sub(et, "Team Tags"));
            Assert.Equal("0:50", Sub(et, "Demo Length"));
            Assert.Equal("Enemy Territory", Sub(et, "Game"));
            Assert.Equal("Quake Live", Sub(GuiApp.Row("ql_campgrounds"), "Game"));

            var path = GuiApp.Find<TextBox>(Frame.demoBrowser, "txtPath");
            GuiApp.DoubleClick("sub");
            Assert.Equal(Path.Combine(folder, "sub"), GuiApp.Do(() => path.Text));
            GuiApp.DoubleClick("Parent Directory");
            Assert.Equal(folder, GuiApp.Do(() => path.Text));
            // Up leaves the sample folder for Samples.Temp, its parent; Back then returns to the
            // folder that Up left.
            GuiApp.Do(() => GuiApp.Find<Button>(Frame.demoBrowser, "btnUp").PerformClick());
            Assert.Equal(Samples.Temp, GuiApp.Do(() => path.Text));
            GuiApp.Do(() => GuiApp.Find<Button>(Frame.demoBrowser, "btnBack").PerformClick());
            Assert.Equal(folder, GuiApp.Do(() => path.Text));

            var search = GuiApp.Find<TextBox>(Frame.demoBrowser, "txtSearch");
            // The search filters only the recordings; the navigation rows and the subfolder stay
            // in the list.
            GuiApp.Do(() => search.Text = "Viper");
            Assert.Equal(new[] { "Parent Directory", "sub", "q3_ctf_q3ctf1" }, GuiApp.Do(() => GuiApp.List.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
            GuiApp.Do(() => search.Text = "");

            // Weak references to the old rows, plus reopening the folder and forcing a full
            // collection, show that a refresh leaves none of the old list items reachable.
            var rows = GuiApp.Do(() => GuiApp.List.Items.Cast<ListViewItem>().Select(i => new WeakReference(i)).ToArray());
            GuiApp.Open(folder);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.DoesNotContain(rows, r => r.IsAlive);
        }

        [InOrder]
        public void SelectFillsTheInfoPanelAndCachedRecordingsLoadFromTheCache()
        {
            string folder = Samples.Folder();
            // The recording client, 9, has no player yet; the server name has a dollar and ends in red.
            File.WriteAllText(Path.Combine(folder, "rtcw_cash.dm_60"), File.ReadAllText(Path.Combine(folder, "rtcw_beach.dm_60"))
                .Replace("client 0 31337", "client 9 31337").Replace("^7OSP ^1Beach ^7Scrim", "^7Ca$h Cu^1p"));
            GuiApp.Open(folder);

            // Selecting fills the info panel from the file without a parse, which the Scanned
            // check below confirms.
            GuiApp.Select("etpro_supply");

            var info = Frame.pnlHomePanel;
            Assert.True(GuiApp.Do(() => Frame.pnlMainInfo.Visible));
            Assert.Equal("=AX= vs [AL] Cup Server", GuiApp.Do(() => GuiApp.Find<Label>(info, "lblServerName").Text));
            Assert.Equal("supply", GuiApp.Do(() => GuiApp.Find<Label>(info, "lblMapName").Text));
            Assert.Contains("ET 2.60b", GuiApp.Do(() => GuiApp.Find<Label>(info, "lblServerVersion").Text));
            Assert.Contains("etpro", GuiApp.Do(() => GuiApp.Find<Label>(info, "lblGameVersion").Text));
            var players = GuiApp.Find<ListView>(info, "themedListView1");
            Assert.Equal(new[] { "3 Allied Players", "3 Axis Players", "1 Spectating Client" }, GuiApp.Do(() => players.Groups.Cast<ListViewGroup>().Take(3).Select(g => g.Header).ToArray()));
            Assert.False(GuiApp.Row("etpro_supply").Demo.Demo.IsState(DemoState.Scanned));

            // Once parsed and stored, the recording gets a fresh, unscanned row after the reopen.
            // Selecting that row then brings it to Scanned without a double-click, with kills and
            // frags restored from the database.
            Parsed(folder, "q3_ctf_q3ctf1");
            GuiApp.Open(folder);
            var q3 = GuiApp.Row("q3_ctf_q3ctf1").Demo.Demo;
            Assert.False(q3.IsState(DemoState.Scanned));

            GuiApp.Select("q3_ctf_q3ctf1");

            GuiApp.WaitFor(() => q3.IsState(DemoState.Scanned));
            Assert.Equal(3, q3.Players[0].Kills);
            Assert.Equal(7, q3.FragMessages.Count);

            GuiApp.Select("rtcw_cash");

            // The copied recording's client 9 has no player, yet the team groups still list three
            // players on each side.
            Assert.Equal(new[] { "3 Allied Players", "3 Axis Players" }, GuiApp.Do(() => players.Groups.Cast<ListViewGroup>().Take(2).Select(g => g.Header).ToArray()));
            var name = GuiApp.Do(() => Frame.pnlMainInfo.Controls.Find("lblServerName", true).OfType<ColoredLabel>().Single());
            // The label is painted onto a white bitmap, and the pixels are scanned in row order (i
            // % width, i / width) for a strongly red one, which shows that the trailing ^1 colours
            // the painted name.
            using (var shown = new System.Drawing.Bitmap(name.Width, name.Height))
            using (var g = System.Drawing.Graphics.FromImage(shown))
            {
                g.Clear(System.Drawing.Color.White);
                GuiApp.Raise(name, "OnPaint", new PaintEventArgs(g, name.ClientRectangle));
                Assert.Contains(Enumerable.Range(0, shown.Width * shown.Height).Select(i => shown.GetPixel(i % shown.Width, i / shown.Width)), c => c.R > 200 && c.G < 100 && c.B < 100);
            }
        }

        [InOrder]
        public void DoubleClickParsesWithProgressAndCancelStopsIt()
        {
            string folder = Samples.Folder();
            GuiApp.Open(folder);
            var progress = GuiApp.Find<Jalrivo.DemoParser.GUI.ProgressBar>(Frame.pnlMainInfo, "progressBar");
            var cancel = GuiApp.Find<Button>(Frame.pnlMainInfo, "btnCancelParsing");
            var demo = GuiApp.Row("rtcw_beach").Demo.Demo;
            GuiApp.Select("rtcw_beach");
            string shown = null;
            demo.ProgressChanged += (d, p) =>
            {
                // The shown == null guard makes the handler act only once: it captures the overlay
                // text at frame 5 and presses Cancel. The MessageParsed that follows sees the
                // Canceled state and stops the native parse.
                if (d.CurrentFrame == 5 && shown == null)
                {
                    shown = GuiApp.Do(() => progress.OverlayText);
                    GuiApp.Do(() => cancel.PerformClick());
                }
            };

            GuiApp.DoubleClick("rtcw_beach");

            // Waits until the scan has actually ended, not just until the cancel flag is set,
            // before checking that the demo never reached Scanned.
            GuiApp.WaitFor(() => demo.IsState(DemoState.Canceled) && !demo.IsState(DemoState.Scanning));
            Assert.StartsWith("Parsing Snapshot 5 out of ", shown);
            Assert.False(demo.IsState(DemoState.Scanned));
            Assert.Equal(3, GuiApp.Row("rtcw_beach").ImageIndex);

            // A full parse of another recording after the cancel must still give complete counts
            // and a database row.
            var et = Parsed(folder, "etpro_supply");

            Assert.Equal(3, et.Players[0].Kills);
            Assert.Equal(1, et.Players[1].TeamKills);
            Assert.Equal(1, et.Players[3].SelfKills);
            Assert.Equal(8, et.FragMessages.Count);
            Assert.True(Manager.SQLManager.DemoExist(et));
            Assert.StartsWith("Parsed in:", GuiApp.Do(() => GuiApp.Find<Label>(Frame.pnlMainInfo, "lblDemoInfo").Text));
            // The player list row for =AX=Zeta must show the same three kills in its third column.
            var zeta = GuiApp.Do(() => GuiApp.Find<ListView>(Frame.pnlHomePanel, "themedListView1").Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "=AX=Zeta"));
            Assert.Equal("3", GuiApp.Do(() => zeta.SubItems[2].Text));
        }

        [InOrder]
        public void MessagesTabListsChatByTheFilterBoxes()
        {
            Parsed(Samples.Folder(), "etpro_supply");
            GuiApp.Tab("ctrMessagePanel");
            var panel = Frame.pnlMessagePanel;
            var chat = GuiApp.Find<TextBox>(panel, "txtChat");

            // With the default filters, client chat and server messages appear with a clock
            // prefix, while chat from the countdown is hidden.
            string all = GuiApp.Do(() => chat.Text);
            Assert.True(GuiApp.Do(() => panel.Visible));
            Assert.Contains("9:58 =AX=Zeta: push the gate, I cover", all);
            Assert.Contains("9:42 Axis have planted dynamite at the Depot Gate!", all);
            Assert.DoesNotContain("good luck all", all);

            // Turning off server messages removes the dynamite line, and turning off client
            // messages as well leaves the box empty.
            GuiApp.Do(() => GuiApp.Find<CheckBox>(panel, "chkServerMessage").Checked = false);
            Assert.DoesNotContain("dynamite", GuiApp.Do(() => chat.Text));
            GuiApp.Do(() => GuiApp.Find<CheckBox>(panel, "chkClientMessage").Checked = false);
            Assert.Equal("", GuiApp.Do(() => chat.Text));
            GuiApp.Do(() =>
            {
                GuiApp.Find<CheckBox>(panel, "chkClientMessage").Checked = true;
                GuiApp.Find<CheckBox>(panel, "chkRoundMessages").Checked = false;
            });
            // With the round-messages box unchecked, countdown chat appears, labelled "Countdown"
            // as GetCurrentMissionTime names that state.
            Assert.Contains("Countdown =AX=Zeta: good luck all", GuiApp.Do(() => chat.Text));
            GuiApp.Do(() =>
            {
                // Restores the default filters for any later use of this panel.
                GuiApp.Find<CheckBox>(panel, "chkServerMessage").Checked = true;
                GuiApp.Find<CheckBox>(panel, "chkRoundMessages").Checked = true;
            });
        }

        [InOrder]
        public void ObituariesListFragsSpreeAndCutAPreview()
        {
            // The game folder must exist before the preview, which writes its file under the
            // game's mod folder.
            string game = GameFolder(SupportedGame.ET, "etpro");
            Parsed(Samples.Folder(), "etpro_supply");
            GuiApp.Tab("ctrFragPanel");
            var panel = Frame.pnlFragPanel;
            var frags = GuiApp.Find<ListView>(panel, "lstFrags");

            Assert.Equal(8, GuiApp.Do(() => frags.Items.Count));
            Assert.Equal("[AL]Rook was killed by =AX=Zeta's MP40.", GuiApp.Do(() => frags.Items[0].SubItems[1].Text));
            // Selecting the first frag fills the spree list and the summary label for that frag's
            // attacker.
            GuiApp.Do(() => frags.Items[0].Selected = true);
            Assert.Equal(3, GuiApp.Do(() => GuiApp.Find<ListView>(panel, "lstSpree").Items.Count));
            Assert.Equal("3 kills by =AX=Zeta within 3.0 seconds", GuiApp.Do(() => GuiApp.Find<Label>(panel, "lblSpree").Text));

            GuiApp.Do(() => GuiApp.Find<Button>(panel, "btnPreviewSpree").PerformClick());

            // The preview is named spree_<start>-<end>_<recording>.dm_84, using the spree's time
            // range.
            string preview = Path.Combine(game, "etpro", "demos", "Ultraviolet", "spree_103000-114000_etpro_supply.dm_84");
            // The fake game folder has no game binary, so its error message marks the point where
            // the preview file has been written and the launch has failed.
            GuiApp.WaitFor(() => MessageBoxes.Saw("Could not find the Game Binary"));
            var snaps = File.ReadAllLines(preview).Where(l => l.StartsWith("snap ")).ToArray();
            // The snapshots written fall inside the 103000 to 114000 range given in the file name.
            Assert.Equal("snap 103500", snaps.First());
            Assert.Equal("snap 113000", snaps.Last());
            // Parsing the preview back yields exactly the three spree frags.
            Assert.Equal(3, Parsed(Path.GetDirectoryName(preview), Path.GetFileNameWithoutExtension(preview)).FragMessages.Count);
        }

        [InOrder]
        public void CutTabWritesTheCutWithTheCheckedFilters()
        {
            string game = GameFolder(SupportedGame.ET, "etpro");
            Parsed(Samples.Folder(), "etpro_supply");
            GuiApp.Tab("ctrCutPanel");
            var panel = Frame.pnlCutPanel;
            GuiApp.Do(() =>
            {
                // Cut type 0 and the 105000 to 130000 range with the chat and screen-shake removal
                // checked; launching is turned off so that no game start is attempted.
                panel.cmbType.SelectedIndex = 0;
                panel.txtStartTime.Text = "105000";
                panel.txtEndTime.Text = "130000";
                GuiApp.Find<CheckBox>(panel, "Remove_ChatMessages").Checked = true;
                GuiApp.Find<CheckBox>(panel, "Remove_ScreenShake").Checked = true;
                GuiApp.Find<CheckBox>(panel, "chkLaunchDemo").Checked = false;
            });
            // The etpro option group is shown because the recording was made with that mod.
            Assert.True(GuiApp.Do(() => GuiApp.Find<Control>(panel, "grpEtpro").Visible));

            GuiApp.Do(() => GuiApp.Find<Button>(panel, "btnCut").PerformClick());

            string cut = Path.Combine(game, "etpro", "demos", "Ultraviolet", "cut_105000-130000_etpro_supply.dm_84");
            // The file exists before writing is done, so the wait is for the last snapshot line,
            // followed by a short extra pause before the full read.
            GuiApp.WaitFor(() => File.Exists(cut) && File.ReadAllLines(cut).Any(l => l == "snap 130000"));
            Thread.Sleep(200);
            string[] lines = File.ReadAllLines(cut);
            Assert.Equal("snap 105000", lines.First(l => l.StartsWith("snap ")));
            // Removal drops every chat line and every "ent " line, while server print commands
            // (cpm) remain.
            Assert.DoesNotContain(lines, l => l.Contains("chat "));
            Assert.DoesNotContain(lines, l => l.StartsWith("ent "));
            Assert.Contains(lines, l => l.StartsWith("cmd ") && l.Contains("cpm \""));

            // The next recording's cut takes its own flags and the cut type chosen for it.
            game = GameFolder(SupportedGame.ET, "etpro");
            Parsed(Samples.Folder(), "etpro_supply");
            // No checkboxes are touched here, so chat must come through because the earlier
            // removal flags were not carried over.
            GuiApp.Do(() =>
            {
                panel.cmbType.SelectedIndex = 0;
                panel.txtStartTime.Text = "105000";
                panel.txtEndTime.Text = "130000";
                GuiApp.Find<Button>(panel, "btnCut").PerformClick();
            });

            cut = Path.Combine(game, "etpro", "demos", "Ultraviolet", "cut_105000-130000_etpro_supply.dm_84");
            GuiApp.WaitFor(() => File.Exists(cut) && File.ReadAllLines(cut).Any(l => l == "snap 130000"));
            Thread.Sleep(200);
            lines = File.ReadAllLines(cut);
            Assert.Equal("snap 105000", lines.First(l => l.StartsWith("snap ")));
            Assert.Contains(lines, l => l.Contains("chat "));

            // A cut that ends before its start writes nothing.
            GuiApp.Do(() =>
            {
                panel.txtStartTime.Text = "130000";
                panel.txtEndTime.Text = "105000";
                GuiApp.Find<Button>(panel, "btnCut").PerformClick();
            });
            // With the start after the end, no file with that name is created.
            Assert.False(File.Exists(Path.Combine(game, "etpro", "demos", "Ultraviolet", "cut_130000-105000_etpro_supply.dm_84")));
        }

        [InOrder]
        public void PlayStartsTheGameWithTheRecordingsMod()
        {
            string game = GameFolder(SupportedGame.ET, "etpro");
            string exe = Path.Combine(game, "ET.exe");
            // The fake ET.exe is a shell script that writes its arguments to started.txt; together
            // with chmod, this test needs a Unix-like host with sh.
            File.WriteAllText(exe, "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/started.txt\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + exe).WaitForExit();
            GuiApp.Open(Samples.Folder());
            GuiApp.Select("etpro_supply");

            GuiApp.Do(() => ((ToolStripMenuItem)GuiApp.Find<MenuStrip>(Frame.demoBrowser, "menuStrip").Items["demoToolStripMenuItem"]).DropDownItems["playToolStripMenuItem"].PerformClick());

            // Play passes the recording's mod to the game as +set fs_game etpro.
            Assert.Equal("+set fs_game etpro", File.ReadAllText(Path.Combine(game, "started.txt")).Trim());
        }

        static ToolStripItem Menu(string menu, string item)
        {
            return ((ToolStripMenuItem)GuiApp.Find<MenuStrip>(Frame.demoBrowser, "menuStrip").Items[menu]).DropDownItems[item];
        }

        [InOrder]
        public void SearchShowsTheRecordingsWithThatPlayer()
        {
            string folder = Samples.Folder();
            Parsed(folder, "etpro_supply");
            Parsed(folder, "q3_ctf_q3ctf1");
            GuiApp.Open(folder);

            // The search window's preset query has its PLAYER placeholder replaced with Viper,
            // runs, and is closed inside a single GuiApp.Do.
            GuiApp.Do(() => Menu("fileToolStripMenuItem", "searchToolStripMenuItem").PerformClick());
            var window = GuiApp.Do(() => Application.OpenForms.OfType<SearchWindow>().Single());
            GuiApp.Do(() =>
            {
                var presets = GuiApp.Find<ComboBox>(window, "cmbGame");
                presets.SelectedIndex = presets.Items.IndexOf("Find all demos where PLAYER was playing");
                var query = GuiApp.Find<TextBox>(window, "txtSearchQuery");
                query.Text = query.Text.Replace("PLAYER", "Viper");
                GuiApp.Find<Button>(window, "btnSearch").PerformClick();
                window.Close();
            });

            // Unlike the search box filter, the database search lists only matching recordings:
            // the subfolder row is gone.
            Assert.Equal(new[] { "Parent Directory", "q3_ctf_q3ctf1" }, GuiApp.Do(() => GuiApp.List.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
        }

        [InOrder]
        public void UpdateCheckOffersTheNewerVersion()
        {
            // Binding to port 0 makes the system pick a free port, which is released again so the
            // Python server can listen on it.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("python3", "UpdateServer/update_server.py " + port) { UseShellExecute = false });
            // http_proxy points at the local server, so the update check is answered by that
            // script.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
            try
            {
                // Gives the Python process time to start listening before the check runs.
                Thread.Sleep(1000);
                GuiApp.Do(() => Menu("helpToolStripMenuItem", "updateToolStripMenuItem").PerformClick());

                GuiApp.WaitFor(() => MessageBoxes.Saw("A newer version of Demodecoder has been released."));
                Assert.True(MessageBoxes.Saw("Stand-in release 2001"));
            }
            finally
            {
                // The server is killed even when the assertions fail, so no process outlives the
                // test.
                server.Kill();
            }
        }

        [InOrder]
        public void CloseRemembersTheFolderAndOffersToDeleteCopiedRecordings()
        {
            string folder = Samples.Folder();
            GuiApp.Open(folder);
            // A copy placed in the game's mod folder and added to WatchedDemos counts as a
            // recording copied into the game.
            string copy = Path.Combine(GameFolder(SupportedGame.ET, "etpro"), "etpro", "etpro_supply.dm_84");
            File.Copy(Path.Combine(folder, "etpro_supply.dm_84"), copy);
            GUIManager.WatchedDemos.Add(new FileInfo(copy));
            // The preset Yes answers the delete prompt that quitting raises for the copied
            // recordings.
            MessageBoxes.Answer = DialogResult.Yes;

            GuiApp.Do(() => Menu("fileToolStripMenuItem", "quitToolStripMenuItem").PerformClick());

            Assert.True(MessageBoxes.Saw("The following demos have been copied into your Game's demo folder!"));
            Assert.False(File.Exists(copy));
            Assert.True(Frame.IsDisposed || !Frame.Visible);
            // Quitting stores the open folder under LastDirectory; reading a value that does not
            // exist returns -1 from GetFloatValue.
            Assert.Equal(folder, new RegistryManager(@"Software\Ultraviolet\DemoParser", Registry.CurrentUser).GetStringValue("LastDirectory"));
            Assert.Equal(-1f, new RegistryManager(@"Software\Ultraviolet\DemoParser", Registry.CurrentUser).GetFloatValue("NoSuchValue"));
        }
    }
}
