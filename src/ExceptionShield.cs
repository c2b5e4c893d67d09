/*
 * Routes unhandled exceptions from the UI thread, the app domain and unobserved tasks into one
 * handler, which appends each to a log file and then may show a modal themed dialog. Whether the
 * dialog appears is decided under a lock from static fields shared by every caller: the last
 * message shown, when it was shown, and whether a dialog is open. Install must run to hook the
 * three sources, and Handle can also be called directly. When called off the main form's thread,
 * the dialog is posted to that form's thread. Each step swallows its own exceptions.
 */
using Dalritor.Theme;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Dalritor
{
    /// <summary>
    /// Makes TelteTia uninterrupted: every error is caught at the application
    /// boundary, logged, and shown as a small calm dialog — the running module
    /// never shuts down.
    /// </summary>
    public static class ExceptionShield
    {
        // One dialog at a time; the same message twice within 10 seconds is logged but not shown,
        // so an error inside a repeating timer cannot flood the screen.
        private static readonly object Gate = new object();
        private static string lastMessage;
        private static DateTime lastShownUtc = DateTime.MinValue;
        private static bool dialogOpen;

        public static void Install()
        {
            // CatchException sends UI-thread errors to ThreadException instead of ending the
            // process; the call throws once windows exist, so the catch lets Install still hook
            // the events.
            try { Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException); }
            catch { }

            Application.ThreadException += (s, e) => Handle(e.Exception, "ui-thread");
            // A non-Exception ExceptionObject casts to null, so Handle shows "Unknown error" and
            // logs "(no exception object)".
            AppDomain.CurrentDomain.UnhandledException += (s, e) => Handle(e.ExceptionObject as Exception, "app-domain");
            // SetObserved marks the task's exception as handled before it is logged.
            TaskScheduler.UnobservedTaskException += (s, e) => { e.SetObserved(); Handle(e.Exception, "task"); };
        }

        public static void Handle(Exception ex, string source)
        {
            try
            {
                string message = (ex != null ? ex.Message : null) ?? "Unknown error";

                Log(ex, source);

                bool show;
                lock (Gate)
                {
                    // Suppressed while any dialog is open, or when the message repeats within 10
                    // seconds of the last shown one: same text after 4 s is skipped, after 12 s
                    // shown. Suppressed messages do not move lastShownUtc.
                    show = !(message == lastMessage && (DateTime.UtcNow - lastShownUtc) < TimeSpan.FromSeconds(10)) && !dialogOpen;
                    if (show) { lastMessage = message; lastShownUtc = DateTime.UtcNow; dialogOpen = true; }
                }
                if (!show) return;

                // The finally resets dialogOpen even if Present throws; when the dialog is posted
                // with BeginInvoke, Present returns at once, so the flag clears before the user
                // closes it.
                try { Present(); }
                finally { lock (Gate) dialogOpen = false; }
            }
            catch { /* the shield itself must never take the application down */ }
        }

        private static void Present()
        {
            Form main = Program.Form;
            // Marshals only when a live main form with a handle exists and this is not its thread;
            // otherwise the dialog shows on the current thread.
            if (main != null && !main.IsDisposed && main.IsHandleCreated && main.InvokeRequired)
            {
                try { main.BeginInvoke(new Action(ShowCalmDialog)); }
                catch { }
                return;
            }
            ShowCalmDialog();
        }

        private static void ShowCalmDialog()
        {
            try
            {
                // The using disposes the dialog and its controls once ShowDialog returns.
                using (Form dialog = BuildDialog())
                    dialog.ShowDialog();
            }
            catch { }
        }

        private static Form BuildDialog()
        {
            Form dialog = new Form
            {
                Text = "TelteTia",
                FormBorderStyle = FormBorderStyle.FixedDialog,
                MaximizeBox = false,
                MinimizeBox = false,
                ShowIcon = false,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.CenterScreen,
                ClientSize = new System.Drawing.Size(420, 150),
                BackColor = ThemeManager.Paper,
                ForeColor = ThemeManager.Ink,
                Font = new System.Drawing.Font("Segoe UI", 9.75f),
                TopMost = true
            };
            // Paints a 5-pixel accent strip across the top edge on every repaint.
            dialog.Paint += (s, e) =>
            {
                using (var b = new System.Drawing.SolidBrush(ThemeManager.Petrol))
                    e.Graphics.FillRectangle(b, new System.Drawing.Rectangle(0, 0, dialog.ClientSize.Width, 5));
            };

            Label title = new Label
            {
                AutoSize = true,
                Text = "Something went wrong",
                Font = new System.Drawing.Font("Segoe UI Semibold", 11.5f, System.Drawing.FontStyle.Regular),
                ForeColor = ThemeManager.Ink,
                Location = new System.Drawing.Point(20, 22)
            };

            Label detail = new Label
            {
                Text = "The action could not be completed. Details were saved to the log.",
                ForeColor = ThemeManager.InkSoft,
                Location = new System.Drawing.Point(20, 54),
                Size = new System.Drawing.Size(380, 40)
            };

            Button ok = new Button
            {
                Text = "Continue",
                DialogResult = DialogResult.OK,
                Size = ThemeManager.ButtonSize
            };
            // Pins the button to the bottom-right with 20 px right and 16 px bottom margins,
            // derived from the 420×150 client size and ButtonSize.
            ok.Location = new System.Drawing.Point(dialog.ClientSize.Width - ThemeManager.ButtonSize.Width - 20, dialog.ClientSize.Height - ThemeManager.ButtonSize.Height - 16);
            ThemeManager.PrimaryButton(ok);

            dialog.Controls.Add(title);
            dialog.Controls.Add(detail);
            dialog.Controls.Add(ok);
            dialog.AcceptButton = ok;
            // Using the same button for accept and cancel lets both Enter and Esc close the
            // dialog.
            dialog.CancelButton = ok;
            ThemeManager.Apply(dialog);
            return dialog;
        }

        private static void Log(Exception ex, string source)
        {
            try
            {
                // CreateDirectory does nothing when the folder already exists.
                string folder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "TelteTia", "logs");
                Directory.CreateDirectory(folder);
                // Each entry holds a local timestamp, the source tag and ex.ToString(), which
                // includes the stack trace, followed by a 78-dash separator.
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  [" + source + "]  " + (ex != null ? ex.ToString() : "(no exception object)") + Environment.NewLine + new string('-', 78) + Environment.NewLine;
                File.AppendAllText(Path.Combine(folder, "errors.log"), line);
            }
            catch { }
        }
    }
}
