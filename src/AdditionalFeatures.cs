using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using IWshRuntimeLibrary;
using System.Windows.Forms;

namespace ShutdowNer
{
    /// <summary>
    /// Diese Klasse beherbergt verschiedene Zusatzfunktionen, die keine eigene Klasse erfordern.
    /// </summary>
    class AdditionalFeatures
    {
        public AdditionalFeatures()
        {
        }

        /// <summary>
        /// Erstellt eine Verknüpfung an einem bestimmten Ort
        /// </summary>
        /// <param name="location">Speicherort des Links</param>
        /// <param name="path">Speicherort der Datei</param>
        public void CreateShortcut(string location, string path, Boolean minimized = false)
        {
            //Windows Script Host Shell Objekt
            WshShell shell = new WshShell();

            //Link-Name einsetzen
            string shortcutAddress = location + @"\ShutdowNer.lnk";

            // CreateShortcut also opens an existing .lnk at this path; Save overwrites it.
            IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(shortcutAddress);
            shortcut.Description = "ShutdowNer";
            shortcut.TargetPath = path;
            if (minimized == true) shortcut.Arguments = "minimized"; else shortcut.Arguments = null;
            shortcut.Save();
        }

        public Boolean CheckForMinimizedStartupParameter(string location, string path)
        {
            //Windows Script Host Shell Objekt
            WshShell shell = new WshShell();

            //Link-Name einsetzen
            string shortcutAddress = location + @"\ShutdowNer.lnk";

            // Opening a nonexistent shortcut yields empty arguments, so this returns false when no
            // link exists.
            IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(shortcutAddress);
            if (shortcut.Arguments == "minimized") return true; else return false;
        }

        /// <summary>
        /// Erstellt einen Screenshot vom Desktop
        /// </summary>
        /// <param name="path">Speicherort des Screenshot</param>
        public void MakeScreenshot(string path)
        {
            //Erstellen eines neuen Bitmaps
            Bitmap screenshot = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            //Erstellen eines Graphic-Objekts
            Graphics g = Graphics.FromImage(screenshot);

            //Erstellen des Bildschirmabbildes
            g.CopyFromScreen(Screen.PrimaryScreen.Bounds.X, Screen.PrimaryScreen.Bounds.Y, 0, 0, Screen.PrimaryScreen.Bounds.Size, CopyPixelOperation.SourceCopy);
            g.Dispose();

            // File names use minute precision; two screenshots within the same minute write to the
            // same file.
            string year = DateTime.Now.Year.ToString("0000");
            string month = DateTime.Now.Month.ToString("00");
            string day = DateTime.Now.Day.ToString("00");
            string hour = DateTime.Now.Hour.ToString("00");
            string minute = DateTime.Now.Minute.ToString("00");

            //Speichern des Screenshot im angegebenen Verzeichnis
            screenshot.Save(Path.Combine(path, @"shutdowner_" + year + "-" + month + "-" + day + @"_" + hour + minute + ".jpeg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            screenshot.Dispose();
        }

        /// <summary>
        /// Prüft ob das Programm unter Windows XP läuft
        /// </summary>
        /// <returns>True wenn unter Windows XP - Andernfalls False</returns>
        public Boolean CheckForWindowsXP()
        {
            int majorVersion = System.Environment.OSVersion.Version.Major;
            int minorVersion = System.Environment.OSVersion.Version.Minor;

            if (majorVersion == 5 && minorVersion == 1) return true; else return false; //XP = 5.1
        }

        /// <summary>
        /// Prüft ob das Programm unter Windows 7 läuft
        /// </summary>
        /// <returns>True wenn unter Windows 7 - Andernfalls False</returns>
        public Boolean CheckForWindowsSeven()
        {
            int majorVersion = System.Environment.OSVersion.Version.Major;
            int minorVersion = System.Environment.OSVersion.Version.Minor;

            if (majorVersion == 6 && minorVersion == 1) return true; else return false; //Windows 7 = 6.1
        }

        public Boolean CheckForWindows8OrHigher()
        {
            int build = Environment.OSVersion.Version.Build;

            // Build 9200 is the first Windows 8 build. Without an application manifest, later
            // Windows versions may report an older version number, but their build number still
            // clears this bound.
            if (build >= 9200) return true; else return false;
        }

        public void OpenFile(string file)
        {
            string notepadpp = @"C:\Program Files\Notepad++\notepad++.exe";
            string notepadppX86 = @"C:\Program Files (x86)\Notepad++\notepad++.exe";
            string notepadStd = @"C:\Windows\notepad.exe";

            // Preference order: 64-bit Notepad++, 32-bit Notepad++, Windows Notepad, then the
            // file's default associated program.
            if (System.IO.File.Exists(notepadpp)) Process.Start(notepadpp, file);
            else if (System.IO.File.Exists(notepadppX86)) Process.Start(notepadppX86, file);
            else if (System.IO.File.Exists(notepadStd)) Process.Start(notepadStd, file);
            else Process.Start(file);
        }
    }
}
