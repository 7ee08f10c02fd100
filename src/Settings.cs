/*
 * Holds all user settings as static properties, along with the settings file location, the default
 * file text, and the code that creates and loads the INI file. CreateSettingsFile needs the folder
 * made by CreateSettingsFolder, because StreamWriter does not create directories, and LoadSettings
 * reads whatever file is present. Each value read goes through a property setter that clamps or
 * replaces values out of range, so hand-edited files still give valid properties. No member here
 * writes changed properties back to the file.
 */
using System;
using System.IO;
using Valdalix.IO.ConfigFiles;

namespace ShutdowNer
{
    static class Settings
    {
        // SettingsFile
        internal static string SettingsFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Valdalix\\" + Info.ApplicationName + "\\settings.ini";

        // GENERAL
        private static int _Used = 0;
        /// <summary>
        /// Negative values become 1 rather than 0; zero and above are kept.
        /// </summary>
        internal static int                 Used { get { return _Used; }                    set { if (value >= 0) { _Used = value; } else { _Used = 1; } } }
        internal static bool                Survey { get; set; }
        internal static bool                WelcomePage { get; set; }
        internal static bool                UpdatedAfterLastSurvey { get; set; }

        // STARTUP
        internal static bool                AutoUpdateSearch { get; set; }
        internal static bool                AutoUpdateInstall { get; set; }
        private static string               _Modus;
        /// <summary>
        /// Accepts the six mode names in any case and stores them in lower case; anything else
        /// becomes "uhrzeit". A null value throws on ToLower, so callers must replace null first.
        /// </summary>
        internal static string              Modus{get { return _Modus; }                     set { if (value.ToLower() == "uhrzeit" || value.ToLower() == "countdown" || value.ToLower() == "cpu-usage" || value.ToLower() == "datei-überwachung" || value.ToLower() == "netzwerk-auslastung" || value.ToLower() == "prozess-überwachung")      { _Modus = value.ToLower(); }      else { _Modus = "uhrzeit"; } } }
        
        // BEHAVIOR
        private static string               _UpdateChannel;
        /// <summary>
        /// Accepts "final" or "beta" in any case and stores them in lower case; anything else
        /// becomes "final".
        /// </summary>
        internal static string              UpdateChannel { get { return _UpdateChannel; }   set { if (value.ToLower() == "final" || value.ToLower() == "beta")   { _UpdateChannel = value.ToLower(); }   else { _UpdateChannel = "final"; } } }
        private static string               _Screenshot;
        /// <summary>
        /// The path is kept only if the folder exists when assigned, otherwise null; the default
        /// value "false" therefore ends up null unless a folder of that name exists relative to the
        /// working directory.
        /// </summary>
        internal static string              Screenshot { get { return _Screenshot; }         set { if (Directory.Exists(value)) { _Screenshot = value; } else { _Screenshot = null; } } }
        internal static bool                XButtonExit { get; set; }
        internal static bool                SecurityCheck { get; set; }
        private static int                  _DialogBeforeActionCountdown = 0;
        /// <summary>
        /// Values from 0 to 300 are kept, higher values are clamped to 300, and negatives fall back
        /// to 30: 500 gives 300, while -5 gives 30.
        /// </summary>
        internal static int                 DialogBeforeActionCountdown { get { return _DialogBeforeActionCountdown; }      set { if (value >= 0 && value <= 300) { _DialogBeforeActionCountdown = value; } else if (value > 300) { _DialogBeforeActionCountdown = 300; } else { _DialogBeforeActionCountdown = 30; } } }
        private static int                  _CpuUsageIntervall = 0;
        /// <summary>
        /// Zero or negative falls back to 500; any positive value is kept, with no upper bound.
        /// </summary>
        internal static int                 CpuUsageIntervall { get { return _CpuUsageIntervall; }                          set { if (value >  0) { _CpuUsageIntervall = value; } else { _CpuUsageIntervall = 500; } } }
        private static string               _NICMode;
        /// <summary>
        /// Only "received" or "send" in any case, stored in lower case; anything else becomes
        /// "received".
        /// </summary>
        internal static string              NICMode { get { return _NICMode; }                                              set { if (value.ToLower() == "received" || value.ToLower() == "send") { _NICMode = value.ToLower(); } else { _NICMode = "received"; } } }
        private static int                  _NICID = 0;
        /// <summary>
        /// Negative ids become 0.
        /// </summary>
        internal static int                 NICID { get { return _NICID; }                                                  set { if (value >= 0) { _NICID = value; } else { _NICID = 0;  } } }
        internal static bool                AdvancedFeatures{ get; set; }
        internal static bool                Popups { get; set; }

