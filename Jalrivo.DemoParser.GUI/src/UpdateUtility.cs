/*
 * Checks in the background whether the update server lists a different build and offers to open
 * its download page. Init must run once first to attach the work handler, and CheckForUpdate then
 * starts the shared worker unless it is already running. The work probes the server root and gives
 * up silently on any error or non-OK status. It then loads the XML list and, for each Decoder
 * element whose Version differs from the build's own, shows the change log and asks Yes or No.
 * Only an absolute http or https link is handed to the shell.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net;
using System.Xml;
using System.Diagnostics;

namespace Jalrivo.DemoParser.GUI {
    public static class UpdateUtility {
        static BackgroundWorker worker = new BackgroundWorker();
        const string UpdateURL = "http://decoder-updates.example/decoder.xml";
        const String myVersion = "2000";

        public static void Init() {
            worker.DoWork += worker_DoWork;
        }

        static void worker_DoWork(object sender, DoWorkEventArgs e) {
            //is the update server available?
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://decoder-updates.example");
            HttpWebResponse response;

            try {
                using (response = (HttpWebResponse)request.GetResponse()) {
                    if (response.StatusCode != HttpStatusCode.OK) return;
                }
            } catch {
                return;
            }

            //Okay, lets work
            XmlTextReader textReader = new XmlTextReader(UpdateURL);
            textReader.DtdProcessing = DtdProcessing.Prohibit;
            XmlDocument d = new XmlDocument();
            // If loading fails, the document stays empty, so the loop below finds no Decoder
            // elements.
            try {
                d.Load(textReader);
            } catch (Exception Ex) {
                MessageBox.Show("Could not reach update Server:\r\n" + Ex.Message);
            }
            textReader.Close();

            XmlNodeList list = d.GetElementsByTagName("Decoder");
            foreach (XmlNode n in list) {
                XmlAttributeCollection atr = n.Attributes;
                String v = atr.GetNamedItem("Version").Value;
                String uri = atr.GetNamedItem("UpdateURL").Value;
                String changeLog = atr.GetNamedItem("ChangeLog").Value.Replace("%newLine%",Environment.NewLine);

                // Any version string other than the build's own counts as an update.
                if (!v.ToLower().Equals(myVersion)) {
                    StringBuilder message = new StringBuilder();
                    message.Append("A newer version of Demodecoder has been released.");
                    message.Append(Environment.NewLine + Environment.NewLine + changeLog);
                    message.Append(Environment.NewLine + Environment.NewLine + "Do you want to download that version now?");

                    if (MessageBox.Show(null, message.ToString(), "Newer Version available", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes) {
                        Uri target;
                        if (Uri.TryCreate(uri, UriKind.Absolute, out target) &&
                            (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps)) {
                            Process.Start(uri);
                        }
                    }

                    message = null;
                }
            }
        }

        public static void CheckForUpdate() {
            // The IsBusy check keeps a repeated call from starting the worker while a check is
            // still running.
            if (!worker.IsBusy) {
                worker.RunWorkerAsync();
            }
        }
    }
}
