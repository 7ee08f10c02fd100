/*
 * Tests the startup path: the first run, a failure during start, migration of an old settings
 * file, reset to defaults, version recording and counting of starts. Each test first calls
 * Here.Fresh or Here.NewSettings so it begins from a known file. Browser openings are checked by
 * waiting for the recorded "browser ..." command.
 */
using System;
using System.IO;
using System.Linq;
using Valdalix.IO.ConfigFiles;
using Xunit;

namespace ShutdowNer.Tests
{
    public class StartupTests
    {
        /// <summary>
        /// The reader exists before each test writes its file, so the asserted values show GetValue
        /// reading the file as it is at the moment of the call.
        /// </summary>
        private readonly INIFile _File = new INIFile(Settings.SettingsFile, false);

        [Fact]
        public void FirstStartWritesDefaultsAndOpensWelcomePage()
        {
            Here.Fresh();

            // RunMain returns null when the start raises no error; on failure it returns the
            // message and the full exception text, as the next test reads them.
            Assert.Null(Here.RunMain());

            Here.WaitFor("browser http://valdalix.example/index.php?shutdowner=welcome");
            string[] lines = File.ReadAllLines(Settings.SettingsFile);
            string[] defaults = Settings.DefaultSettings.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            // The written file must equal DefaultSettings line for line, apart from used, which
            // the first start raises from 0 to 1, and the added welcomepage=true line.
            Assert.Equal(defaults.Where(l => l != "used=0"), lines.Where(l => l != "used=1" && l != "welcomepage=true"));
            Assert.Equal("1", _File.GetValue("general", "used", false));
            Assert.Equal("true", _File.GetValue("general", "welcomepage", false));
        }

        [Fact]
        public void ErrorOnStartShowsFormError()
        {
            Here.Fresh();
            string folder = Path.GetDirectoryName(Settings.SettingsFile);
            Directory.CreateDirectory(Path.GetDirectoryName(folder));
            // A plain file at the path where the settings folder belongs makes
            // CreateSettingsFolder fail with an IOException, which the start reports through the
            // error form. The file is deleted afterwards so that later tests can create the
            // folder.
            File.WriteAllText(folder, "kein Ordner");

            string[] error = Here.RunMain();

            Assert.Contains(folder, error[0]);
            // The full text starts with the exception type and the same message, and its stack
            // trace names CreateSettingsFolder.
            Assert.StartsWith("System.IO.IOException: " + error[0], error[1]);
            Assert.Contains("ShutdowNer.Startup.CreateSettingsFolder", error[1]);
            File.Delete(folder);
        }

        [Fact]
        public void OldSettingsAreMigratedUnderTheKeysThatLoadSettingsReads()
        {
            Here.Fresh();
            Directory.CreateDirectory(Path.GetDirectoryName(Here.OldSettingsFile));
            // The old format has one section of "key = value" pairs, the whole week in a single
            // daily line of "Day: HHMMSS - action" entries joined by ';', and bare color lines
            // whose order decides which color each one becomes.
            File.WriteAllLines(Here.OldSettingsFile, new string[] { "[sdNSettings]", "autoUpdate = false",
                "daily = Montag: 223000 - Herunterfahren;Dienstag: 223000 - Neu Starten;Mittwoch: 210000 - Abmelden;Donnerstag: 223000 - Sperren;Freitag: 233000 - Ruhezustand;Samstag: 000000 - Standby;Sonntag: 200000 - Herunterfahren",
                "", "version = 1.2.2", "#336699", "lang = de", "startup = Countdown", "screenshot = false", "x-button = close", "header = false",
                "sicherheitsabfrage = false", "nic = send", "#112233", "#445566", "pic = false", "used = 41", "CPU-Usage-Intervall = 1000ms", "NIC = 3" });

            new Startup().CreateSettings();
            Settings.LoadSettings();

            // Migrating from the old file also opens the changelog and the news page.
            Here.WaitFor("browser http://valdalix.example/index.php?changelog=shutdowner");
            Here.WaitFor("browser http://www.valdalix.example/index.php?blog=neuerungen-in-shutdowner-1.3.0");
            Assert.False(Settings.AutoUpdateSearch);
            Assert.Equal("countdown", Settings.Modus);
            Assert.True(Settings.XButtonExit);
            Assert.False(Settings.SecurityCheck);
            // The three bare colors map in order to BGColor, BGColorTabs and BGColorHeader.
            Assert.Equal(new object[] { "#336699", "#112233", "#445566", false, false }, new object[] { Settings.BGColor, Settings.BGColorTabs, Settings.BGColorHeader, Settings.Header, Settings.Pic });
            // "1000ms" is read as 1000, and the start count of 41 carries over.
            Assert.Equal(new object[] { "send", 3, 1000, 41 }, new object[] { Settings.NICMode, Settings.NICID, Settings.CpuUsageIntervall, Settings.Used });
            Daily daily = new Daily();
            // Each six-digit time is split into hours, minutes and seconds, so 223000 becomes
            // "22:30:00".
            Assert.Equal(new string[] { "22:30:00", "22:30:00", "21:00:00", "22:30:00", "23:30:00", "00:00:00", "20:00:00" }, Here.Days.Select(d => daily.LoadDailyTime(d)));
            Assert.Equal(new string[] { "Herunterfahren", "Neu Starten", "Abmelden", "Sperren", "Ruhezustand", "Standby", "Herunterfahren" }, Here.Days.Select(d => daily.LoadDailyAction(d)));
            File.Delete(Here.OldSettingsFile);
        }