        // GUI
        internal static string              BGColor { get; set; }
        internal static string              BGColorTabs { get; set; }
        internal static string              BGColorHeader { get; set; }
        internal static bool                Header { get; set; }
        internal static bool                Pic { get; set; }
        internal static bool                FormMainClassicGui { get; set; }
        internal static bool                FormSettingsClassicGui { get; set; }

        //---------------------------------------
        // SETTINGS FUNCTIONS
        //---------------------------------------

        // Default Settings
        private static string _DefaultSettings = "; Konfigurationsdatei von " + Info.ApplicationName + Environment.NewLine +
                                                 "; Änderungen an dieser Datei können zu Inkompatibilitäten führen." + Environment.NewLine +
                                                 "; Ein Löschen dieser Datei setzt " + Info.ApplicationName + " wieder auf Werkszustand zurück." + Environment.NewLine +
                                                 Environment.NewLine +
                                                 "[general]" + Environment.NewLine +
                                                 "version=" + Info.ExactVersion + Environment.NewLine +
                                                 "used=0" + Environment.NewLine +
                                                 "survey=false" + Environment.NewLine +
                                                 Environment.NewLine +
                                                 "[startup]" + Environment.NewLine +
                                                 "autoUpdateSearch=true" + Environment.NewLine +
                                                 "autoUpdateInstall=false" + Environment.NewLine +
                                                 "modus=Uhrzeit" + Environment.NewLine +
                                                 Environment.NewLine +
                                                 "[behavior]" + Environment.NewLine +
                                                 "updateChannel=" + Info.CurrentRelease + Environment.NewLine +
                                                 "screenshot=false" + Environment.NewLine +
                                                 "x-button=systemtray" + Environment.NewLine +
                                                 "securityCheck=true" + Environment.NewLine +
                                                 "dialogBeforeActionCountdown=30" + Environment.NewLine +
                                                 "cpuUsageIntervall=500" + Environment.NewLine +
                                                 "nicMode=received" + Environment.NewLine +
                                                 "nicID=0" + Environment.NewLine +
                                                 "advancedFeatures=false" + Environment.NewLine +
                                                 "popups=true" + Environment.NewLine +
                                                 Environment.NewLine +
                                                 "[gui]" + Environment.NewLine +
                                                 "formMainClassicGui=true" + Environment.NewLine +
                                                 "formSettingsClassicGui=false" + Environment.NewLine +
                                                 Environment.NewLine +
                                                 "[daily]" + Environment.NewLine +
                                                 "Montag=false" + Environment.NewLine +
                                                 "Montag Aktion=Herunterfahren" + Environment.NewLine +
                                                 "Dienstag=false" + Environment.NewLine +
                                                 "Dienstag Aktion=Herunterfahren" + Environment.NewLine +
                                                 "Mittwoch=false" + Environment.NewLine +
                                                 "Mittwoch Aktion=Herunterfahren" + Environment.NewLine +
                                                 "Donnerstag=false" + Environment.NewLine +
                                                 "Donnerstag Aktion=Herunterfahren" + Environment.NewLine +
                                                 "Freitag=false" + Environment.NewLine +
                                                 "Freitag Aktion=Herunterfahren" + Environment.NewLine +
                                                 "Samstag=false" + Environment.NewLine +
                                                 "Samstag Aktion=Herunterfahren" + Environment.NewLine +
                                                 "Sonntag=false" + Environment.NewLine +
                                                 "Sonntag Aktion=Herunterfahren";
        /// <summary>
        /// The default text is built once from Info values, so its version line is ExactVersion and
        /// its update channel is CurrentRelease. It omits welcomepage, updatedAfterLastSurvey, the
        /// colour keys, header and pic, so LoadSettings uses its own fallbacks for those.
        /// </summary>
        internal static string DefaultSettings { get { return _DefaultSettings; } }

