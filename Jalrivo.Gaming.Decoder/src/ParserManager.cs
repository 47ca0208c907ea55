/*
 * Coordinates work on demos. Callers queue full parses and cuts, which two background workers
 * drain on their own threads, while header parsing, frame counting, analysis and duration queries
 * run synchronously on the calling thread. Every path ends in ParseDemo, which switches on the
 * ScanObject's ScanType and calls the native DecoderLibWrapper, a per-game parser or exporter, or
 * the SQL cache. CanParse gates the queued operations by demo state and by whether the matching
 * worker is running. Static events report when parsing and cutting start and finish, and WriteLine
 * routes messages, including those from the native library, to PrintFunction or the console.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace Jalrivo.Gaming.Decoder
{
    public class ParserManager
    {
        /* Events */
        public static event DemoCutHandler FinishedDemoCut;
        /// <summary>
        /// StartDemoCut fires in CutDemo before the demo is queued, and FinishedDemoCut fires in
        /// ParseDemo on the cut worker's thread after the exporter returns. StartDemoParsing fires
        /// when a full parse is queued.
        /// </summary>
        public static event DemoParsedHandler StartDemoCut;
        public static event DemoParsedHandler StartDemoParsing;
        /// <summary>
        /// Fires from ParseDemo on the scan worker's thread, once the data has been loaded from the
        /// cache or parsed.
        /// </summary>
        public static event DemoParsedHandler FinishedDemoParsing;

        /* Global Functions */
        public static PrintMessageHandler PrintFunction { get; set; }
        /// <summary>
        /// Optional. When it is null, LoadCachedData reports no cache, parse results are not stored
        /// and CleanDemo skips the cache deletion.
        /// </summary>
        private SQLManager SQLManager { get; set; }

        /* Private Backgroundworkers and Queues */
        private BackgroundWorker CutWorker { get; set; }
        /// <summary>
        /// Guarded by locking the queue itself, both in Dequeue and at each enqueue site.
        /// </summary>
        private Queue<ScanObject> CutQueue { get; set; }
        private BackgroundWorker ScanWorker { get; set; }
        private Queue<ScanObject> ScanQueue { get; set; }

        /// <summary>
        /// Milliseconds an idle worker sleeps between queue checks. It is static, so all instances
        /// share it, and each constructor resets it to 200.
        /// </summary>
        public static int Worker_SleepTime { get; set; }

        /// <summary>
        /// The getter reports whether the scan loop is still executing. After it is set to false,
        /// it stays true until the loop sees CancellationPending, which can take up to one sleep
        /// interval plus the current ParseDemo call. Setting true restarts a stopped worker, and
        /// setting the current value again does nothing.
        /// </summary>
        public bool DecoderRunning
        {
            get { return ScanWorker.IsBusy; }
            set
            {
                if (value && !ScanWorker.IsBusy)
                    ScanWorker.RunWorkerAsync();
                else if (!value && ScanWorker.IsBusy)
                    ScanWorker.CancelAsync();
            }
        }
        /// <summary>
        /// Uses the same start and cancel rules as DecoderRunning, applied to the cut worker.
        /// </summary>
        public bool CutterRunning
        {
            get { return CutWorker.IsBusy; }
            set
            {
                if (value && !CutWorker.IsBusy)
                    CutWorker.RunWorkerAsync();
                else if (!value && CutWorker.IsBusy)
                    CutWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Both workers start at once, before the native print callback and the Huffman table are
        /// set up below, though both queues start empty. PrintFunction is static, so the print
        /// function of the most recently constructed manager is used by all instances.
        /// </summary>
        public ParserManager(PrintMessageHandler printFunction, SQLManager sql)
        {
            SQLManager = sql;
            PrintFunction = printFunction;
            Worker_SleepTime = 200;
            ScanQueue = new Queue<ScanObject>();
            ScanWorker = new BackgroundWorker();
            ScanWorker.WorkerSupportsCancellation = true;
            ScanWorker.DoWork += new DoWorkEventHandler(ScanDemos);
            ScanWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ScanDemosCompleted);
            ScanWorker.RunWorkerAsync();

            CutQueue = new Queue<ScanObject>();
            CutWorker = new BackgroundWorker();
            CutWorker.WorkerSupportsCancellation = true;
            CutWorker.DoWork += new DoWorkEventHandler(CutDemos);
            CutWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CutDemosCompleted);
            CutWorker.RunWorkerAsync();

            WriteLine("Starting Parser " + VERSION, false);
            InitNativeLibrary();
            InitHuffmanCompression();
        }

        /* Private Helpers */
        private ScanObject Dequeue(Queue<ScanObject> queue)
        {
            // Callers check Count without taking the lock, and the lock only orders this dequeue
            // against concurrent enqueues.
            lock (queue)
                return queue.Dequeue();
        }

        #region "Async Frunctions - Scan"

        /// <summary>
        /// Drains whatever is already queued, then polls every Worker_SleepTime ms until
        /// cancellation is requested. A break on cancellation leaves only the inner drain loop; the
        /// outer while then sees CancellationPending and ends, and any remaining items stay queued.
        /// </summary>
        private void ScanDemos(object sender, DoWorkEventArgs e)
        {
            WriteLine("Scan Thread started", false);
            while (ScanQueue.Count > 0)
            {
                ParseDemo(Dequeue(ScanQueue));
                if (ScanWorker.CancellationPending)
                    break;
            }
            while (!ScanWorker.CancellationPending)
            {
                Thread.Sleep(Worker_SleepTime);
                while (ScanQueue.Count > 0)
                {
                    ParseDemo(Dequeue(ScanQueue));
                    if (ScanWorker.CancellationPending)
                        break;
                }
            }
        }

        /// <summary>
        /// An exception thrown by ParseDemo ends the loop and arrives here as e.Error. The worker
        /// is then started again, so later scans continue, while the demo that failed has already
        /// been dequeued and is not queued again.
        /// </summary>
        private void ScanDemosCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ScanWorker.RunWorkerAsync();
                WriteLine("Scan Thread restarted after an error: " + e.Error.Message, true);
                return;
            }
            WriteLine("Scan Thread finished gracefully", false);
            // This is reached after cancellation, when items that were queued but not yet parsed
            // remain in ScanQueue.
            if (ScanQueue.Count != 0)
                WriteLine("EXITING WITH NON EMPTY QUEUE", true);
        }
        #endregion

        #region "Async Frunctions - Cut"
        /// <summary>
        /// Runs the same drain-then-poll loop as ScanDemos, over CutQueue.
        /// </summary>
        private void CutDemos(object sender, DoWorkEventArgs e)
        {
            WriteLine("Cut Thread started", false);
            while (CutQueue.Count > 0)
            {
                ParseDemo(Dequeue(CutQueue));
                if (CutWorker.CancellationPending)
                    break;
            }
            while (!CutWorker.CancellationPending)
            {
                Thread.Sleep(Worker_SleepTime);
                while (CutQueue.Count > 0)
                {
                    ParseDemo(Dequeue(CutQueue));
                    if (CutWorker.CancellationPending)
                        break;
                }
            }
        }
        /// <summary>
        /// Restarts the cut worker on error as ScanDemosCompleted does, but does not report items
        /// left in the queue.
        /// </summary>
        private void CutDemosCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                CutWorker.RunWorkerAsync();
                WriteLine("Cut Thread restarted after an error: " + e.Error.Message, true);
                return;
            }
            WriteLine("Cut Thread finished gracefully", false);
        }
        #endregion

        /* Public API */

        /* Async Demo Cut Functions */
        public void CutDemo(IDemo demo)
        {
            // CanParse only logs a rejected demo; nothing is queued and no event fires.
            if (CanParse(demo, ScanType.Cut) == false)
                return;
            if (StartDemoCut != null)
                StartDemoCut(demo);
            // CurrentState is given back the value read before SetDemoState, undoing any change
            // SetDemoState made to it. ParseDemo later saves and restores this same state around
            // the cut.
            DemoState temp = demo.CurrentState;
            demo.SetDemoState(DemoState.Queued);
            demo.CurrentState = temp;
            lock (CutQueue)
                CutQueue.Enqueue(new ScanObject(demo, ScanType.Cut));
        }
        /// <summary>
        /// Each demo passes through CutDemo on its own, so rejected demos are skipped while the
        /// rest are still queued.
        /// </summary>
        public void CutDemo(List<IDemo> demos)
        {
            foreach (IDemo demo in demos)
            {
                CutDemo(demo);
            }
        }

        /// <summary>
        /// Resets a demo to its header-only form. It removes the cache entry, zeroes every player's
        /// statistics and turns the popup flags back on, and empties the chat and frag lists. It
        /// also closes any open export stream and replaces the export settings, then parses the
        /// header again and sets the frame to 0 and the state to IsKnown.
        /// </summary>
        public void CleanDemo(IDemo demo)
        {
            if (SQLManager != null)
            {
                SQLManager.DeleteFromCache(demo);
            }
            if (demo.Players != null && demo.Players.Count > 0)
            {
                foreach (IPlayer player in demo.Players.Values)
                {
                    player.DamageGiven = 0;
                    player.DamageTaken = 0;
                    player.Deaths = 0;
                    player.Efficiency = 0;
                    player.Gibs = 0;
                    player.Kills = 0;
                    player.ReplacedName = string.Empty;
                    player.ReplaceName = false;
                    player.Score = 0;
                    player.SelfKills = 0;
                    player.ShowPopups = true;
                    player.ShowSelfkills = true;
                    player.ShowTeamkills = true;
                    player.TeamDamage = 0;
                    player.TeamKills = 0;
                }
            }
            if (demo.ChatList != null && demo.ChatList.Count > 0)
            {
                IServerCommand[] commands = new IServerCommand[demo.ChatList.Values.Count];
                demo.ChatList.Values.CopyTo(commands, 0);
                demo.ChatList.Clear();
                demo.ChatList = null;
                demo.ChatList = new Dictionary<int, IServerCommand>();
                for (int i = 0; i < commands.Length; i++)
                {
                    commands[i] = null;
                }
                commands = null;
            }
            if (demo.ExportSettings != null)
            {
                if (demo.ExportSettings.Stream != null)
                {
                    // The writer is closed before the settings object is replaced, so the
                    // underlying output stream is released.
                    demo.ExportSettings.Stream.Close();
                    demo.ExportSettings.Stream = null;
                }
                demo.ExportSettings = null;
                demo.ExportSettings = new ExportSettings();
            }
            if (demo.ServerConfig != null)
                demo.ServerConfig.Clear();
            if (demo.FragMessages != null)
            {
                demo.FragMessages.Clear();
                demo.FragMessages = null;
                demo.FragMessages = new List<IPopupEvent>();
            }
            if (demo.ServerConfig != null)
                demo.ServerConfig.Clear();
            // ParseDemoHeader returns without parsing when the demo already has the IsKnown state,
            // so the header is read again only when that state is not set.
            ParseDemoHeader(demo);
            demo.CurrentFrame = 0;
            demo.CurrentState = DemoState.IsKnown;
        }

        /* Async Demo Parsing Functions */
        public void FullParseDemo(IDemo demo)
        {
            // Unlike CutDemo, this sets the Queued state without restoring CurrentState, and
            // StartDemoParsing fires after that state is set.
            if (CanParse(demo, ScanType.FullParse) == false)
                return;
            demo.SetDemoState(DemoState.Queued);

            if (StartDemoParsing != null)
                StartDemoParsing(demo);
            lock (ScanQueue)
                ScanQueue.Enqueue(new ScanObject(demo, ScanType.FullParse));
        }
        public void FullParseDemo(List<IDemo> demos)
        {
            foreach (IDemo demo in demos)
            {
                FullParseDemo(demo);
            }
        }

        public void FullReParseDemo(IDemo demo)
        {
            // CleanDemo runs before CanParse, so the demo is reset and its cache entry deleted
            // even if the parse is then rejected.
            CleanDemo(demo);
            if (CanParse(demo, ScanType.FullParse) == false)
                return;
            demo.SetDemoState(DemoState.Queued);

            if (StartDemoParsing != null)
                StartDemoParsing(demo);
            lock (ScanQueue)
                ScanQueue.Enqueue(new ScanObject(demo, ScanType.FullParse));
        }
        public void FullReParseDemo(List<IDemo> demos)
        {
            foreach (IDemo demo in demos)
            {
                FullReParseDemo(demo);
            }
        }

        /* Sync Static Parsing Functions */
        public void ParseDemoHeader(IDemo demo)
        {
            // Prevents the header from being parsed twice; only a warning is logged.
            if (demo.IsState(DemoState.IsKnown))
            {
                WriteLine("Warning! ParseDemoHeader called on an already header parsed Demo!", false);
                return;
            }
            // Runs synchronously on the caller's thread, without going through a queue.
            ParseDemo(new ScanObject(demo, ScanType.ParseHeader));
        }
        public void ParseDemoHeader(List<IDemo> demos)
        {
            foreach (IDemo demo in demos)
            {
                ParseDemoHeader(demo);
            }
        }

        public void GetDemoFrameCount(IDemo demo)
        {
            // Synchronous, and it writes only FrameCount; the current count is passed in as the
            // starting value of the ref argument.
            ParseDemo(new ScanObject(demo, ScanType.GetFrameCount));
        }
        public void GetDemoFrameCount(List<IDemo> demos)
        {
            foreach (IDemo demo in demos)
            {
                GetDemoFrameCount(demo);
            }
        }

        /* Replaces GetDemoFrameCount */
        public void AnalyseDemo(IDemo demo)
        {
            // Synchronous; one native AnalyseDemo call fills both FrameCount and DemoLength.
            ParseDemo(new ScanObject(demo, ScanType.Analyse));
        }
        public void AnalyseDemo(List<IDemo> demos)
        {
            foreach (IDemo demo in demos)
            {
                AnalyseDemo(demo);
            }
        }

        public void GetExactDuration(IDemo demo)
        {
            // Synchronous; the native call returns a duration in milliseconds, which is stored in
            // DemoLength as a formatted string.
            ParseDemo(new ScanObject(demo, ScanType.FrameSum));
        }
        public void GetExactDuration(List<IDemo> demos)
        {
            foreach (IDemo demo in demos)
            {
                GetExactDuration(demo);
            }
        }

        /// <summary>
        /// Runs one ScanObject to completion on the current thread. That is a worker thread for Cut
        /// and FullParse and the caller's thread for every other type. Exceptions are not caught
        /// here; on a worker they reach the matching completed handler.
        /// </summary>
        public void ParseDemo(ScanObject obj)
        {
            switch (obj.type)
            {
                case ScanType.GetFrameCount:
                    {
                        int framecount = obj.demo.FrameCount;
                        int duration = 0;
                        DecoderLibWrapper.AnalyseDemo(obj.demo.DemoFullPath, ref framecount, ref duration);
                        obj.demo.FrameCount = framecount;
                        break;
                    }
                case ScanType.FrameSum:
                    {
                        int duration = 0;
                        DecoderLibWrapper.GetExactDemoDuration(obj.demo.DemoFullPath, ref duration, obj.demo.DemoType);
                        obj.demo.DemoLength = Library.MsecToTimestring(duration);
                        break;
                    }
                case ScanType.Analyse:
                    {
                        int framecount = obj.demo.FrameCount;
                        int duration = 0;
                        DecoderLibWrapper.AnalyseDemo(obj.demo.DemoFullPath, ref framecount, ref duration);
                        obj.demo.DemoLength = Library.MsecToTimestring(duration);
                        obj.demo.FrameCount = framecount;
                        break;
                    }
                case ScanType.Cut:
                    {
                        // The state and the LaunchAfterCut flag are read before Cutting is set.
                        // The flag is passed to FinishedDemoCut, and the state is restored
                        // afterwards.
                        DemoState state = obj.demo.CurrentState;
                        bool scan = obj.demo.IsState(DemoState.LaunchAfterCut);
                        obj.demo.SetDemoState(DemoState.Cutting);
                        // Only ET and Q3 demos have an exporter. For any other type nothing is
                        // written, but the finish event, state restore and progress report still
                        // run.
                        if (obj.demo.DemoType == SupportedGame.ET)
                            using (var exporter = new ETExporter(obj.demo))
                            {
                                exporter.CutDemo();
                            }
                        else if (obj.demo.DemoType == SupportedGame.Q3)
                            using (var exporter = new Q3Exporter(obj.demo))
                            {
                                exporter.CutDemo();
                            }
                        if (FinishedDemoCut != null)
                            FinishedDemoCut(obj.demo, scan);
                        obj.demo.CurrentState = state;
                        obj.demo.SetDemoState(DemoState.LaunchAfterCut, true);
                        obj.demo.ReportProgress(100);
                        if (obj.demo.ListViewItem != null)
                            obj.demo.ListViewItem.DoUpdate();
                        System.GC.Collect();
                        break;
                    }
                case ScanType.FullParse:
                    {
                        obj.demo.SetDemoState(DemoState.Scanning);

                        // The frame count is read from the file only when it is unknown (0), and
                        // this happens before the cache lookup.
                        if (obj.demo.FrameCount == 0)
                        {
                            int framecount = obj.demo.FrameCount;
                            int duration = 0;
                            DecoderLibWrapper.AnalyseDemo(obj.demo.DemoFullPath, ref framecount, ref duration);
                            obj.demo.FrameCount = framecount;
                        }

                        // On a cache hit the game parser is skipped, but team info is still
                        // rebuilt from the loaded data. FinishedDemoParsing fires before the state
                        // becomes Scanned, the reverse of the order on the parse path below.
                        if (LoadCachedData(obj.demo) == true)
                        {
                            new TeamInfo(obj.demo).Parse();
                            if (FinishedDemoParsing != null)
                                FinishedDemoParsing(obj.demo);
                            obj.demo.SetDemoState(DemoState.Scanned);
                            obj.demo.CurrentFrame = 0;
                        }
                        else
                        {
                            // Four game types have a parser. Any other type still reaches TeamInfo
                            // and is marked Scanned and stored without being parsed.
                            if (obj.demo.DemoType == SupportedGame.ET)
                                using (var parser = new ETParser(obj.demo))
                                {
                                    parser.ParseDemo();
                                }
                            else if (obj.demo.DemoType == SupportedGame.Q3)
                                using (var parser = new Q3Parser(obj.demo))
                                {
                                    parser.ParseDemo();
                                }
                            else if (obj.demo.DemoType == SupportedGame.RTCW)
                                using (var parser = new RTCWParser(obj.demo))
                                {
                                    parser.ParseDemo();
                                }
                            else if (obj.demo.DemoType == SupportedGame.QL)
                                using (var parser = new QLParser(obj.demo))
                                {
                                    parser.ParseDemo();
                                }
                            new TeamInfo(obj.demo).Parse();
                            obj.demo.SetDemoState(DemoState.Scanned);
                            obj.demo.CurrentFrame = 0;

                            // Results are saved to the cache before listeners are told that the
                            // parse finished.
                            if (SQLManager != null)
                            {
                                SQLManager.Demo2DB(obj.demo);
                            }
                            if (FinishedDemoParsing != null)
                                FinishedDemoParsing(obj.demo);
                            System.GC.Collect();
                        }
                        break;
                    }
                case ScanType.ParseHeader:
                    // Header parsing also builds team info and marks the demo IsKnown.
                    using (var parser = new DemoHeader(obj.demo))
                    {
                        parser.Parse();
                    }
                    new TeamInfo(obj.demo).Parse();
                    obj.demo.SetDemoState(DemoState.IsKnown);
                    break;
            }
            // The ScanObject is disposed after every case, including a type that matches no case.
            obj.Dispose();
            obj = null;
        }

        /// <summary>
        /// Returns true only when a SQLManager exists and reports the demo as stored; the demo is
        /// then filled from the database. The MD5 hash is computed from the file only when it is
        /// missing, and it is kept on the demo, so later lookups and saves reuse it.
        /// </summary>
        private bool LoadCachedData(IDemo demo)
        {
            if (SQLManager == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(demo.MD5Hash))
            {
                demo.MD5Hash = Library.ComputeMD5Hash(demo.DemoFullPath);
            }
            if (SQLManager.DemoExist(demo))
            {
                SQLManager.DB2Demo(demo);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Checks run in order, and the first one that fails is logged and returns false. The
        /// checks are: a null demo, an unsupported demo, an already Scanned demo (except for cuts),
        /// a demo being scanned now, a cut of a demo that cannot be full-parsed, a full parse while
        /// the scan worker is stopped, and a cut while the cut worker is stopped. Other scan types
        /// pass both worker checks.
        /// </summary>
        public bool CanParse(IDemo demo, ScanType type)
        {
            if (demo == null)
            {
                WriteLine("ParseDemo() -> demo == NULL", true);
                return false;
            }
            if (!demo.IsSupported)
            {
                WriteLine("ParseDemo() -> demo not supported", true);
                return false;
            }
            if (demo.IsState(DemoState.Scanned) && type != ScanType.Cut)
            {
                WriteLine("ParseDemo() -> demo was already parsed", true);
                return false;
            }
            if (demo.IsState(DemoState.Scanning))
            {
                WriteLine("ParseDemo() -> demo is being parsed right now", true);
                return false;
            }
            if (!demo.CanFullParse && type == ScanType.Cut)
            {
                WriteLine("ParseDemo() -> cutting this demo is not supported", true);
                return false;
            }
            if (!DecoderRunning && type == ScanType.FullParse)
            {
                WriteLine("ParseDemo() -> Cannot parse Demo, Decoder is not running", true);
                return false;
            }
            if (!CutterRunning && type == ScanType.Cut)
            {
                WriteLine("ParseDemo() -> Cannot cut Demo, Cutter is not running", true);
                return false;
            }
            return true;
        }

        /* Static Helpers */
        public static string VERSION = "1.0.5 Build 751 - " + DateTime.Now;

        /// <summary>
        /// Console output marks errors with "-&gt; ERROR" in the text, while a PrintFunction
        /// receives the error flag as a separate argument.
        /// </summary>
        private void WriteLine(string message, bool error)
        {
            if (PrintFunction == null)
                Console.WriteLine(string.Format("ParserManager {0}: {1}", (error) ? "-> ERROR" : string.Empty, message));
            else
                PrintFunction(string.Format("ParserManager: {0}", message), error);
        }

        private void InitNativeLibrary()
        {
            // WriteLine matches the native callback's string and bool parameters. GCHandle.Alloc
            // keeps the delegate reachable, so the garbage collector does not reclaim it while
            // native code may still call it.
            _printNativeMessageDelegate = WriteLine;
            _printNativeMessageHandle = GCHandle.Alloc(_printNativeMessageDelegate);
            DecoderLibWrapper.RegisterPrintCallback(_printNativeMessageDelegate);
        }

        /// <summary>
        /// Builds the native Huffman table once per manager and logs how many milliseconds that
        /// took.
        /// </summary>
        private void InitHuffmanCompression()
        {
            var sw = new Stopwatch();
            sw.Start();
            DecoderLibWrapper.InitHuffmanTable();
            sw.Stop();
            WriteLine("Created Compression Tree in: " + sw.ElapsedMilliseconds + " msec", false);
            sw = null;
        }

        /// <summary>
        /// Kept in a field together with its GCHandle, so the callback lives as long as the
        /// manager.
        /// </summary>
        private String_Bool_Delegate _printNativeMessageDelegate;
        private GCHandle _printNativeMessageHandle;
    }
}
