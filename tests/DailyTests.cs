/*
 * Tests the weekday schedule kept by Daily, where each day holds a time and an action that
 * ApplyDailyTime saves together and that are read back per day or for today. Advanced mode is
 * expected to switch on whenever any day's time or action differs from Monday's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace ShutdowNer.Tests
{
    public class DailyTests
    {
        [Fact]
        public void WeekIsSavedReadAndReset()
        {
            // An unknown action name in the file reads back as the default "Herunterfahren".
            Here.NewSettings("[daily]", "Montag Aktion=Unsinn");
            Daily daily = new Daily();
            Assert.Equal("Herunterfahren", daily.LoadDailyAction("Montag"));

            // The seventh time, "false", reads back as "hh:mm:ss", which marks a day without a
            // time, while that day's action is still stored.
            List<string> times = new List<string> { "01:00:00", "02:00:00", "03:00:00", "04:00:00", "05:00:00", "06:00:00", "false" };
            List<string> actions = new List<string> { "Herunterfahren (Hybrid)", "Neu Starten", "Abmelden", "Sperren", "Ruhezustand", "Standby", "Herunterfahren" };
            daily.ApplyDailyTime(times, actions);

            Assert.Equal(times.Take(6).Concat(new[] { "hh:mm:ss" }), Here.Days.Select(d => daily.LoadDailyTime(d)));
            Assert.Equal(actions, Here.Days.Select(d => daily.LoadDailyAction(d)));
            // DayOfWeek numbers Sunday as 0, so adding 6 modulo 7 maps Monday to 0 and Sunday to
            // 6, matching the order of Days; for example, Sunday gives (0+6)%7 = 6.
            int today = ((int)DateTime.Today.DayOfWeek + 6) % 7;
            Assert.Equal(daily.LoadDailyTime(Here.Days[today]), daily.LoadDailyTime());
            Assert.Equal(actions[today], daily.LoadDailyAction());

            // Null lists reset every day to no time and the default action.
            daily.ApplyDailyTime(null, null);

            Assert.All(Here.Days, d => Assert.Equal("hh:mm:ss", daily.LoadDailyTime(d)));
            Assert.All(Here.Days, d => Assert.Equal("Herunterfahren", daily.LoadDailyAction(d)));
        }

        [Fact]
        public void AdvancedModeWhenAnyDayDiffersFromMonday()
        {
            Settings.CreateSettingsFolder();
            Settings.CreateSettingsFile(true);
            Daily daily = new Daily();
            Assert.False(daily.CheckForAdvancedMode());

            List<string> times = Enumerable.Repeat("22:00:00", 7).ToList();
            List<string> actions = Enumerable.Repeat("Sperren", 7).ToList();
            daily.ApplyDailyTime(times, actions);
            Assert.False(daily.CheckForAdvancedMode());

            // Changing only Sunday's action, or further down only Thursday's time, is enough to
            // turn advanced mode on.
            actions[6] = "Standby";
            daily.ApplyDailyTime(times, actions);
            Assert.True(daily.CheckForAdvancedMode());

            actions[6] = "Sperren";
            times[3] = "23:00:00";
            daily.ApplyDailyTime(times, actions);
            Assert.True(daily.CheckForAdvancedMode());
        }
    }
}
