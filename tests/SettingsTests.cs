/*
 * Tests how Settings.LoadSettings turns raw INI text into typed, bounded settings, and how INIFile
 * reads and writes that file. The first test writes mostly invalid values and checks each clamp or
 * fallback. The second test checks case-insensitive lookup and that SetValue edits the file in
 * place, keeping comments and blank lines.
 */
using System.IO;
using Valdalix.IO.ConfigFiles;
using Xunit;

namespace ShutdowNer.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void LoadSettingsClampsAndFallsBack()
        {
            Here.NewSettings("[general]", "used=abc", "survey=yes", "[startup]", "modus=Countdown", "autoUpdateSearch=0",
                "[behavior]", "updateChannel=nightly", "screenshot=" + Path.GetTempPath(), "x-button=exit", "securityCheck=no",
                "dialogBeforeActionCountdown=999", "cpuUsageIntervall=-5", "nicMode=SEND", "nicID=-4", "popups=false",
                "[GUI]", "bgcolortabs=#ABCDEF", "header=0", "formSettingsClassicGui=1");
            Settings.LoadSettings();

            // Values that don't parse as numbers or flags, such as "abc" and "yes", fall back to
            // defaults, "Countdown" is lowercased, and the unknown channel "nightly" becomes
            // "final".
            Assert.Equal(new object[] { 1, true, "countdown", false, "final", Path.GetTempPath(), true, false },
                new object[] { Settings.Used, Settings.Survey, Settings.Modus, Settings.AutoUpdateSearch, Settings.UpdateChannel, Settings.Screenshot, Settings.XButtonExit, Settings.SecurityCheck });
            // A countdown of 999 is clamped to 300, an interval of -5 gives 500 and a nicID of -4
            // gives 0; "#ABCDEF" is stored lowercase, and bgcolor, which is never set, stays
            // "default".
            Assert.Equal(new object[] { 300, 500, "send", 0, false, "#abcdef", "default", false, true },
                new object[] { Settings.DialogBeforeActionCountdown, Settings.CpuUsageIntervall, Settings.NICMode, Settings.NICID, Settings.Popups, Settings.BGColorTabs, Settings.BGColor, Settings.Header, Settings.FormSettingsClassicGui });

            // Most keys are missing here, so this assert also shows the defaults: a countdown of
            // -1 gives 30, not 0, and the non-numeric interval gives 500.
            Here.NewSettings("[behavior]", "dialogBeforeActionCountdown=-1", "cpuUsageIntervall=viel");
            Settings.LoadSettings();

            Assert.Equal(new object[] { 0, false, "uhrzeit", true, null, false, true, 30, 500, "received", true, true, true, false },
                new object[] { Settings.Used, Settings.Survey, Settings.Modus, Settings.AutoUpdateSearch, Settings.Screenshot, Settings.XButtonExit, Settings.SecurityCheck,
                    Settings.DialogBeforeActionCountdown, Settings.CpuUsageIntervall, Settings.NICMode, Settings.Popups, Settings.Header, Settings.FormMainClassicGui, Settings.FormSettingsClassicGui });
        }

        [Fact]
        public void IniFileReadsAnyCaseAndWritesInPlace()
        {
            Here.NewSettings("; Kommentar", "", "[general]", "Version = 1.0", "", "[gui]", "bgcolorTabs=Rot");
            INIFile file = new INIFile(Settings.SettingsFile, false);

            // Section and key lookup ignore case, and a third argument of true returns the value
            // lowercased, so "Rot" reads as "rot".
            Assert.Equal("1.0", file.GetValue("GENERAL", "version", false));
            Assert.Equal("rot", file.GetValue("gui", "bgcolortabs", true));
            // A missing key, a missing section and a missing file all give null.
            Assert.Null(file.GetValue("gui", "pic", true));
            Assert.Null(file.GetValue("daily", "Montag", true));
            Assert.Null(new INIFile(Settings.SettingsFile + ".fehlt", false).GetValue("gui", "pic", true));

            // An existing key is rewritten where it stands, with the name as passed and no spaces
            // around the '='; a new key goes after the section's last entry and before the blank
            // line; a new section is appended at the end after a blank line.
            file.SetValue("general", "version", "2.0", false);
            file.SetValue("general", "used", "3", false);
            file.SetValue("daily", "Montag", "false", false);

            Assert.Equal(new string[] { "; Kommentar", "", "[general]", "version=2.0", "used=3", "", "[gui]", "bgcolorTabs=Rot", "", "[daily]", "Montag=false" },
                File.ReadAllLines(Settings.SettingsFile));
        }
    }
}