        // Folder/File Functions
        internal static void CreateSettingsFolder()
        {
            // A bare file name has no directory part, so there is nothing to create.
            if (Settings.SettingsFile.Contains("\\"))
            {
                String DirName = Path.GetDirectoryName(Settings.SettingsFile);

                if (!Directory.Exists(DirName))
                {
                    // CreateDirectory also creates missing parent folders, so both nested levels
                    // are made in one call.
                    Directory.CreateDirectory(DirName);
                }
            }
        }

        internal static void CreateSettingsFile(bool force = false)
        {
            // With force, an existing file is deleted so the next check writes fresh defaults;
            // without force, an existing file is left alone.
            if (File.Exists(Settings.SettingsFile) == true && force == true)
            {
                File.Delete(Settings.SettingsFile);
            }

            if (File.Exists(Settings.SettingsFile) == false)
            {
                // StreamWriter throws if the folder is missing, so CreateSettingsFolder has to run
                // first.
                StreamWriter sw = new StreamWriter(Settings.SettingsFile);

                sw.Write(_DefaultSettings);
                sw.Close();
            }
        }

        // Load Settings
        internal static void LoadSettings()
        {
            string value;

            // One INIFile instance serves every read below; the third argument is true for every
            // key except screenshot.
            var set_read = new INIFile(Settings.SettingsFile, false);

            // general
            try
            {
                // Convert.ToInt32 turns a null string into 0 and throws on non-numeric text; the
                // catch then sets 1.
                Used = Convert.ToInt32(set_read.GetValue("general", "used", true));
            }
            catch
            {
                Used = 1;
            }
            // Two boolean patterns follow. Keys that default to false become true only for "true",
            // "yes" or "1"; keys that default to true become false only for "false", "no" or "0".
            // A missing key or any other text gives the default.
            value = set_read.GetValue("general", "survey", true);
            if (value == "true" || value == "yes" || value == "1")
                Survey = true;
            else
                Survey = false;

            value = set_read.GetValue("general", "welcomepage", true);
            if (value == "true" || value == "yes" || value == "1")
                WelcomePage = true;
            else
                WelcomePage = false;

            value = set_read.GetValue("general", "updatedAfterLastSurvey", true);
            if (value == "true" || value == "yes" || value == "1")
                UpdatedAfterLastSurvey = true;
            else
                UpdatedAfterLastSurvey = false;
            
            // startup
            value = set_read.GetValue("startup", "autoUpdateSearch", true);
            // autoUpdateSearch follows the second pattern: it stays on unless explicitly turned
            // off.
            if (value == "false" || value == "no" || value == "0")
                AutoUpdateSearch = false;
            else
                AutoUpdateSearch = true;

            value = set_read.GetValue("startup", "autoUpdateInstall", true);
            if (value == "true" || value == "yes" || value == "1")
                AutoUpdateInstall = true;
            else
                AutoUpdateInstall = false;

            value = set_read.GetValue("startup", "modus", true);
            // Null has to be replaced before assignment, because the Modus setter calls ToLower on
            // its value.
            if (value == null)
                value = "Uhrzeit";
            Modus = value;
            
            // Behavior
            value = set_read.GetValue("behavior", "updateChannel", true);
            // The null check protects ToLower in the setter; any other unknown text is turned into
            // "final" by the setter itself.
            if (value == null)
                UpdateChannel = "final";
            else
                UpdateChannel = value;

            // The result goes straight to the setter, which keeps it only if it names an existing
            // folder.
            Screenshot = set_read.GetValue("behavior", "screenshot", false);

            value = set_read.GetValue("behavior", "x-button", true);
            // Only "close" or "exit" make the X button quit; the default "systemtray" and any
            // other value leave it false.
            if (value == "close" || value == "exit")
                XButtonExit = true;
            else
                XButtonExit = false;

            value = set_read.GetValue("behavior", "securityCheck", true);
            if (value == "false" || value == "no" || value == "0")
                SecurityCheck = false;
            else
                SecurityCheck = true;

            // Null or non-numeric text gives 30; numeric values go through the setter's 0–300
            // clamp.
            value = set_read.GetValue("behavior", "dialogBeforeActionCountdown", true);
            if (value != null)
            {
                try
                {
                    DialogBeforeActionCountdown = Convert.ToInt32(value);
                }
                catch
                {
                    DialogBeforeActionCountdown = 30;
                }
            }
            else
                DialogBeforeActionCountdown = 30;

            // Same pattern with 500 as the fallback; the setter also turns zero and negatives into
            // 500.
            value = set_read.GetValue("behavior", "cpuUsageIntervall", true);
            if (value != null)
            {
                try
                {
                    CpuUsageIntervall = Convert.ToInt32(value);
                }
                catch
                {
                    CpuUsageIntervall = 500;
                }
            }
            else
                CpuUsageIntervall = 500;

            value = set_read.GetValue("behavior", "nicMode", true);
            // Null is replaced before assignment, because the NICMode setter calls ToLower.
            if (value == null)
                value = "received";
            NICMode = value;

            try
            {
                // A missing key converts to 0, and non-numeric text throws into the catch, so both
                // cases end up as id 0.
                NICID = Convert.ToInt32(set_read.GetValue("behavior", "nicID", true));
            }
            catch
            {
                NICID = 0;
            }

            value = set_read.GetValue("behavior", "advancedFeatures", true);
            if (value == "true" || value == "yes" || value == "1")
                AdvancedFeatures = true;
            else
                AdvancedFeatures = false;

            value = set_read.GetValue("behavior", "popups", true);
            if (value == "false" || value == "no" || value == "0")
                Popups = false;
            else
                Popups = true;

            // gui
            value = set_read.GetValue("gui", "bgcolor", true);
            // Colours stay as plain text; null becomes "default", and no further check happens
            // here.
            if (value == null)
                value = "default";
            BGColor = value;

            value = set_read.GetValue("gui", "bgcolortabs", true);
            if (value == null)
                value = "default";
            BGColorTabs = value;

            value = set_read.GetValue("gui", "bgcolorheader", true);
            if (value == null)
                value = "default";
            BGColorHeader = value;

            value = set_read.GetValue("gui", "header", true);
            // header, pic and formMainClassicGui stay on unless turned off, while
            // formSettingsClassicGui below follows the opposite pattern and stays off unless
            // turned on.
            if (value == "false" || value == "no" || value == "0")
                Header = false;
            else
                Header = true;

            value = set_read.GetValue("gui", "pic", true);
            if (value == "false" || value == "no" || value == "0")
                Pic = false;
            else
                Pic = true;

            value = set_read.GetValue("gui", "formMainClassicGui", true);
            if (value == "false" || value == "no" || value == "0")
                FormMainClassicGui = false;
            else
                FormMainClassicGui = true;

            value = set_read.GetValue("gui", "formSettingsClassicGui", true);
            if (value == "true" || value == "yes" || value == "1")
                FormSettingsClassicGui = true;
            else
                FormSettingsClassicGui = false;
        }
    }
}
