/*
 * Reads and writes a per-weekday schedule in the [daily] section of the settings INI file, with a
 * time key and a "<day> Aktion" key for each German day name. The two Load methods read one day,
 * today by default, and replace unset values with a placeholder time or the shutdown label.
 * ApplyDailyTime writes all fourteen keys, CheckForAdvancedMode reports whether the days differ,
 * and LoadDailyFromOldSettings turns one legacy string into alternating time and action entries.
 * Each call opens the file again.
 */
using System;
using System.Linq;
using Valdalix.IO.ConfigFiles;

namespace ShutdowNer
{
    class Daily
    {
        /// <summary>
        /// Set anew by every Load call, so it has no meaning between calls.
        /// </summary>
        private string _Day = "";

        internal Daily()
        {
        }

        /// <summary>
        /// The de-DE culture gives German names such as "Montag", matching the INI keys whatever
        /// the machine's own culture is.
        /// </summary>
        private void GetCurrentDay()
        {
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("de-DE");
            this._Day = ci.DateTimeFormat.GetDayName(System.DateTime.Today.DayOfWeek);
        }

        internal string LoadDailyTime(string day = null)
        {
            if (day == null)    GetCurrentDay();
            else                this._Day = day;

            var set_daily = new INIFile(Settings.SettingsFile, false);
            string daily = set_daily.GetValue("daily", this._Day, true);
            
            // The stored value "false" marks a day without a time and comes back as the
            // placeholder "hh:mm:ss"; any other value, null included, is returned as is.
            if (daily != "false")
            {
                return daily;
            }
            else
            {
                return "hh:mm:ss";
            }
        }
        internal string LoadDailyAction(string day = null)
        {
            if (day == null)    GetCurrentDay();
            else                this._Day = day;
            
            var set_daily = new INIFile(Settings.SettingsFile, false);
            string action = set_daily.GetValue("daily", this._Day + " Aktion", true);
            
            // Lower-case spellings are mapped back to the exact labels Actions compares; null or
            // any unrecognised value falls back to "Herunterfahren".
            if (action == "herunterfahren")
                return "Herunterfahren";
            else if (action == "herunterfahren (hybrid)")
                return "Herunterfahren (Hybrid)";
            else if (action == "neu starten")
                return "Neu Starten";
            else if (action == "abmelden")
                return "Abmelden";
            else if (action == "sperren")
                return "Sperren";
            else if (action == "ruhezustand")
                return "Ruhezustand";
            else if (action == "standby")
                return "Standby";
            else
                return "Herunterfahren";
        }

        internal void ApplyDailyTime(System.Collections.Generic.List<string> time, System.Collections.Generic.List<string> action)
        {
            // Passing null for both lists resets every day: action is set to the same list of
            // seven "false" values, so all fourteen keys get "false", and LoadDailyAction then
            // reads each action as shutdown.
            if (time == null && action == null)
            {
                time = new System.Collections.Generic.List<string>();
                action = new System.Collections.Generic.List<string>();

                time.Add("false");
                time.Add("false");
                time.Add("false");
                time.Add("false");
                time.Add("false");
                time.Add("false");
                time.Add("false");
                action = time;
            }

            var set_daily = new INIFile(Settings.SettingsFile, false);

            // Both lists need at least seven entries in Monday-to-Sunday order; a shorter list
            // throws ArgumentOutOfRangeException, and if only one list is null, indexing it
            // throws.
            set_daily.SetValue("daily", "Montag", time[0], false);
            set_daily.SetValue("daily", "Dienstag", time[1], false);
            set_daily.SetValue("daily", "Mittwoch", time[2], false);
            set_daily.SetValue("daily", "Donnerstag", time[3], false);
            set_daily.SetValue("daily", "Freitag", time[4], false);
            set_daily.SetValue("daily", "Samstag", time[5], false);
            set_daily.SetValue("daily", "Sonntag", time[6], false);

            set_daily.SetValue("daily", "Montag Aktion", action[0], false);
            set_daily.SetValue("daily", "Dienstag Aktion", action[1], false);
            set_daily.SetValue("daily", "Mittwoch Aktion", action[2], false);
            set_daily.SetValue("daily", "Donnerstag Aktion", action[3], false);
            set_daily.SetValue("daily", "Freitag Aktion", action[4], false);
            set_daily.SetValue("daily", "Samstag Aktion", action[5], false);
            set_daily.SetValue("daily", "Sonntag Aktion", action[6], false);
        }

