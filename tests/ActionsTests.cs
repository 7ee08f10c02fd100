/*
 * Tests for the action runner, the list of offered actions and the confirmation dialog, all of
 * which read the shared static Settings. RunActionsImmediately is checked through the command
 * lines it starts, and each wait keeps the recorded order fixed before the next call is made.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace ShutdowNer.Tests
{
    public class ActionsTests
    {
        [Fact]
        public void RunActionsImmediatelyStartsWindowsCommands()
        {
            Here.Fresh();
            // With SecurityCheck off, the actions start directly without asking.
            Settings.SecurityCheck = false;
            new Actions().RunActionsImmediately("Herunterfahren");
            Here.WaitFor("shutdown.exe -s -f");
            new Actions().RunActionsImmediately("Sperren");
            Here.WaitFor("rundll32.exe user32.dll,LockWorkStation");

            // With the check back on, the unknown name starts nothing and "Abbrechen" still yields
            // the abort command, so the final list holds exactly three entries.
            Settings.SecurityCheck = true;
            new Actions().RunActionsImmediately("Unbekannt");
            new Actions().RunActionsImmediately("Abbrechen");

            Assert.Equal(new List<string> { "shutdown.exe -s -f", "rundll32.exe user32.dll,LockWorkStation", "shutdown.exe -a" }, Here.WaitFor("shutdown.exe -a"));
        }

        [Fact]
        public void AvailableActionsListHybridOnlyFromWindows8()
        {
            List<string> expected = new List<string> { "Herunterfahren", "Neu Starten", "Abmelden", "Sperren", "Ruhezustand", "Standby" };
            // The hybrid entry is expected only on Windows 8 or later, and then it sits at index
            // 1, right after plain "Herunterfahren".
            if (new AdditionalFeatures().CheckForWindows8OrHigher()) expected.Insert(1, "Herunterfahren (Hybrid)");

            Assert.Equal(expected, new Actions().GetAvailableActions());
        }

        [Fact]
        public void AskBeforeActionAnswersYesWhenTheCountdownEnds()
        {
            // A one-second countdown lets ShowDialog return Yes with no user input, and the button
            // text drops from "Ja (1)" to "Ja (0)" along the way.
            Settings.DialogBeforeActionCountdown = 1;
            using (FormAskBeforeAction form = new FormAskBeforeAction("Neu Starten"))
            {
                Assert.Equal("Ja (1)", form.Controls["button_yes"].Text);

                Assert.Equal(DialogResult.Yes, form.ShowDialog());
                Assert.Equal("Wirklich Neu Starten?", form.Text);
                Assert.EndsWith("Neu Starten", form.Controls["label_question"].Text);
                Assert.Equal("Ja (0)", form.Controls["button_yes"].Text);
            }
        }
    }
}
