/*
 * Turns a German action label into a Windows power or session command. RunActionsImmediately
 * optionally asks for confirmation, depending on Settings.SecurityCheck, and then passes the same
 * label to RunAction. RunAction either starts a hidden shutdown.exe or rundll32 process, or calls
 * SetSuspendState for standby. GetAvailableActions supplies the labels, and they must match the
 * string literals compared in both methods exactly, because a label with no match does nothing and
 * reports nothing.
 */
using System;
using System.Diagnostics;

namespace ShutdowNer
{
    /// <summary>
    /// Holds no state, so a new instance can be created wherever an action is needed.
    /// </summary>
    class Actions
    {
        internal Actions()
        {
        }

        /// <summary>
        /// Labels are compared exactly and case-sensitively; an unknown label leaves processAction
        /// null, so nothing runs and no error is raised.
        /// </summary>
        internal void RunAction(string action)
        {
            ProcessStartInfo processAction = null;

            // shutdown.exe is taken from the system directory. -s shuts down, -r restarts, -l logs
            // off, -h hibernates and -a aborts a pending shutdown, while -f closes running
            // applications without waiting; the hybrid entry uses -hybrid with -t 0 for no delay
            // and carries no -f.
            if (action == "Herunterfahren")
                processAction = new ProcessStartInfo(Environment.SystemDirectory + "\\shutdown.exe", "-s -f");
            
            else if (action == "Neu Starten")
                processAction = new ProcessStartInfo(Environment.SystemDirectory + "\\shutdown.exe", "-r -f");

            else if (action == "Abmelden")
                processAction = new ProcessStartInfo(Environment.SystemDirectory + "\\shutdown.exe", "-l -f");

            else if (action == "Sperren")
                processAction = new ProcessStartInfo("rundll32.exe", "user32.dll,LockWorkStation");

            else if (action == "Ruhezustand")
                processAction = new ProcessStartInfo(Environment.SystemDirectory + "\\shutdown.exe", "-h -f");

            else if (action == "Standby")
                System.Windows.Forms.Application.SetSuspendState(System.Windows.Forms.PowerState.Suspend, true, true);

            else if (action == "Abbrechen")
                processAction = new ProcessStartInfo(Environment.SystemDirectory + "\\shutdown.exe", "-a");

            else if (action == "Herunterfahren (Hybrid)")
                processAction = new ProcessStartInfo(Environment.SystemDirectory + "\\shutdown.exe", "-s -hybrid -t 0");

            // Standby acts directly through SetSuspendState(Suspend, force: true,
            // disableWakeEvent: true) and leaves processAction null, so this check skips process
            // creation for standby as well as for unknown labels.
            if (processAction != null)
            {
                // Hidden keeps a console window from showing while the command runs.
                processAction.WindowStyle = ProcessWindowStyle.Hidden;

                // Start does not wait for the command to finish; a failure to start throws, which
                // RunActionsImmediately turns into an error box.
                Process.Start(processAction);
            }
        }