        internal bool CheckForAdvancedMode()
        {
            string[] day_time = new string[7];
            string[] day_action = new string[7];

            day_time[0] = LoadDailyTime("Montag");
            day_time[1] = LoadDailyTime("Dienstag");
            day_time[2] = LoadDailyTime("Mittwoch");
            day_time[3] = LoadDailyTime("Donnerstag");
            day_time[4] = LoadDailyTime("Freitag");
            day_time[5] = LoadDailyTime("Samstag");
            day_time[6] = LoadDailyTime("Sonntag");

            day_action[0] = LoadDailyAction("Montag");
            day_action[1] = LoadDailyAction("Dienstag");
            day_action[2] = LoadDailyAction("Mittwoch");
            day_action[3] = LoadDailyAction("Donnerstag");
            day_action[4] = LoadDailyAction("Freitag");
            day_action[5] = LoadDailyAction("Samstag");
            day_action[6] = LoadDailyAction("Sonntag");

            // Each day is compared with Monday; one differing time or action is enough. Example:
            // every day "20:00:00" except Samstag at "22:00:00" returns true at i = 5.
            for (int i = 0; i < day_time.Count(); i++)
            {
                if (day_time[i] != day_time[0])
                {
                    return true;
                }
            }
            for (int j = 0; j < day_action.Count(); j++)
            {
                if (day_action[j] != day_action[0])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Splits on ':' with empty pieces dropped and ignores pieces[0]; pieces 1 to 7 give
        /// fourteen entries alternating time and action, and fewer than eight pieces make the
        /// indexing throw.
        /// </summary>
        internal System.Collections.Generic.List<string> LoadDailyFromOldSettings(string oldDailyString)
        {
            System.Collections.Generic.List<string> dailyDatas = new System.Collections.Generic.List<string>();

            string[] pieces = oldDailyString.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

            // Characters at indexes 1–2, 3–4 and 5–6 become hh:mm:ss; if a piece reads "x203000…",
            // this gives "20:30:00".
            dailyDatas.Add(pieces[1].Substring(1, 2) + ":" + pieces[1].Substring(3, 2) + ":" + pieces[1].Substring(5, 2));

            // A fixed tail, different for each piece, is cut off the action; for a 25-character
            // piece, 25 − 11 − 8 = 6 characters are taken from index 10, and a piece too short
            // makes Substring throw.
            int actionLength = pieces[1].Length - 11 - 8;
            dailyDatas.Add(pieces[1].Substring(10, actionLength));

            dailyDatas.Add(pieces[2].Substring(1, 2) + ":" + pieces[2].Substring(3, 2) + ":" + pieces[2].Substring(5, 2));

            actionLength = pieces[2].Length - 11 - 8;
            dailyDatas.Add(pieces[2].Substring(10, actionLength));

            dailyDatas.Add(pieces[3].Substring(1, 2) + ":" + pieces[3].Substring(3, 2) + ":" + pieces[3].Substring(5, 2));

            actionLength = pieces[3].Length - 11 - 10;
            dailyDatas.Add(pieces[3].Substring(10, actionLength));

            dailyDatas.Add(pieces[4].Substring(1, 2) + ":" + pieces[4].Substring(3, 2) + ":" + pieces[4].Substring(5, 2));

            actionLength = pieces[4].Length - 11 - 7;
            dailyDatas.Add(pieces[4].Substring(10, actionLength));

            dailyDatas.Add(pieces[5].Substring(1, 2) + ":" + pieces[5].Substring(3, 2) + ":" + pieces[5].Substring(5, 2));

            actionLength = pieces[5].Length - 11 - 7;
            dailyDatas.Add(pieces[5].Substring(10, actionLength));

            dailyDatas.Add(pieces[6].Substring(1, 2) + ":" + pieces[6].Substring(3, 2) + ":" + pieces[6].Substring(5, 2));

            actionLength = pieces[6].Length - 11 - 7;
            dailyDatas.Add(pieces[6].Substring(10, actionLength));

            dailyDatas.Add(pieces[7].Substring(1, 2) + ":" + pieces[7].Substring(3, 2) + ":" + pieces[7].Substring(5, 2));

            // Nothing is cut off the last piece: everything from index 10 to the end is the
            // action.
            actionLength = pieces[7].Length - 10;
            dailyDatas.Add(pieces[7].Substring(10, actionLength));

            return dailyDatas;
        }
    }
}
