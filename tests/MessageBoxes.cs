/*
 * A background thread polls the open forms every 100 ms for message box forms. For each one it
 * stores the text in Seen under a lock, then closes the box on its own thread by setting
 * DialogResult to Answer. Tests wait for boxes through Saw or by watching Seen.Count grow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Jalrivo.Tests
{
    /// <summary>Answers the programs' message boxes with Answer and keeps their texts.</summary>
    internal static class MessageBoxes
    {
        /// <summary>
        /// Written by the polling thread and read by tests; Saw locks it.
        /// </summary>
        public static readonly List<string> Seen = new List<string>();
        public static DialogResult Answer = DialogResult.No;

        public static void StartAnswering()
        {
            var answering = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(100);
                    // Boxes are matched by type name, and ToArray copies the list because closing
                    // boxes changes OpenForms.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                    {
                        lock (Seen)
                            Seen.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        // BeginInvoke sets the result on the box's own thread without waiting for
                        // it to close.
                        box.BeginInvoke((Action)(() => box.DialogResult = Answer));
                        Thread.Sleep(300);
                    }
                }
            });
            answering.IsBackground = true;
            answering.Start();
        }

        public static bool Saw(string part)
        {
            lock (Seen)
                return Seen.Any(m => m.Contains(part));
        }
    }
}
