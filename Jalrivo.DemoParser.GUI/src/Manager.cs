/*
 * Creates a shared SQLManager and a ParserManager that uses it, and publishes both through static
 * properties. Every construction replaces them, and the GUIManager overload also stores the
 * manager and passes its print function to both.
 */
using Jalrivo.Gaming.Decoder;

namespace Jalrivo.DemoParser.GUI
{
    public class Manager
    {
        public static GUIManager GUIManager { get; private set; }

        public static ParserManager Parser { get; private set; }

        public static SQLManager SQLManager { get; private set; }

        /// <summary>
        /// Both get null as print function, and GUIManager keeps whatever it held before.
        /// </summary>
        public Manager()
        {
            Manager.SQLManager = new SQLManager(null);
            Manager.Parser = new ParserManager(null, Manager.SQLManager);
        }

        public Manager(GUIManager manager)
        {
            Manager.GUIManager = manager;
            Manager.SQLManager = new SQLManager(manager.PrintFunction);
            Manager.Parser = new ParserManager(manager.PrintFunction, Manager.SQLManager);
        }
    }
}