        /// <summary>
        /// Entry point for user-triggered actions. With SecurityCheck on, every action except
        /// "Abbrechen" needs a Yes first, so cancelling a pending shutdown is never held up by a
        /// prompt. Any exception, including one from Process.Start, is caught and shown to the user
        /// in a message box; the caller gets no sign of failure.
        /// </summary>
        internal void RunActionsImmediately(string action)
        {
            try
            {
                if (Settings.SecurityCheck)
                {
                    // None is only a starting value; each branch that reads res assigns it first.
                    System.Windows.Forms.DialogResult res = System.Windows.Forms.DialogResult.None;

                    // Each prompt uses Yes/No with the second button, No, as the default, so
                    // pressing Enter declines; only an explicit Yes reaches RunAction.
                    if (action == "Herunterfahren")
                    {
                        res = System.Windows.Forms.MessageBox.Show("Möchten Sie den Computer wirklich herunterfahren?", "Windows Herunterfahren?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);

                        if (res == System.Windows.Forms.DialogResult.Yes)
                        {
                            // RUN ACTION
                            this.RunAction(action);
                        }
                    } 
                    else if (action == "Neu Starten")
                    {
                        res = System.Windows.Forms.MessageBox.Show("Möchten Sie den Computer wirklich neu starten?", "Windows Neu Starten?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);

                        if (res == System.Windows.Forms.DialogResult.Yes)
                        {
                            // RUN ACTION
                            this.RunAction(action);
                        }
                    }
                    else if (action == "Abmelden")
                    {
                        res = System.Windows.Forms.MessageBox.Show("Möchten Sie den aktuellen Benutzer wirklich abmelden?", "Benutzer Abmelden?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);

                        if (res == System.Windows.Forms.DialogResult.Yes)
                        {
                            // RUN ACTION
                            this.RunAction(action);
                        }
                    }
                    else if (action == "Sperren")
                    {
                        res = System.Windows.Forms.MessageBox.Show("Möchten Sie die aktuelle Sitzung wirklich sperren?", "Computer Sperren?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);

                        if (res == System.Windows.Forms.DialogResult.Yes)
                        {
                            // RUN ACTION
                            this.RunAction(action);
                        }
                    }
                    else if (action == "Ruhezustand")
                    {
                        res = System.Windows.Forms.MessageBox.Show("Möchten Sie den Computer wirklich in den Ruhezustand versetzen?", "Ruhezustand?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);

                        if (res == System.Windows.Forms.DialogResult.Yes)
                        {
                            // RUN ACTION
                            this.RunAction(action);
                        }
                    }
                    else if (action == "Standby")
                    {
                        res = System.Windows.Forms.MessageBox.Show("Möchten Sie den Computer wirklich auf Standby schalten?", "Standby?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);

                        if (res == System.Windows.Forms.DialogResult.Yes)
                        {
                            // RUN ACTION
                            this.RunAction(action);
                        }
                    }
                    else if (action == "Herunterfahren (Hybrid)")
                    {
                        // The hybrid variant reuses the plain shutdown wording, so the prompt
                        // looks the same for both.
                        res = System.Windows.Forms.MessageBox.Show("Möchten Sie den Computer wirklich herunterfahren?", "Windows Herunterfahren?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);

                        if (res == System.Windows.Forms.DialogResult.Yes)
                        {
                            // RUN ACTION
                            this.RunAction(action);
                        }
                    }
                    else if (action == "Abbrechen")
                    {
                        // RUN ACTION
                        this.RunAction(action);
                    }
                }
                else
                {
                    // RUN ACTION
                    this.RunAction(action);
                }
            }

            catch (Exception ex)
            {
                // The exception text goes on its own line after the sentence naming the action,
                // e.g. "Die Aktion "Sperren" konnte nicht ausgeführt werden." followed by
                // ex.Message.
                System.Windows.Forms.MessageBox.Show("Die Aktion \"" + action + "\" konnte nicht ausgeführt werden." + Environment.NewLine + ex.Message, "Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The hybrid entry is listed only from Windows 8 on (CheckForWindows8OrHigher), and it comes right after
        /// plain shutdown. "Abbrechen" is not in this list, but RunAction still handles it.
        /// </summary>
        internal System.Collections.Generic.List<string> GetAvailableActions()
        {
            // A new AdditionalFeatures is created on each call, so the version check runs every
            // time the list is built.
            var additionalFeatures = new AdditionalFeatures();

            System.Collections.Generic.List<string> actions = new System.Collections.Generic.List<string>();
            actions.Add("Herunterfahren");

            if (additionalFeatures.CheckForWindows8OrHigher())
            {
                actions.Add("Herunterfahren (Hybrid)");
            }

            // The remaining entries have a fixed order, so their list indexes shift by one
            // depending on whether the hybrid entry was added.
            actions.Add("Neu Starten");
            actions.Add("Abmelden");
            actions.Add("Sperren");
            actions.Add("Ruhezustand");
            actions.Add("Standby");
            
            return actions;
        }
    }
}