        [Fact]
        public void ResetReplacesTheFileByTheDefaults()
        {
            Here.NewSettings("[general]", "used=99");
            // With false, the existing file is kept; with true, both Settings and Startup
            // overwrite it with exactly DefaultSettings.
            Settings.CreateSettingsFile(false);
            Assert.Equal("99", _File.GetValue("general", "used", false));

            Settings.CreateSettingsFolder();
            Settings.CreateSettingsFile(true);
            Assert.Equal(Settings.DefaultSettings, File.ReadAllText(Settings.SettingsFile));

            _File.SetValue("general", "used", "99", false);
            new Startup().CreateSettingsFile(true);
            Assert.Equal(Settings.DefaultSettings, File.ReadAllText(Settings.SettingsFile));
        }

        [Fact]
        public void NewVersionIsRecordedAndOpensTheChangelog()
        {
            Here.NewSettings("[general]", "version=1.3.0 (final)");
            // A stored version that differs from Info.ExactVersion is replaced, the changelog
            // opens and updatedAfterLastSurvey is set; a second call, once the version is current,
            // leaves that flag as it was.
            new Startup().UpdateVersionInSettings();

            Here.WaitFor("browser http://valdalix.example/index.php?changelog=shutdowner");
            Assert.Equal(Info.ExactVersion, _File.GetValue("general", "version", false));
            Assert.Equal("true", _File.GetValue("general", "updatedAfterLastSurvey", false));

            _File.SetValue("general", "updatedAfterLastSurvey", "false", false);
            new Startup().UpdateVersionInSettings();
            Assert.Equal("false", _File.GetValue("general", "updatedAfterLastSurvey", false));
        }

        [Fact]
        public void RiseAppStartUpsCountsInMemoryAndFile()
        {
            Here.NewSettings("[general]", "used=4");
            Settings.Used = 4;

            // Both Settings.Used and the used key go up by one, here from 4 to 5.
            new Startup().RiseAppStartUps();

            Assert.Equal(5, Settings.Used);
            Assert.Equal("5", _File.GetValue("general", "used", false));
        }

        [Fact]
        public void WelcomePageOpensOnceAndNothingWithoutPopups()
        {
            Here.NewSettings("[general]", "used=5");
            Settings.Used = 5;
            Settings.WelcomePage = false;
            Settings.Popups = false;
            // With popups off, nothing is opened and welcomepage is not written.
            new Startup().AnalyzeAppStartUps();
            Assert.Null(_File.GetValue("general", "welcomepage", false));

            Settings.Popups = true;
            // Two calls open the welcome page only once, because the first sets WelcomePage and
            // writes welcomepage=true, and the second call sees that.
            new Startup().AnalyzeAppStartUps();
            new Startup().AnalyzeAppStartUps();

            Here.WaitFor("browser http://valdalix.example/index.php?shutdowner=welcome");
            // The pause gives a late second launch time to show up before the log is asserted to
            // hold exactly one line.
            System.Threading.Thread.Sleep(1000);
            Assert.Single(File.ReadAllLines("standins.log"));
            Assert.True(Settings.WelcomePage);
            Assert.Equal("true", _File.GetValue("general", "welcomepage", false));
        }
    }
}
