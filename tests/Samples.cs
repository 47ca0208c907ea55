using System;
using System.IO;

namespace Jalrivo.Tests
{
    internal static class Samples
    {
        /// <summary>The folder in the temp folder that holds all this test process makes; TempFolder removes it.</summary>
        public static readonly string Temp = Path.Combine(Path.GetTempPath(), "jalrivo-tests-" + Guid.NewGuid().ToString("N"));

        static Samples()
        {
            Directory.CreateDirectory(Temp);
        }

        /// <summary>A new folder with copies of the samples; a line of its own gives each copy its own hash.</summary>
        public static string Folder()
        {
            string folder = Path.Combine(Temp, "demos-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string sample in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "demos")))
                File.WriteAllText(Path.Combine(folder, Path.GetFileName(sample)), File.ReadAllText(sample) + "# copy " + folder + "\n");
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a recording\n");
            return folder;
        }
    }

    /// <summary>Removes Samples.Temp once the tests that share this fixture are done.</summary>
    public sealed class TempFolder : IDisposable
    {
        public void Dispose()
        {
            Directory.Delete(Samples.Temp, true);
        }
    }
}
