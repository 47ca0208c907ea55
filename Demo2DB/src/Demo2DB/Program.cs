/*
 * Starts the Windows Forms program: it turns on visual styles before any control exists, then runs
 * MainWindow as the main form until the form closes.
 */
using System;
using System.Windows.Forms;
using Jalrivo.DemoDecoder;

namespace Demo2DB {
    static class Program {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow());
        }
    }
}
