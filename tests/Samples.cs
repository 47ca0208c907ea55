using System;
using System.IO;

namespace Jalrivo.Tests
{
    internal static class Samples
    {
        /// <summary>A new folder with copies of the samples; a line of its own gives each copy its own hash.</summary>
        public static string Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "demos-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string sample in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "demos")))
                File.WriteAllText(Path.Combine(folder, Path.GetFileName(sample)), File.ReadAllText(sample) + "# copy " + folder + "\n");
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a recording\n");
            return folder;
        }
    }
}
