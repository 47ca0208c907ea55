/*
 * Entry point that makes sure a relative database folder exists and runs UpdateUtility.Init. It
 * then builds MainFrame, GUIManager and Manager in that order, each built from the one before, and
 * runs MainFrame's message loop.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Jalrivo.DemoParser.GUI
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                if (!Directory.Exists("database"))
                {
                    Directory.CreateDirectory("database");
                }
            }
            catch
            {
                // Any failure while checking for or creating the folder is reported as missing
                // write permission for the current Windows account, and the process exits with
                // code 0.
                var security = new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent());
                MessageBox.Show(security.Identity.Name + " has no write permissions! Please run this program with Administrator Rights!");
                Environment.Exit(0);
            }
            UpdateUtility.Init();

            MainFrame Mainframe = new MainFrame();
            GUIManager GUIMmain = new GUIManager(Mainframe);
            Manager manager = new Manager(GUIMmain);
            Application.Run(Mainframe);
        }
    }
}
