/*
 * Drives the demo browser's GUI from test threads. The static constructor runs the GUI assembly's
 * entry point on a background STA thread and waits up to a minute for the browser to report it is
 * initialized, then keeps the main frame for all later calls. The helpers run their work on that
 * UI thread through Frame.Invoke, find controls by name, and imitate user input by calling
 * protected On… methods through reflection. SavedSettings copies the registry values under three
 * keys and writes them back on Dispose. InOrderAttribute records each test's source line, and
 * InFileOrder sorts test cases by that line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Jalrivo.DemoParser.GUI;
using Microsoft.Win32;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Jalrivo.Tests
{
    /// <summary>
    /// The browser as Program.Main starts it, on a UI thread of its own.
    /// </summary>
    internal static class GuiApp
    {
        /// <summary>
        /// Assigned once, after the browser's initialized event has fired. The helpers reach their
        /// controls through it, so none of them can run before the static constructor finishes.
        /// </summary>
        public static readonly MainFrame Frame;

        static GuiApp()
        {
            var ready = new ManualResetEvent(false);
            // The handler is attached before the UI thread starts, so the event cannot fire before
            // something is listening for it.
            DemoBrowser.DemoBrowserInitialized += b => ready.Set();
            // Calls the GUI program's Main on the new thread, so its message loop runs there and
            // keeps that thread busy for the rest of the run.
            var ui = new Thread(() => typeof(MainFrame).Assembly.EntryPoint.Invoke(null, null));
            // WinForms needs a single-threaded apartment on the thread that owns its windows.
            ui.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the test process alive after the tests end while
            // the message loop is still running.
            ui.IsBackground = true;
            ui.Start();
            // If the browser is not up within 60000 ms, the assert throws inside the static
            // constructor. Any first use of GuiApp then fails with a TypeInitializationException.
            Assert.True(ready.WaitOne(60000));
            Frame = GUIManager.Instance.Frame;

            MessageBoxes.StartAnswering();
        }

        public static T Do<T>(Func<T> f)
        {
            // Control.Invoke runs f synchronously on the UI thread and returns its result as
            // object, and the cast restores T. An exception thrown by f reaches the caller.
            return (T)Frame.Invoke(f);
        }

        public static void Do(Action a)
        {
            Frame.Invoke(a);
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            // A searchAllChildren value of true searches the whole subtree under root. Single
            // throws unless exactly one control has that name.
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>Raises a control's protected On… event method, as user input would.</summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            // Finds a non-public instance method whose only parameter has exactly the runtime type
            // of e. For example, a KeyEventArgs selects OnKeyDown(KeyEventArgs). That method then
            // runs on the UI thread, so the control raises its public event as it would for real
            // input.
            Do(() => control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e }));
        }

        public static void WaitFor(Func<bool> done)
        {
            // Polls at most 300 times at 50 ms intervals, about 15 seconds, and evaluates done on
            // the UI thread each time. The final assert evaluates done once more, so a condition
            // that turns true during the last sleep still passes.
            for (int i = 0; i < 300 && !Do(done); i++)
                Thread.Sleep(50);
            Assert.True(Do(done));
        }

        public static void Tab(string name)
        {
            // Raising OnItemClicked with the item looked up by its Name makes the strip fire
            // ItemClicked, as a click on that button would.
            Raise(Frame.toolStrip, "OnItemClicked", new ToolStripItemClickedEventArgs(Frame.toolStrip.Items[name]));
        }

        /// <summary>
        /// The list is looked up again on every access rather than cached.
        /// </summary>
        public static ListView List { get { return Find<ListView>(Frame.demoBrowser, "lstDemos"); } }

        public static void Open(string folder)
        {
            var path = Find<TextBox>(Frame.demoBrowser, "txtPath");
            // The text is set on the UI thread before the key event, so the Enter handler sees the
            // new path.
            Do(() => path.Text = folder);
            Raise(path, "OnKeyDown", new KeyEventArgs(Keys.Enter));
        }

        public static ListViewItemEx Row(string name)
        {
            // Every row must be a ListViewItemEx, or Cast throws. Single requires exactly one row
            // with that text.
            return Do(() => List.Items.Cast<ListViewItemEx>().Single(i => i.Text == name));
        }

        public static void Select(string name)
        {
            var row = Row(name);
            // Clearing first leaves the named row as the only selected item when DoubleClick
            // activates the list.
            Do(() => { List.SelectedItems.Clear(); row.Selected = true; });
        }

        public static void DoubleClick(string name)
        {
            Select(name);
            // OnItemActivate fires the ItemActivate event, which a ListView raises on a
            // double-click by default.
            Raise(List, "OnItemActivate", EventArgs.Empty);
        }
    }

    /// <summary>
    /// The browser's saved settings (LastDirectory, each game's path) as they were before the tests,
    /// put back when they are done.
    /// </summary>
    public sealed class SavedSettings : IDisposable
    {
        /// <summary>
        /// The keys are ordered parent first. If the parent key was absent before the tests,
        /// Dispose deletes its whole tree, and its child keys were necessarily absent too, so their
        /// later entries only make no-op deletes.
        /// </summary>
        static readonly string[] Keys = { @"Software\Ultraviolet", @"Software\Ultraviolet\DemoParser", @"Software\Ultraviolet\DemoParser\Games" };
        /// <summary>
        /// Maps each key path to its value names and then to each value's data and registry kind. A
        /// null entry means the key did not exist.
        /// </summary>
        readonly Dictionary<string, Dictionary<string, Tuple<object, RegistryValueKind>>> _before = new Dictionary<string, Dictionary<string, Tuple<object, RegistryValueKind>>>();

        public SavedSettings()
        {
            // GetValueKind is stored with each value so that Dispose writes it back with the same
            // registry type instead of letting SetValue infer one.
            foreach (string name in Keys)
                using (var key = Registry.CurrentUser.OpenSubKey(name))
                    _before[name] = key == null ? null : key.GetValueNames().ToDictionary(v => v, v => Tuple.Create(key.GetValue(v), key.GetValueKind(v)));
        }

        public void Dispose()
        {
            foreach (string name in Keys)
            {
                if (_before[name] == null)
                {
                    // The false argument makes this a no-op when the key is still absent.
                    Registry.CurrentUser.DeleteSubKeyTree(name, false);
                    continue;
                }
                // CreateSubKey opens the key for writing, or creates it if the tests removed it.
                using (var key = Registry.CurrentUser.CreateSubKey(name))
                {
                    // Removes values that the tests added. Only values are restored here; subkeys
                    // are handled only through their own entries in Keys.
                    foreach (string value in key.GetValueNames().Except(_before[name].Keys))
                        key.DeleteValue(value);
                    foreach (var value in _before[name])
                        key.SetValue(value.Key, value.Value.Item1, value.Value.Item2);
                    // Writes the restored values to the registry store immediately instead of
                    // waiting for the key to close.
                    key.Flush();
                }
            }
        }
    }

    /// <summary>Runs a class's tests in the order they stand in the file.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    [XunitTestCaseDiscoverer("Xunit.Sdk.FactDiscoverer", "xunit.execution.{Platform}")]
    public class InOrderAttribute : FactAttribute
    {
        /// <summary>
        /// The compiler passes the line number where the attribute is written. That value is stored
        /// as a constant constructor argument in the attribute data that xunit reads.
        /// </summary>
        public InOrderAttribute([CallerLineNumber] int line = 0)
        {
            Line = line;
        }

        public int Line { get; private set; }
    }

    public class InFileOrder : ITestCaseOrderer
    {
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase
        {
            return testCases.OrderBy(c => c.TestMethod.Method.GetCustomAttributes(typeof(InOrderAttribute)).Single().GetConstructorArguments().Cast<int>().Single());
        }
    }
}
