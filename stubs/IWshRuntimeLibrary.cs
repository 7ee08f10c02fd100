// Platzhalter für die COM-Bibliothek des Windows Script Host (IWshRuntimeLibrary), nur außerhalb von
// Windows übersetzt: eine Verknüpfung ist hier eine Textdatei mit Beschreibung, Ziel und Argumenten.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string Description { get; set; }
        string TargetPath { get; set; }
        string Arguments { get; set; }
        void Save();
    }

    public class WshShell
    {
        /// <summary>
        /// Öffnet die Verknüpfung unter dem Pfad; fehlt die Datei, sind alle Werte leer.
        /// </summary>
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }
    }

    class WshShortcut : IWshShortcut
    {
        private readonly string _Path;

        public string Description { get; set; } = "";
        public string TargetPath { get; set; } = "";
        public string Arguments { get; set; } = "";

        internal WshShortcut(string path)
        {
            _Path = path;
            if (File.Exists(path))
            {
                string[] lines = File.ReadAllLines(path);
                Description = lines[0];
                TargetPath = lines[1];
                Arguments = lines[2];
            }
        }

        public void Save()
        {
            File.WriteAllLines(_Path, new string[] { Description, TargetPath, Arguments });
        }
    }
}
