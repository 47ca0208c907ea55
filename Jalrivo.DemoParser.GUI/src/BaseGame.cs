/*
 * Finds, starts and drives an installed game so that it can play a demo. The install folder is
 * saved per game type in the current user's registry, and a running game is found by the exact
 * titles of its console and main windows. PlayDemo ties the pieces together: it asks for the
 * folder if none is saved, starts the game and polls for its console, copies the demo into the
 * mod's demos folder, types a demo command into the console's edit box and focuses the game. The
 * cached window handles change only when IsGameRunning is read.
 */
namespace Jalrivo.DemoParser.GUI
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Jalrivo.Gaming.Decoder;
    using Microsoft.Win32;

    /// <summary>
    /// Base Game
    /// </summary>
    public abstract class BaseGame
    {
        /// <summary>
        /// The exe name
        /// </summary>
        private string _exeName = string.Empty;

        /// <summary>
        /// The registry
        /// </summary>
        private RegistryManager _registry = new RegistryManager(@"Software\Ultraviolet\DemoParser\Games", Registry.CurrentUser);

        /// <summary>
        /// The window handle
        /// </summary>
        private IntPtr windowHandle = IntPtr.Zero;

        /// <summary>
        /// The main window handle
        /// </summary>
        private IntPtr mainWindowHandle = IntPtr.Zero;

        /// <summary>
        /// The text box handle
        /// </summary>
        private IntPtr textBoxHandle = IntPtr.Zero;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseGame"/> class.
        /// </summary>
        /// <param name="type">The supported-game type.</param>
        /// <param name="modName">Name of the mod.</param>
        /// <param name="exeName">Name of the executable.</param>
        public BaseGame(SupportedGame type, string modName, string exeName)
        {
            this.GameType = type;
            this.ModName = modName;
            // Used only to build the executable path and to check, ignoring case, the file picked
            // in SetPathDialog.
            this._exeName = exeName;
        }

        /// <summary>
        /// Gets or sets the name of the mod.
        /// </summary>
        /// <value>
        /// The name of the mod.
        /// </value>
        public string ModName { get; set; }

        /// <summary>
        /// Gets the type of the game.
        /// </summary>
        /// <value>
        /// The type of the game.
        /// </value>
        public SupportedGame GameType { get; private set; }

        /// <summary>
        /// Re-scan
        /// </summary>
        private void ReScan()
        {
            // Order matters here, because the edit-box search needs the console handle that
            // GetWindowHandle finds first.
            this.GetWindowHandle();
            this.GetTextBoxHandle();
        }

        /// <summary>
        /// Gets a value indicating whether this instance is game running.
        /// </summary>
        /// <value><c>true</c> if this instance is game running; otherwise, <c>false</c>.</value>
        public bool IsGameRunning
        {
            get
            {
                // Every read rescans both windows, so this getter also refreshes the handles that
                // the other methods use. It is the only caller of ReScan.
                this.ReScan();
                return this.windowHandle != IntPtr.Zero;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [found text box].
        /// </summary>
        /// <value><c>true</c> if [found text box]; otherwise, <c>false</c>.</value>
        public bool FoundTextBox
        {
            get
            {
                // Reflects the last rescan only and does not search again.
                return this.textBoxHandle != IntPtr.Zero;
            }
        }

        /// <summary>
        /// Finds the window with the appropriate caption of this game type.
        /// </summary>
        private void GetWindowHandle()
        {
            // Both handles are reset first, so a closed window or a game type with no case below,
            // such as QL, leaves them zero.
            this.windowHandle = IntPtr.Zero;
            this.mainWindowHandle = IntPtr.Zero;

            switch (this.GameType)
            {
                case SupportedGame.ET:
                    // FindWindow matches the whole window title exactly, and a null class name
                    // matches any class.
                    this.windowHandle = FindWindow(null, "ET Console");
                    this.mainWindowHandle = FindWindow(null, "Enemy Territory");
                    break;
                case SupportedGame.Q3:
                    this.windowHandle = FindWindow(null, "Quake 3 Console");
                    this.mainWindowHandle = FindWindow(null, "Quake 3: Arena");
                    break;
                case SupportedGame.RTCW:
                    this.windowHandle = FindWindow(null, "Wolf Console");
                    this.mainWindowHandle = FindWindow(null, "Wolfenstein");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Finds the console's command box handle.
        /// </summary>
        private void GetTextBoxHandle()
        {
            this.textBoxHandle = IntPtr.Zero;
            if (this.windowHandle == IntPtr.Zero)
            {
                return;
            }

            // Takes the first child window of class edit under the console window, which is where
            // PrintConsole puts its text.
            this.textBoxHandle = FindWindowEx(this.windowHandle, IntPtr.Zero, "edit", null);
        }

        /// <summary>
        /// Focuses the game.
        /// </summary>
        public void FocusGame()
        {
            // Uses the main window handle from the last rescan, and does nothing if that window
            // was not found.
            if (this.mainWindowHandle != IntPtr.Zero)
            {
                SetFocus(this.mainWindowHandle);
                SetForegroundWindow(this.mainWindowHandle);
            }
        }

        /// <summary>
        /// Closes the game.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if game successfully quits
        /// </returns>
        public bool QuitGame()
        {
            // Needs the console handle from an earlier rescan. Without it, nothing is sent and the
            // method returns false.
            if (this.windowHandle == IntPtr.Zero)
            {
                return false;
            }

            // Send this special termination message.
            SendMessage(this.windowHandle, 0x111, 2, IntPtr.Zero);

            // True only means that the message was sent. Whether the game actually closes is not
            // checked.
            return true;
        }

        /// <summary>
        /// Prints the string to the activated game.
        /// </summary>
        /// <param name="message">The string.</param>
        /// <returns>
        ///   <c>true</c> if successful
        /// </returns>
        public bool PrintConsole(string message)
        {
            // Needs the edit box found by an earlier rescan, so IsGameRunning must have been read
            // while the console was open.
            if (this.textBoxHandle == IntPtr.Zero)
            {
                return false;
            }

            // Every command gets this prefix. For demo "m1" the box receives wait; demo "m1", and
            // the length passed below counts the prefix too.
            message = "wait; " + message;

            SendMessage(this.textBoxHandle, 0x000C, message.Length, new StringBuilder(message));         // set the text
            SendMessage(this.textBoxHandle, 0x102, 13, string.Empty);                                      // Simulate an "Enter"
            return true;
        }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>
        /// The path.
        /// </value>
        public DirectoryInfo Path
        {
            get
            {
                // Read from the registry and checked on disk on every access. It is never cached.
                return this.GetPath();
            }

            set
            {
                // A null or missing folder is ignored, as SetPath shows.
                this.SetPath(value);
            }
        }

        /// <summary>
        /// Gets the executable.
        /// </summary>
        /// <value>
        /// The executable.
        /// </value>
        public FileInfo Executable
        {
            get
            {
                // Null whenever Path is null. Otherwise it is a FileInfo that may still point at a
                // missing file.
                return this.GetExecutable();
            }
        }

        /// <summary>
        /// Gets the demo path.
        /// </summary>
        /// <param name="demo">The demo.</param>
        /// <returns>
        /// Directory Info
        /// </returns>
        public DirectoryInfo GetDemoPath(IDemo demo)
        {
            // Expects a saved, existing Path. Example: Path C:\Games\ET with ServerMod etmain
            // gives C:\Games\ET\etmain\demos.
            return new DirectoryInfo(System.IO.Path.Combine(this.Path.FullName, demo.ServerMod, "demos"));
        }

        /// <summary>
        /// Gets the preview demo path.
        /// </summary>
        /// <param name="demo">The demo.</param>
        /// <returns>
        /// File Info
        /// </returns>
        public FileInfo GetPreviewDemoPath(IDemo demo, string fragInfo)
        {
            // Prompts once for the game folder when none is saved. If the user cancels or picks a
            // wrong file, the method returns null.
            if (this.Path == null || !this.Path.Exists)
            {
                this.SetPathDialog();
            }

            if (this.Path == null || !this.Path.Exists)
            {
                return null;
            }

            // Output goes to an Ultraviolet subfolder of the mod's demos folder, which is created
            // when it is missing.
            var ultraviolet = new DirectoryInfo(System.IO.Path.Combine(this.Path.FullName, demo.ServerMod, "demos", "Ultraviolet"));

            if (!ultraviolet.Exists)
            {
                ultraviolet.Create();
            }

            // The prefix goes before the demo name: fragInfo x_, DemoName m1 and DemoExtension .dm
            // give ...\demos\Ultraviolet\x_m1.dm. Only a FileInfo is built here, and the file
            // itself is not created.
            return new FileInfo(System.IO.Path.Combine(this.Path.FullName, demo.ServerMod, "demos", "Ultraviolet", fragInfo + demo.DemoName + demo.DemoExtension));
        }

        /// <summary>
        /// Gets the cut demo path.
        /// </summary>
        /// <param name="demo">The demo.</param>
        /// <param name="cutInfo">The cut information.</param>
        /// <returns>
        /// File Info
        /// </returns>
        public FileInfo GetCutDemoPath(IDemo demo, string cutInfo)
        {
            // Unlike GetPreviewDemoPath, this shows no dialog, and a missing path simply gives
            // null.
            if (this.Path == null || !this.Path.Exists)
            {
                return null;
            }

            var ultraviolet = new DirectoryInfo(System.IO.Path.Combine(this.Path.FullName, demo.ServerMod, "demos", "Ultraviolet"));
            if (!ultraviolet.Exists)
            {
                ultraviolet.Create();
            }

            return new FileInfo(System.IO.Path.Combine(this.Path.FullName, demo.ServerMod, "demos", "Ultraviolet", cutInfo + demo.DemoName + demo.DemoExtension));
        }

        /// <summary>
        /// Gets the executable.
        /// </summary>
        /// <returns>
        /// File Info
        /// </returns>
        private FileInfo GetExecutable()
        {
            if (this.Path == null || !this.Path.Exists)
            {
                return null;
            }

            // Example: Path C:\Games\ET with the executable name ET.exe gives C:\Games\ET\ET.exe.
            return new FileInfo(System.IO.Path.Combine(this.Path.FullName, this._exeName));
        }

        /// <summary>
        /// Sets the path.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetPath(DirectoryInfo value)
        {
            // Nothing is stored for a null or missing folder, so an earlier saved value stays in
            // place.
            if (value == null || !value.Exists)
            {
                return;
            }

            // The value name is the enum name plus _PATH, for example ET_PATH for
            // SupportedGame.ET. GetPath reads the same name back.
            this._registry.SetStringValue(this.GameType.ToString() + "_PATH", value.FullName);
        }

        /// <summary>
        /// Shows the choose path dialog.
        /// </summary>
        public virtual void SetPathDialog()
        {
            // The chosen file is used only to find its folder. That folder is saved when the file
            // name matches the executable name, ignoring case.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Search for the " + this._exeName + " file";
            dialog.CheckFileExists = true;

            // Cancelling, or choosing a file with a different name, returns silently and leaves
            // any saved path as it was.
            if (dialog.ShowDialog() != DialogResult.OK || !System.IO.Path.GetFileName(dialog.FileName).ToLower().Equals(this._exeName.ToLower()))
            {
                return;
            }

            this.SetPath(new DirectoryInfo(System.IO.Path.GetDirectoryName(dialog.FileName)));
        }

        /// <summary>
        /// Sets the mod argument and start the game.
        /// </summary>
        /// <param name="demo">The demo.</param>
        public void StartGame(IDemo demo)
        {
            // ModName is set to the demo's mod before any check, so it changes even when the start
            // is abandoned.
            this.ModName = demo.ServerMod;

            // Unlike PlayDemo, this shows no dialog, so nothing happens when no folder is saved.
            if (this.Path == null || !this.Path.Exists)
            {
                return;
            }

            if (!this.Executable.Exists)
            {
                MessageBox.Show("Could not find the Game Binary");
                return;
            }

            // The mod folder, for example etmain, must exist directly under the game folder.
            if (!new DirectoryInfo(System.IO.Path.Combine(this.Path.FullName, this.ModName)).Exists)
            {
                MessageBox.Show("Unsupported Mod! Please install the following mod to view this demo: " + this.ModName);
                return;
            }

            ProcessStartInfo info = new ProcessStartInfo();
            // The mod is chosen on the command line, for example +set fs_game etmain.
            info.Arguments = "+set fs_game " + this.ModName;
            info.FileName = this.Executable.FullName;
            info.WorkingDirectory = this.Path.FullName;

            // Process.Start returns at once and the process object is not kept. From here on, the
            // game is found only by its window titles.
            Process.Start(info);

            // Wait 4 seconds until it's started
            for (int i = 0, n = 4000; !this.IsGameRunning && i < n; i += 200)
            {
                    // Polls every 200 ms for at most 20 sleeps, about 4000 ms in all. Each check
                    // reads IsGameRunning, which rescans the windows and leaves fresh handles for
                    // PlayDemo. The calling thread is blocked while it waits.
                    Thread.Sleep(200);
            }
        }

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <returns>
        /// Directory Info
        /// </returns>
        private DirectoryInfo GetPath()
        {
            // A null value from the registry and a saved folder that no longer exists both give
            // null, so callers treat the two cases alike.
            string gamePath = this._registry.GetStringValue(this.GameType.ToString() + "_PATH");
            if (gamePath == null)
            {
                return null;
            }

            DirectoryInfo directory = new DirectoryInfo(gamePath);
            if (directory != null && directory.Exists)
            {
                return directory;
            }

            return null;
        }

        /// <summary>
        /// Playbacks the demo in the activated game.
        /// </summary>
        /// <param name="demo">The demo.</param>
        /// <param name="cutPath">if set to <c>true</c> demo is cutted..</param>
        public void PlayDemo(IDemo demo, bool cutPath)
        {
            // ModName is overwritten the same way as in StartGame, and the mod folder check below
            // uses it.
            this.ModName = demo.ServerMod;

            // Asks for the game folder only if none is saved. The second check then gives up if
            // the dialog was cancelled or the wrong file was picked.
            if (this.Path == null || !this.Path.Exists)
            {
                this.SetPathDialog();
            }

            if (this.Path == null || !this.Path.Exists)
            {
                return;
            }

            // This read rescans the windows. If the console is not found, the game is started and
            // polled for.
            if (!this.IsGameRunning)
            {
                this.StartGame(demo);
            }

            // Checked again after the start wait. If the console still is not up, for example
            // because the game took longer than about 4 seconds, the demo is not played.
            if (!this.IsGameRunning)
            {
                return;
            }

            // Checked here too, because a game that is already running skips the mod check in
            // StartGame.
            if (!new DirectoryInfo(System.IO.Path.Combine(this.Path.FullName, this.ModName)).Exists)
            {
                MessageBox.Show("Unsupported Mod! Please install the following mod to view this demo: " + this.ModName);
                return;
            }

            if (cutPath)
            {
                // For a cut demo, the export file name is made relative by removing the demos
                // folder prefix. For example, C:\G\etmain\demos\Ultraviolet\c_m1.dm becomes
                // \Ultraviolet\c_m1.dm inside the quoted command.
                this.PrintConsole("demo \"" + demo.ExportSettings.ExportFileName.Replace(this.GetDemoPath(demo).FullName, string.Empty) + "\"");
            }
            else
            {
                if (this.GetDemoPath(demo) == null)
                {
                    return;
                }

                // Each GetDemoPath call builds a new DirectoryInfo from the current values, so a
                // folder created here is seen by the next call.
                if (!this.GetDemoPath(demo).Exists)
                {
                    this.GetDemoPath(demo).Create();
                }

                // The copy keeps the original file name. For DemoName m1 and DemoExtension .dm,
                // the target is ...\etmain\demos\m1.dm.
                FileInfo destination = new FileInfo(System.IO.Path.Combine(this.GetDemoPath(demo).FullName, demo.DemoName + demo.DemoExtension));

                // An existing file of that name is used as it is and is not overwritten.
                if (!destination.Exists)
                {
                        // Only a file that was freshly copied here is added to
                        // GUIManager.WatchedDemos.
                        File.Copy(demo.DemoFullPath, destination.FullName, false);
                        GUIManager.WatchedDemos.Add(destination);
                }

                // Exists was cached at the first check, and Refresh rereads it so the new copy can
                // be seen.
                destination.Refresh();

                if (!destination.Exists)
                {
                    return;
                }

                // Only the bare demo name is sent, because the file was placed in the mod's demos
                // folder above.
                this.PrintConsole("demo \"" + demo.DemoName + "\"");
            }

            // Focus happens after either branch sends its command, whatever PrintConsole returned.
            this.FocusGame();
        }

        /// <summary>
        /// Plays the demo.
        /// </summary>
        /// <param name="demo">The demo.</param>
        public void PlayDemo(IDemo demo)
        {
            // Plays the original demo and copies it into the game's demos folder if needed.
            this.PlayDemo(demo, false);
        }

        /// <summary>
        /// Finds the window.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <param name="windowName">Window text</param>
        /// <returns>Window Handle</returns>
        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string className, string windowName);

        /// <summary>
        /// Finds the window ex.
        /// </summary>
        /// <param name="parentHandle">The parent handle.</param>
        /// <param name="childAfter">The child after.</param>
        /// <param name="className">Name of the class.</param>
        /// <param name="windowTitle">The window title.</param>
        /// <returns>The window handle</returns>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string className, string windowTitle);

        /// <summary>
        /// Sends the specified message to a window or windows. The SendMessage function calls the window procedure for the specified window and does not return until the window procedure has processed the message.
        /// </summary>
        /// <param name="hWnd">Window Handle.</param>
        /// <param name="msg">Message.</param>
        /// <param name="wParam">The w param.</param>
        /// <param name="lParam">The l param.</param>
        /// <returns>status code</returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="hWnd">The h WND.</param>
        /// <param name="Msg">The MSG.</param>
        /// <param name="wParam">The w param.</param>
        /// <param name="lParam">The l param.</param>
        /// <returns>status code</returns>
        [DllImport("User32.dll")]
        public static extern int SendMessage(
              IntPtr hWnd,
              // handle to destination window
              int Msg,
              // message
              int wParam,
              // first message parameter
              string lParam
              // second message parameter
              );

        /// <summary>
        /// Sends the specified MSG.
        /// </summary>
        /// <param name="hwnd">The hwnd.</param>
        /// <param name="uMsg">The u MSG.</param>
        /// <param name="wParam">The w param.</param>
        /// <param name="lParam">The l param.</param>
        /// <returns>status code</returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hwnd, int uMsg, int wParam, StringBuilder lParam);

        /// <summary>
        /// Fokus a window by opening it and putting it in the foreground.
        /// </summary>
        /// <param name="hwnd">Window Handle.</param>
        /// <returns>
        /// Window Handle
        /// </returns>
        [DllImport("user32", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern IntPtr SetFocus(IntPtr hwnd);

        /// <summary>
        /// Sets the foreground window.
        /// </summary>
        /// <param name="hWnd">The h WND.</param>
        /// <returns>status code</returns>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
