using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShutdowNer.Tests
{
    /// <summary>
    /// Die Umgebung der Tests: stubs/here.sh startet sie in einem frischen Home und legt die Platzhalter in ihren Arbeitsordner.
    /// </summary>
    static class Here
    {
        internal static readonly string[] Days = { "Montag", "Dienstag", "Mittwoch", "Donnerstag", "Freitag", "Samstag", "Sonntag" };

        internal static string OldSettingsFile = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/PC-Steuerung/sdNSettings.ini";

        /// <summary>
        /// Kein Einstellungsordner, keine alte Einstellungsdatei, ein leeres Protokoll der Platzhalter.
        /// </summary>
        internal static void Fresh()
        {
            string folder = Path.GetDirectoryName(Settings.SettingsFile);
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            if (File.Exists(folder)) File.Delete(folder);
            if (File.Exists(OldSettingsFile)) File.Delete(OldSettingsFile);
            File.Delete("standins.log");
        }

        internal static void NewSettings(params string[] lines)
        {
            Fresh();
            Settings.CreateSettingsFolder();
            File.WriteAllLines(Settings.SettingsFile, lines);
        }

        /// <summary>
        /// Startet das Programm; zeigt es FormError, werden dessen Meldung und mit "Mehr anzeigen..." die Details
        /// gelesen und der Dialog mit OK geschlossen. Gibt beide zurück, ohne Fehler null.
        /// </summary>
        internal static string[] RunMain()
        {
            string[] error = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.OfType<FormError>().FirstOrDefault();
                if (form == null) return;
                timer.Stop();
                ((Button)form.Controls["button_showDetails"]).PerformClick();
                error = new string[] { form.Controls["richTextBox_shortError"].Text, form.Controls["richTextBox_detailError"].Text };
                ((Button)form.Controls["button_ok"]).PerformClick();
            };
            timer.Start();
            Program.Main();
            timer.Dispose();
            return error;
        }

        /// <summary>
        /// Wartet, bis der Platzhalter die Zeile protokolliert hat, und gibt das ganze Protokoll zurück.
        /// </summary>
        internal static List<string> WaitFor(string line)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < 20)
            {
                List<string> log = File.Exists("standins.log") ? File.ReadAllLines("standins.log").ToList() : new List<string>();
                if (log.Contains(line)) return log;
                Thread.Sleep(100);
            }
            throw new Xunit.Sdk.XunitException("Nicht protokolliert: " + line);
        }
    }
}
