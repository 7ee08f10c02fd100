/*
 * Prepares the settings store at program start and keeps it current. CreateSettings builds the
 * folder chain under the roaming application-data folder and writes the default settings file only
 * when it is missing; on that first write, values from a legacy settings file in the documents
 * folder are copied in by fixed line position. The other public methods then read or update that
 * file through separate INIFile instances and the static Settings values. AnalyzeAppStartUps tests
 * Settings.Used, which RiseAppStartUps increments, so the order of those two calls decides which
 * start count triggers a popup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Valdalix.IO.ConfigFiles;

namespace ShutdowNer
{
    /// <summary>
    /// Diese Klasse ist für die Behandlung eines Programmstarts zuständig.
    /// </summary>
    class Startup
    {
        public Startup()
        {
        }

        /// <summary>
        /// Prüft, ob die Einstellungsdatei existiert, wenn nicht, werden alle benötigten Ordner erstellt und die Datei neu geschrieben.
        /// </summary>
        public void CreateSettings()
        {           
            // An existing file is left untouched, so user settings survive every restart. The
            // folders are created first because StreamWriter cannot create missing directories.
            if (!File.Exists(Settings.SettingsFile)) //Einstellungsdatei existiert nicht?
            {
                CreateSettingsFolder();
                CreateSettingsFile(false);
            }
        }

        /// <summary>
        /// Erstellt die benötigten Ordner im AppData Verzeichnis.
        /// </summary>
        public void CreateSettingsFolder()
        {
            string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The check builds the path by concatenation while the creation uses Path.Combine;
            // both give the same folder.
            if (!Directory.Exists(appDataPath + @"\Valdalix")) //"Valdalix"-Ordner existiert nicht? 
            {
                Directory.CreateDirectory(Path.Combine(appDataPath, @"Valdalix")); //Ordner erstellen
            }

            // CreateDirectory also creates missing parent folders and does nothing if the folder
            // already exists, so these checks only skip redundant calls.
            if (!Directory.Exists(appDataPath + @"\Valdalix\ShutdowNer")) //"ShutdowNer"-Ordner existiert nicht?
            {
                Directory.CreateDirectory(Path.Combine(appDataPath + @"\Valdalix", @"ShutdowNer")); //Ordner erstellen
            }
        }

        /// <summary>
        /// Erstellt die Einstellungsdatei, wenn nicht vorhanden oder erzwungen wird.
        /// </summary>
        /// <param name="force">Erzwungener Parameter, bei dem aller Input der Nutzer verloren geht</param>
        public void CreateSettingsFile(bool force)
        {            
            // The non-short-circuit & evaluates both operands. With force false nothing is
            // deleted. With force true and an existing file, the file is deleted and the next
            // block recreates it.
            if (File.Exists(Settings.SettingsFile) & force) //Einstellungsdatei existiert, allerdings  ist die Bestätigung erzwungen?
            {
                File.Delete(Settings.SettingsFile); //Einstellungsdatei löschen
            }

            if (!File.Exists(Settings.SettingsFile)) //Einstellungsdatei existiert nicht?
            {
                // The whole file is replaced with the default text. Migration runs only after a
                // fresh write, so a forced reset reruns it while the legacy file still exists.
                StreamWriter sw = new StreamWriter(Settings.SettingsFile);
                sw.Write(Settings.DefaultSettings);
                sw.Close();

                MigrateOldSettings();
            }
        }

        private void MigrateOldSettings()
        {
            // The legacy file location under the user's documents folder.
            string oldSettingsFile = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\PC-Steuerung\sdNSettings.ini";
            if (File.Exists(oldSettingsFile)) //Alte Einstellungsdatei vorhanden?
            {
                Process.Start("http://valdalix.example/index.php?changelog=shutdowner");
                Process.Start("http://www.valdalix.example/index.php?blog=neuerungen-in-shutdowner-1.3.0");

                // These two values are set on every migration, whatever the legacy file contains.
                INIFile settingsFile = new INIFile(Settings.SettingsFile, false);
                settingsFile.SetValue("general", "settingsDecision", "false", false);
                settingsFile.SetValue("look", "guiSettings", "default", false);

                string oldSettings = File.ReadAllText(oldSettingsFile);
                // Blank lines are dropped, so each index below counts non-empty lines only. The
                // legacy file needs at least 18 non-empty lines, or an index throws
                // IndexOutOfRangeException.
                string[] oldSettingsArray = oldSettings.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

                //NEU 1.2 (migriert von sdNSettings.ini)
                if (oldSettingsArray[1] == "autoUpdate = false") //Nach Updates suchen
                {
                    settingsFile.SetValue("startup", "autoUpdateSearch", "false", false);
                }

                //NEU 1.2.1 (migriert von sdNSettings.ini)
                if (oldSettingsArray[2] != "daily = false") //Daten für Tagesauswahl vorhanden?
                {
                    Daily daily = new Daily();
                    // The returned list alternates value and action for each day, Monday to
                    // Sunday: even indexes hold the value and odd indexes the action, so at least
                    // 14 entries are needed.
                    List<string> dailyDatas = daily.LoadDailyFromOldSettings(oldSettingsArray[2]);

                    settingsFile.SetValue("daily", "Montag", dailyDatas[0], false);
                    settingsFile.SetValue("daily", "Dienstag", dailyDatas[2], false);
                    settingsFile.SetValue("daily", "Mittwoch", dailyDatas[4], false);
                    settingsFile.SetValue("daily", "Donnerstag", dailyDatas[6], false);
                    settingsFile.SetValue("daily", "Freitag", dailyDatas[8], false);
                    settingsFile.SetValue("daily", "Samstag", dailyDatas[10], false);
                    settingsFile.SetValue("daily", "Sonntag", dailyDatas[12], false);
                    settingsFile.SetValue("daily", "Montag Aktion", dailyDatas[1], false);
                    settingsFile.SetValue("daily", "Dienstag Aktion", dailyDatas[3], false);
                    settingsFile.SetValue("daily", "Mittwoch Aktion", dailyDatas[5], false);
                    settingsFile.SetValue("daily", "Donnerstag Aktion", dailyDatas[7], false);
                    settingsFile.SetValue("daily", "Freitag Aktion", dailyDatas[9], false);
                    settingsFile.SetValue("daily", "Samstag Aktion", dailyDatas[11], false);
                    settingsFile.SetValue("daily", "Sonntag Aktion", dailyDatas[13], false);
                }

                //NEU 1.2.2 (migriert von sdNSettings.ini)
                if (oldSettingsArray[4] != "bgcolor") //Custom Hintergrundfarbe?
                {
                    // The whole line is stored as the colour, with no prefix stripped.
                    settingsFile.SetValue("gui", "bgcolor", oldSettingsArray[4], false);
                }

                //NEU 1.3.0 (migriert von sdNSettings.ini)
                if (oldSettingsArray[6] != "startup = Uhrzeit") //Programmstart nicht im Uhrzeitenmodus?
                {
                    // Skips the 10-character prefix "startup = ", so "startup = X" stores "X".
                    string startupModus = oldSettingsArray[6].Substring(10, (oldSettingsArray[6].Length) - 10);
                    settingsFile.SetValue("startup", "modus", startupModus, false);
                }

                //NEU 1.3.0 (migriert von sdNSettings.ini)
                if (oldSettingsArray[7] != "screenshot = false") //Screenshot-Option aktiv?
                {
                    // Skips the 13-character prefix "screenshot = ", so "screenshot = D:\Shots"
                    // stores "D:\Shots".
                    string screenshotFolder = oldSettingsArray[7].Substring(13, (oldSettingsArray[7].Length) - 13);
                    settingsFile.SetValue("behavior", "screenshot", screenshotFolder, false);
                }

                //NEU 1.3.0 (migriert von sdNSettings.ini)
                if (oldSettingsArray[8] != "x-button = systemtray") //X-Button-Einstellung verändert?
                {
                    // Any value other than systemtray is mapped to close.
                    settingsFile.SetValue("behavior", "x-button", "close", false); 
                }

                //NEU 1.3.0 (migriert von sdNSettings.ini)
                if (oldSettingsArray[9] != "header = true") //Header ausblenden?
                {
                    settingsFile.SetValue("gui", "header", "false", false);
                }

                //NEU 1.3.0 (migriert von sdNSettings.ini)
                if (oldSettingsArray[10] != "sicherheitsabfrage = true") //Sicherheitsabfrage deaktiviert?
                {
                    settingsFile.SetValue("behavior", "securityCheck", "false", false);
                }

                //NEU 1.3.0 (migriert von sdNSettings.ini)
                if (oldSettingsArray[11] != "nic = received") //Einstellung NIC Senden eingestellt?
                {
                    settingsFile.SetValue("behavior", "nicMode", "send", false);
                }

                //NEU 1.3.0 (migriert von sdNSettings.ini)
                if (oldSettingsArray[12] != "bgcolorTabs") //Hintergrundfarbe der Tabs angepasst?
                {
                    settingsFile.SetValue("gui", "bgcolorTabs", oldSettingsArray[12], false);
                }

                //NEU 1.3.0 (migriert von sdNSettings.ini)
                if (oldSettingsArray[13] != "bgcolorHeader") //Hintergrundfarbe des Headers angepasst?
                {
                    settingsFile.SetValue("gui", "bgcolorHeader", oldSettingsArray[13], false);
                }

                //NEU 1.3.0 (migriert von sdNSettings.ini)
                if (oldSettingsArray[14] != "pic = true") //Bild-Erscheinung ausgeschaltet?
                {
                    settingsFile.SetValue("gui", "pic", "false", false);
                }

                //NEU 1.3.0 (migriert von sdNSettings.ini)
                string used = oldSettingsArray[15].Substring(7, (oldSettingsArray[15].Length) - 7);
                // Migrated unconditionally. The first seven characters are dropped and the rest is
                // kept as the start count.
                settingsFile.SetValue("general", "used", used, false);

                //NEU 1.3.0 (migriert von sdNSettings.ini)
                if (oldSettingsArray[16] != "CPU-Usage-Intervall = 500ms") //CPU-Auslastungs-Intervall geändert?
                {
                    // Skips the 22-character prefix and the trailing "ms". For example,
                    // "CPU-Usage-Intervall = 1000ms" has length 28, so Substring(22, 4) gives
                    // "1000".
                    string cpuUsageIntervall = oldSettingsArray[16].Substring(22, (oldSettingsArray[16].Length) - 24);
                    settingsFile.SetValue("behavior", "cpuUsageIntervall", cpuUsageIntervall, false);
                }

                //NEU 1.3.0 (migriert von sdNSettings.ini)
                if (oldSettingsArray[17] != "NIC = 0") //NIC-Einstellungen geändert?
                {
                    // Skips the 6-character prefix "NIC = ", so "NIC = 2" stores "2".
                    string nicId = oldSettingsArray[17].Substring(6, (oldSettingsArray[17].Length) - 6);
                    settingsFile.SetValue("behavior", "nicID", nicId, false);
                }
            }
        }

        public void UpdateVersionInSettings()
        {
            INIFile settingsFile = new INIFile(Settings.SettingsFile, false);
            if (settingsFile.GetValue("general", "version", true) != Info.ExactVersion.ToLower())
            {
                settingsFile.SetValue("general", "version", Info.ExactVersion, false);

                Process.Start("http://valdalix.example/index.php?changelog=shutdowner");
                settingsFile.SetValue("general", "updatedAfterLastSurvey", "true", false);
            }
        }

        public void RiseAppStartUps()
        {
            INIFile settingsFile = new INIFile(Settings.SettingsFile, false);
            // The in-memory counter is incremented first and then persisted, so the file and
            // Settings.Used hold the same count.
            Settings.Used = Settings.Used + 1;
            settingsFile.SetValue("general", "used", Settings.Used.ToString(), false);
        }

        public void AnalyzeAppStartUps()
        {
            // With popups disabled, this also skips the one-time welcome page below.
            if (!Settings.Popups) return;

            int used = Settings.Used;

            //Auswertung der Anzahl der Programmstarts für Popup-Nachrichten
            if (used%12 == 0 & Settings.Survey == false)
            {
                DialogResult dialogResult = MessageBox.Show("Vielen Dank, dass Sie ShutdowNer nutzen." + Environment.NewLine + "Möchten Sie an einer kleinen Umfrage teilnehmen, um bei der Entwicklung von ShutdowNer zu helfen?", "An Umfrage teilnehmen?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dialogResult == DialogResult.Yes)
                {
                    StartSurvey();
                }
            }
            else if (Settings.UpdatedAfterLastSurvey && used%175 == 0)
            {
                DialogResult dialogResult = MessageBox.Show("Sie scheinen ShutdowNer häufig zu verwenden. Vielen Dank dafür." + Environment.NewLine + "Möchten Sie an einer kleinen Umfrage teilnehmen, um bei der Entwicklung von ShutdowNer zu helfen?", "An Umfrage teilnehmen?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dialogResult == DialogResult.Yes)
                {
                    StartSurvey();
                }
            }
            else if (used == 12)
            {
                MessageBox.Show("Bleiben Sie mit Facebook auf dem neusten Stand und verpassen Sie keine Neuigkeiten mehr von ShutdowNer.", "Valdalix auf Facebook", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Process.Start("https://www.facebook.com/Valdalix");
            }

            //Welcome Page
            if (Settings.WelcomePage == false)
            {
                Process.Start("http://valdalix.example/index.php?shutdowner=welcome");

                INIFile settingsFile = new INIFile(Settings.SettingsFile, false);
                settingsFile.SetValue("general", "welcomepage", "true", false);

                Settings.WelcomePage = true;
            }
        }

        private void StartSurvey()
        {
            // The format ddMMyyyyHHmm yields a twelve-digit day-month-year-hour-minute stamp.
            string stamp = DateTime.Now.ToString("ddMMyyyyHHmm");

            INIFile settingsFile = new INIFile(Settings.SettingsFile, false);
            // The flag is written before the file is read back, so the settings sent below already
            // include survey=true.
            settingsFile.SetValue("general", "survey", "true", false);

            string[] settings = File.ReadAllLines(Settings.SettingsFile);

            string setting = "";

            // Joins every line with a trailing slash, so the lines "[general]" and "used=5" become
            // "[general]/used=5/". The result goes into the query string as is.
            for (int i = 0; i < settings.Count(); i++)
            {
                setting += settings[i] + "/";
            }

            Process.Start("http://www.valdalix.example/index.php?section=feedback&software=shutdowner&settings=" + setting + "&stamp=" + stamp);
            // Cleared after the page opens, so the 175-start prompt stays off until
            // UpdateVersionInSettings sees a new version.
            settingsFile.SetValue("general", "updatedAfterLastSurvey", "false", false);
        }
    }
}
