/*
 * Main form that scans one folder of demo files and hands new ones to the parser manager. On load
 * it builds the log writer that feeds txtLog, the sql and parser managers that report through
 * WriteLine, and a BackgroundWorker. The start button runs ParseDemos on that worker so the form
 * stays responsive. ParseDemos hashes each supported file, skips files that sql already holds or
 * that the manager refuses, parses the rest and logs a summary line. Because the work runs off the
 * UI thread, each control update goes through a helper that calls itself again on the UI thread
 * via Invoke. Closing is refused while SQLManager reports an insert in progress.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Jalrivo.Gaming.Decoder;

namespace Jalrivo.DemoDecoder {
    public delegate void UpdateProgressbarDelegate(int max);
    public delegate void UpdateTextBoxDelegate(string msg, bool error);

    public partial class MainWindow : Form {
        SQLManager sql;
        ParserManager manager;

        private LogWriter LogWriter { get; set; }

        BackgroundWorker FileWorker = new BackgroundWorker();

        /// <summary>
        /// The default scan folder is the parent of the executable's folder, and
        /// btnSearchFolder_Click replaces it. Parent is null at a drive root, which Form1_Load
        /// treats as an invalid path and ends the process.
        /// </summary>
        DirectoryInfo _currentDirectory = new DirectoryInfo(Application.StartupPath).Parent;

        OperatingSystem os = new OperatingSystem();
        public MainWindow() {
            InitializeComponent();
            Load += new EventHandler(Form1_Load);
            Closing += new CancelEventHandler(MainWindow_Closing);
        }

        void Form1_Load(object sender, EventArgs e) {
            // The log writer is created first so later WriteLine calls from the managers have a
            // target; txtLog.AppendText is its callback, so every log line also appears in the
            // form.
            LogWriter = new LogWriter(new FileInfo(Path.Combine(Application.StartupPath, "log.txt")), txtLog.AppendText);

            if (_currentDirectory == null || !_currentDirectory.Exists) {
                MessageBox.Show("NO VALID PATH GIVEN");
                Environment.Exit(1);
            }

            sql = new SQLManager(WriteLine);
            manager = new ParserManager(WriteLine, sql);
            manager.CutterRunning = false;

            FileWorker.WorkerSupportsCancellation = true;
            FileWorker.DoWork += new DoWorkEventHandler(FileWorker_DoWork);
            FileWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(FileWorker_RunWorkerCompleted);

            cmbDropdown.SelectedIndex = 0;

            WriteLine("", false);
            WriteLine("Setting Scanpath to: " + _currentDirectory.FullName, false);
            WriteLine("", false);

            txtPath.UpdateCueText();
        }

        /// <summary>
        /// Cancelling keeps the form open during an insert; otherwise the log file is closed and
        /// the sql manager disposed.
        /// </summary>
        void MainWindow_Closing(object sender, CancelEventArgs e) {
            if (SQLManager.IsInserting) {
                MessageBox.Show("Please wait until the Database Operation finished");
                e.Cancel = true;
                return;
            }
            if (LogWriter != null) {
                LogWriter.Dispose();
                LogWriter = null;
            }

            sql.Dispose();
            sql = null;
            manager = null;
            _currentDirectory = null;
            FileWorker = null;
        }

        /// <summary>
        /// Runs on the worker thread. The folder's files are read once; a read failure or an empty
        /// folder is reported and ends the run. The overall bar's maximum is the file count and
        /// each loop branch calls PerformStep once, so with 4 files where one is unsupported and
        /// one is already cached, two are parsed and the bar still ends at 4 of 4.
        /// </summary>
        void ParseDemos() {
            int amount = 0;

            FileInfo[] files;
            try {
                files = _currentDirectory.GetFiles();
            } catch (Exception ex) {
                UpdateTextBox(ex.Message, true);
                return;
            }

            amount = files.Length;

            if (amount == 0) {
                UpdateTextBox("Nothing to parse found!", true);
                return;
            }

            // amount counts every file in the folder, including ones later skipped; the plural "s"
            // is left off only when amount is 1.
            UpdateInfoText(String.Format("Found approx! {0} Demo{1}", amount, amount == 1 ? String.Empty : "s"), false);
            InitProgressBar(amount);

            foreach (FileInfo file in files) {
                IDemo demo = new Demo(file.FullName);

                if (!demo.IsSupported) {
                    WriteLine("skipping " + demo.DemoFullPath + " -> not supported", false);
                    demo = null;
                    PerformStep();
                    continue;
                }

                // The hash is computed before the cache check, so the demo passed to sql.DemoExist
                // already carries it.
                demo.MD5Hash = Library.ComputeMD5Hash(demo.DemoFullPath);

                if (sql.DemoExist(demo)) {
                    WriteLine("skipping " + demo.DemoFullPath + " -> already cached", false);
                    PerformStep();
                    continue;
                }

                if (!manager.CanParse(demo, ScanType.FullParse)) {
                    PerformStep();
                    continue;
                }

                ScanObject obj = new ScanObject(demo, ScanType.FullParse);
                // The handler is attached only while ParseDemo runs, so progress events move the
                // current-demo bar for this demo alone, and the bar is reset to 0 afterwards.
                demo.ProgressChanged += new ProgressChangedHandler(d_ProgressChanged);
                Write(String.Format("[Parsing {0}]", demo.DemoName + demo.DemoExtension), false);
                manager.ParseDemo(obj);
                demo.ProgressChanged -= new ProgressChangedHandler(d_ProgressChanged);
                UpdateCurrentDemoProgressBar(0);

                // Together with the earlier Write call this finishes one log line, such as
                // "[Parsing x.dm] - [...]". ContainsKey guards the Players lookup and falls back
                // to "unknown".
                WriteLine(String.Format(" - [{0}] - [{1} Player{2}] - [{3}] - [{4}] - [{5}]",
                    demo.ScanTime, demo.PlayerCount, demo.PlayerCount == 1 ? String.Empty : "s", demo.ServerCleanName, demo.ServerMap, demo.Players.ContainsKey(demo.ClientNumber) ? demo.Players[demo.ClientNumber].CleanName : "unknown"), false);
                // The scan object is released and a garbage collection forced after each parsed
                // demo, before the next file starts.
                obj.Dispose();
                obj = null;
                demo = null;
                GC.Collect();
                PerformStep();
            }
        }

        void d_ProgressChanged(IDemo demo, int percent) {
            UpdateCurrentDemoProgressBar(percent);
        }

        void FileWorker_DoWork(object sender, DoWorkEventArgs e) {
            WriteLine("", false);
            WriteLine("#--------------------------------------------------------------", false);
            WriteLine("# Processing Files", false);
            WriteLine("#--------------------------------------------------------------", false);
            WriteLine("", false);
            ParseDemos();
        }

        /// <summary>
        /// Runs on the UI thread after ParseDemos returns or throws; an exception from the worker
        /// arrives in e.Error and is logged as an error before the message box shows it.
        /// </summary>
        void FileWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Error != null) {
                WriteLine(e.Error.Message, true);
            }
            MessageBox.Show(e.Error == null ? "All done" : e.Error.Message);
        }

        #region GUI Updates

        /// <summary>
        /// When called from the worker, the method calls itself again on the UI thread and returns;
        /// Invoke blocks the worker until the step is applied. The helpers below use the same
        /// pattern.
        /// </summary>
        private void PerformStep() {
            if (prgOverallProgress.InvokeRequired) {
                prgOverallProgress.Invoke(new MethodInvoker(PerformStep));
                return;
            }

            prgOverallProgress.PerformStep();
            Console.WriteLine(prgOverallProgress.Value);
        }

        /// <summary>
        /// A step of 1 with Maximum equal to the file count makes each PerformStep advance the bar
        /// by one file.
        /// </summary>
        private void InitProgressBar(int max) {
            if (prgOverallProgress.InvokeRequired) {
                prgOverallProgress.Invoke(new UpdateProgressbarDelegate(InitProgressBar), max);
                return;
            }

            prgOverallProgress.Minimum = 0;
            prgOverallProgress.Maximum = max;
            prgOverallProgress.Value = 0;
            prgOverallProgress.Step = 1;
        }

        /// <summary>
        /// Marshalling is needed because LogWriter calls txtLog.AppendText, which must run on the
        /// UI thread.
        /// </summary>
        private void UpdateTextBox(string message, bool error) {
            if (txtLog.InvokeRequired) {
                txtLog.Invoke(new UpdateTextBoxDelegate(UpdateTextBox), message, error);
                return;
            }
            LogWriter.WriteLine(message, error);
        }

        /// <summary>
        /// Writes without a newline, so a following WriteLine can finish the same log line.
        /// </summary>
        private void UpdateTextBox2(string message, bool error) {
            if (txtLog.InvokeRequired) {
                txtLog.Invoke(new UpdateTextBoxDelegate(UpdateTextBox2), message, error);
                return;
            }
            LogWriter.Write(message, error);
        }

        private void UpdateInfoText(string message, bool error) {
            if (lblDemoInfo.InvokeRequired) {
                lblDemoInfo.Invoke(new UpdateTextBoxDelegate(UpdateInfoText), message, false);
                return;
            }
            lblDemoInfo.Text = message;
        }

        /// <summary>
        /// percent is assigned directly to Value, so it must lie between 0 and 100; ProgressBar
        /// throws outside Minimum..Maximum.
        /// </summary>
        private void UpdateCurrentDemoProgressBar(int percent) {
            if (prgCurrentDemoProgress.InvokeRequired) {
                prgCurrentDemoProgress.Invoke(new UpdateProgressbarDelegate(UpdateCurrentDemoProgressBar), percent);
                return;
            }
            prgCurrentDemoProgress.Minimum = 0;
            prgCurrentDemoProgress.Maximum = 100;
            prgCurrentDemoProgress.Value = percent;
        }
        #endregion GUI Updates

        private void cmbDropdown_SelectedIndexChanged(object sender, EventArgs e) {
            switch (cmbDropdown.SelectedIndex) {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    break;
            }
        }

        /// <summary>
        /// Passed to both managers as their report callback, so it may be called from the worker
        /// thread; UpdateTextBox handles the switch to the UI thread.
        /// </summary>
        private void WriteLine(string message, bool isError) {
            UpdateTextBox(message, isError);
        }

        private void Write(string message, bool isError) {
            UpdateTextBox2(message, isError);
        }

        private void btnSearchFolder_Click(object sender, EventArgs e) {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "Find folder with supported Demos";

            if (fbd.ShowDialog() == DialogResult.OK) {
                // The new folder takes effect only on the next run; a run already under way keeps
                // the file list it has read.
                _currentDirectory = new DirectoryInfo(fbd.SelectedPath);
                txtPath.Text = _currentDirectory.FullName;
                WriteLine("Setting Scanpath to: " + _currentDirectory.FullName, false);
            }
        }

        private void btnStart_Click(object sender, EventArgs e) {
            // Clicks are ignored while a run is under way, because RunWorkerAsync throws when the
            // worker is busy.
            if (FileWorker.IsBusy) {
                return;
            }

            FileWorker.RunWorkerAsync();
        }
    }
}
