/*
 * Sends each log message to three places at once: an optional callback, an optional log file
 * opened for appending with auto-flush, and the console. The constructor opens the file first,
 * then writes a timestamped header and a block of machine details from OperatingSystem, so both
 * come before the first caller message. Write and WriteLine follow the same path and differ only
 * in the trailing newline; both put "ERROR: " in front when flagged. After Dispose the file and
 * callback are gone and writes reach only the console.
 */
using System;
using System.IO;

namespace Jalrivo.DemoDecoder {
    public delegate void AddLineDelegate(string message);

    public class LogWriter : IDisposable {
        private OperatingSystem OS { get; set; }

        private StreamWriter Stream { get; set; }
        public FileInfo DebugFile { get; private set; }

        private AddLineDelegate AddLineFunction { get; set; }

        /// <summary>
        /// The order matters: CreateLogFile must run before the header and system dump, or those
        /// lines skip the file and reach only the callback and console.
        /// </summary>
        public LogWriter(FileInfo debugFile, AddLineDelegate addLineFct) {
            OS = new OperatingSystem();

            DebugFile = debugFile;
            AddLineFunction = addLineFct;

            CreateLogFile();
            WriteLogHeader();
            DumpSystemInfo();

            WriteLine("Program Logging:");
            WriteLine("_________________________________");
            WriteLine("");
        }

        /// <summary>
        /// A second call finds Stream null and only resets fields that are already null.
        /// </summary>
        public void Dispose() {
            if (Stream != null) {
                Stream.Flush();
                Stream.Close();
                Stream.Dispose();
                Stream = null;
            }

            DebugFile = null;
            AddLineFunction = null;
            OS = null;
        }

        public void WriteLogHeader() {
            WriteLine("Log opened " + DateTime.Now + " stream flush enabled");
            WriteLine("");
            WriteLine("");
        }

        public void DumpSystemInfo() {
            WriteLine("System Information:");
            WriteLine("_________________________________");
            WriteLine("");

            WriteLine("System: \t" + OS.GetMachineName() + "(" + OS.GetOSVersion() + ")");
            WriteLine("System: \t" + OS.GetOSName() + "(" + OS.GetOSArchitecture() + ")");
            WriteLine(".NET Version: \t" + OS.GetNETVersion());
            WriteLine("CPU Count:\t" + OS.GetCPUCount());
            WriteLine("");
            WriteLine("");
        }

        /// <summary>
        /// A null DebugFile, or a directory that cannot be created, leaves Stream null, so logging
        /// goes on without a file. The true argument appends to an existing log instead of
        /// replacing it.
        /// </summary>
        void CreateLogFile() {
            if (DebugFile != null) {
                if (!DebugFile.Directory.Exists) {
                    try {
                        DebugFile.Directory.Create();
                    } catch {
                        return;
                    }
                }

                Stream = new StreamWriter(DebugFile.FullName, true);
                Stream.AutoFlush = true;
            }
        }

        public void Write(string message) {
            Write(message, false);
        }

        public void Write(string message, bool isError) {
            message = (isError ? "ERROR: " : string.Empty) + message;

            if (AddLineFunction != null) {
                AddLineFunction(message);
            }

            if (Stream != null) {
                Stream.Write(message);
            }
            Console.Write(message);
        }


        public void WriteLine(string message) {
            WriteLine(message, false);
        }

        public void WriteLine(string message, bool isError) {
            // For example, ("x", true) becomes "ERROR: x" plus Environment.NewLine before it
            // reaches the callback, the file and the console.
            message = (isError ? "ERROR: " : string.Empty) + message + Environment.NewLine;

            if (AddLineFunction != null) {
                AddLineFunction(message);
            }

            if (Stream != null) {
                Stream.Write(message);
            }

            Console.Write(message);
        }
    }
}
