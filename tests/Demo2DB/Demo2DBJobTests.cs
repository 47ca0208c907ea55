/*
 * Runs the real program end to end. The program's entry point starts on its own STA thread, the
 * test waits for the main window, then points the scan folder at fresh sample copies through
 * reflection and clicks Start twice. The first click should parse each recording and skip
 * notes.txt; the second should skip every recording as already cached. A third scan, run while one
 * recording is locked, must end on a sharing-violation error. The results are read from the log
 * text box, log.txt, the progress bar and the captured message boxes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Jalrivo.DemoDecoder;
using Xunit;

namespace Jalrivo.Tests
{
    /// <summary>
    /// TempFolder deletes Samples.Temp, with every sample copy, once these tests are done.
    /// </summary>
    public class Demo2DBJobTests : IClassFixture<TempFolder>
    {
        [Fact]
        public void StartStoresEachSupportedRecordingOnceAndSkipsCachedOnes()
        {
            string folder = Samples.Folder();
            // Answering starts before the window exists, so no message box can block the UI
            // thread.
            MessageBoxes.StartAnswering();
            var ui = new Thread(() => typeof(MainWindow).Assembly.EntryPoint.Invoke(null, null));
            // WinForms needs a single-threaded apartment; a background thread does not keep the
            // test process alive.
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            MainWindow window = null;
            // Polls for up to 200 × 100 ms = 20 s until a MainWindow has a handle, which Invoke
            // needs.
            for (int i = 0; i < 200 && window == null; i++, Thread.Sleep(100))
                window = Application.OpenForms.OfType<MainWindow>().FirstOrDefault(w => w.IsHandleCreated);
            // The text box belongs to the UI thread, so its text is read through Invoke.
            Func<string> log = () => (string)window.Invoke((Func<string>)(() => window.Controls.Find("txtLog", true).Single().Text));
            for (int i = 0; i < 100 && !log().Contains("Setting Scanpath to"); i++)
                Thread.Sleep(100);
            Assert.Contains("System Information:", log());
            // The folder the "..." button's dialog would set.
            window.Invoke((Action)(() => typeof(MainWindow).GetField("_currentDirectory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, new DirectoryInfo(folder))));
            var start = (Button)window.Controls.Find("btnStart", true).Single();

            window.Invoke((Action)(() => start.PerformClick()));
            // The first scan counts as finished when an "All done" box has been captured, after 20
            // s at most.
            for (int i = 0; i < 200 && !MessageBoxes.Saw("All done"); i++)
                Thread.Sleep(100);
            // Any box that appears beyond this count marks the end of the second scan.
            int done = MessageBoxes.Seen.Count;
            window.Invoke((Action)(() => start.PerformClick()));
            for (int i = 0; i < 200 && MessageBoxes.Seen.Count == done; i++)
                Thread.Sleep(100);

            string text = log();
            Assert.Contains("skipping " + Path.Combine(folder, "notes.txt") + " -> not supported", text);
            Assert.Contains("[Parsing etpro_supply.dm_84] - [", text);
            Assert.Contains(" - [8 Players] - [=AX= vs [AL] Cup Server] - [supply] - [=AX=Zeta]", text);
            Assert.Contains(" - [6 Players] - [=RD= vs <BL> CTF Night] - [q3ctf1] - [=RD=Viper]", text);
            foreach (string sample in Directory.GetFiles(folder).Where(f => !f.EndsWith(".txt")))
            {
                // Each recording appears in exactly one parse line across both scans, so the
                // second scan parsed none of them.
                Assert.Single(text.Split('\n'), l => l.StartsWith("[Parsing " + Path.GetFileName(sample) + "]"));
                Assert.Contains("skipping " + sample + " -> already cached", text);
            }
            // With integer division, Value * 100 / 6 is 100 only when Value is 6 (7 would give
            // 116).
            Assert.Equal(100, (int)window.Invoke((Func<int>)(() => ((ProgressBar)window.Controls.Find("prgOverallProgress", true).Single()).Value * 100 / 6)));
            Assert.Contains(" - [8 Players] - [=AX= vs [AL] Cup Server] - [supply] - [=AX=Zeta]", File.ReadAllText(Path.Combine(Application.StartupPath, "log.txt")));

            // A recording the game still holds open stops the scan with its error, not with "All done".
            string held = Path.Combine(Samples.Folder(), "etpro_supply.dm_84");
            // Samples.Folder makes new copies, so this folder's recordings are not yet cached and
            // the scan really opens the held file.
            window.Invoke((Action)(() => typeof(MainWindow).GetField("_currentDirectory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, new DirectoryInfo(Path.GetDirectoryName(held)))));
            done = MessageBoxes.Seen.Count;
            // FileShare.None makes any other open of the file fail while this stream lives.
            using (new FileStream(held, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                window.Invoke((Action)(() => start.PerformClick()));
                for (int i = 0; i < 200 && MessageBoxes.Seen.Count == done; i++)
                    Thread.Sleep(100);
            }
            // The last captured box, not "All done", must carry the sharing error.
            Assert.Contains("Sharing violation", MessageBoxes.Seen.Last());
            Assert.Contains("ERROR: Sharing violation", log());
        }
    }
}
