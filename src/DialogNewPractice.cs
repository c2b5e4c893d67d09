/*
 * Collects a practice name, the owner's sign-in details and database server settings, then creates
 * the practice in one step when Create is clicked. Typing a practice name keeps the database name
 * field filled with a name built by SuggestDatabaseName. The click handler checks the inputs and
 * copies them out of the controls. It then runs DatabaseBootstrap.CreateLocalPractice on a worker
 * thread, and progress text is sent back to the status label on the UI thread. Alias,
 * ConnectionString and AdminUsername are set only when creation succeeds, just before the dialog
 * closes with OK, so callers should read them only after that result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dalritor.Theme;

namespace Dalritor
{
    /// <summary>
    /// "New practice" assistant. One form creates a complete practice:
    /// database, owner account and an optional demo patient.
    /// </summary>
    public class DialogNewPractice : FormBase
    {
        private TextBox practiceNameTextBox;
        private TextBox databaseTextBox;
        private TextBox yourNameTextBox, usernameTextBox, passwordTextBox;
        private TextBox serverTextBox, portTextBox, serverUserTextBox, serverPasswordTextBox;
        private CheckBox demoPatientCheckBox;
        private Button createButton, cancelButton;
        private Label statusLabel;

        /// <summary>Display name for the new practice section.</summary>
        public string Alias { get; private set; }
        /// <summary>
        /// Stays null unless bootstrap returned; assigned from the awaited CreateLocalPractice
        /// result.
        /// </summary>
        public string ConnectionString { get; private set; }
        public string AdminUsername { get; private set; }

        public DialogNewPractice()
        {
            BuildUi();
        }

        private void BuildUi()
        {
            Text = "TelteTia — New practice";
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 470);
            // Taken after ClientSize is set, so the window cannot be shrunk below the size the
            // fixed layout was built for.
            MinimumSize = Size;
            BackColor = ThemeManager.Paper;
            Font = ThemeManager.BaseFont;

            var header = new Label
            {
                Text = "Set up your practice",
                Font = new Font("Segoe UI", 15f, FontStyle.Bold),
                ForeColor = ThemeManager.Ink,
                AutoSize = true,
                Location = new Point(24, 20)
            };
            var intro = new Label
            {
                Text = "One click creates a complete practice database — " +
                    "tariff list, countries and materials included.",
                ForeColor = ThemeManager.InkSoft,
                AutoSize = true,
                MaximumSize = new Size(512, 0),
                Location = new Point(25, 52)
            };
            Controls.Add(header);
            Controls.Add(intro);

            // Running top coordinate for stacked fields; each AddField call advances it by 40.
            int y = 92;
            practiceNameTextBox = AddField("Practice name", ref y, "My practice");
            // Subscribed only after the box is created with "My practice", so the initial value
            // does not fire it; every later edit overwrites the database name, including one typed
            // by hand. databaseTextBox is assigned further down, which is fine because the lambda
            // reads the field only when an edit happens.
            practiceNameTextBox.TextChanged += (_, __) =>
                databaseTextBox.Text = SuggestDatabaseName(practiceNameTextBox.Text);

            yourNameTextBox = AddField("Your name", ref y, "");
            usernameTextBox = AddField("Login username", ref y, "admin");
            passwordTextBox = AddField("Login password", ref y, "");
            passwordTextBox.UseSystemPasswordChar = true;

            var serverHeader = new Label
            {
                Text = "Database server (prefilled for a local installation)",
                Font = new Font("Segoe UI", 9f, FontStyle.Bold),
                ForeColor = ThemeManager.InkSoft,
                AutoSize = true,
                Location = new Point(24, y + 6)
            };
            Controls.Add(serverHeader);
            // Leaves room for the server header drawn at y + 6 before the next row starts.
            y += 32;
            serverTextBox = AddField("Server", ref y, "localhost", true);
            // Shares the Server row at x = 380; AddFieldAt does not move y, so the next AddField
            // starts below both.
            portTextBox = AddFieldAt("Port", serverTextBox.Top, 380, 130, "3306");
            serverUserTextBox = AddField("Server user", ref y, "root", true);
            serverPasswordTextBox = AddFieldAt("Server password", serverUserTextBox.Top, 380, 130, "dalritor");
            serverPasswordTextBox.UseSystemPasswordChar = true;
            // Built explicitly because the TextChanged handler never ran for the initial name: "My
            // practice" becomes "my_practice".
            databaseTextBox = AddField("Database name", ref y, SuggestDatabaseName("My practice"), true);

            demoPatientCheckBox = new CheckBox
            {
                Text = "Add an example patient so the first screen is not empty",
                AutoSize = true,
                Checked = true,
                ForeColor = ThemeManager.Ink,
                Location = new Point(24, y + 2)
            };
            Controls.Add(demoPatientCheckBox);

            // Placed from the bottom of the client area and anchored left and right, so it widens
            // with the form while the buttons stay bottom-right.
            statusLabel = new Label
            {
                Bounds = new Rectangle(24, ClientSize.Height - 44, 280, 30),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = ThemeManager.InkSoft,
                AutoEllipsis = true
            };
            Controls.Add(statusLabel);

            // With the 560-wide client area, Create sits at x = 300 and Cancel at x = 448, both 50
            // px above the bottom.
            createButton = new Button
            {
                Text = "Create practice",
                Bounds = new Rectangle(ClientSize.Width - 260, ClientSize.Height - 50, 140, 34),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right
            };
            cancelButton = new Button
            {
                Text = "Cancel",
                Bounds = new Rectangle(ClientSize.Width - 112, ClientSize.Height - 50, 88, 34),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                DialogResult = DialogResult.Cancel
            };
            ThemeManager.PrimaryButton(createButton);
            ThemeManager.SecondaryButton(cancelButton);
            createButton.Click += CreateButton_Click;
            Controls.Add(createButton);
            Controls.Add(cancelButton);

            // Enter triggers Create and Esc triggers Cancel; Cancel closes the dialog through its
            // DialogResult.
            AcceptButton = createButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Half-width fields are 200 px and leave space at x = 380 for a companion field placed
        /// with AddFieldAt. Full-width fields are 380 px.
        /// </summary>
        private TextBox AddField(string caption, ref int y, string value, bool half = false)
        {
            var box = AddFieldAt(caption, y, 24, half ? 200 : 380, value);
            y += 40;
            return box;
        }

        private TextBox AddFieldAt(string caption, int top, int left, int width, string value)
        {
            var label = new Label
            {
                Text = caption,
                ForeColor = ThemeManager.Ink,
                AutoSize = true,
                Location = new Point(left + 1, top)
            };
            // The box sits 17 px below its caption, and the pair takes about 42 px, close to the
            // 40 px step in AddField.
            var box = new TextBox { Bounds = new Rectangle(left, top + 17, width, 25), Text = value };
            Controls.Add(label);
            Controls.Add(box);
            return box;
        }

        /// <summary>
        /// Lowercase letters, digits and underscores, so the suggested
        /// database name is always usable as an identifier.
        /// </summary>
        internal static string SuggestDatabaseName(string practiceName)
        {
            string suggestion = "";
            // Null is treated as empty. Letters and digits are kept, and any run of other
            // characters collapses into one underscore, but only after something has been kept.
            // For example, "Dr. Smith & Co" becomes "dr_smith_co".
            foreach (char c in (practiceName ?? "").ToLowerInvariant())
            {
                if (char.IsLetterOrDigit(c))
                    suggestion += c;
                else if (suggestion.Length > 0 && !suggestion.EndsWith("_"))
                    suggestion += "_";
            }
            // Only a trailing underscore can remain here, since leading separators are never
            // added; an input with no letters or digits falls back to "practice".
            suggestion = suggestion.Trim('_');
            return suggestion.Length > 0 ? suggestion : "practice";
        }

        private async void CreateButton_Click(object sender, EventArgs e)
        {
            // Checks run in order and stop at the first failure, passing the offending box to
            // Error.
            if (yourNameTextBox.Text.Trim().Length == 0)
            {
                Error("Enter your name — it appears on appointments and invoices.", yourNameTextBox);
                return;
            }
            // The username is trimmed but the password is not, so a password made only of spaces
            // passes.
            if (usernameTextBox.Text.Trim().Length == 0 || passwordTextBox.Text.Length == 0)
            {
                Error("Choose the username and password you will sign in with.", usernameTextBox);
                return;
            }
            uint port;
            // Rejects empty, negative or non-numeric text; any value that fits an unsigned 32-bit
            // integer is accepted here.
            if (!uint.TryParse(portTextBox.Text.Trim(), out port))
            {
                Error("The port must be a number (default 3306).", portTextBox);
                return;
            }

            // Read on the UI thread before Task.Run, because the worker must not touch controls.
            string server = serverTextBox.Text.Trim();
            string serverUser = serverUserTextBox.Text.Trim();
            string serverPassword = serverPasswordTextBox.Text;
            string database = databaseTextBox.Text.Trim();
            string adminName = yourNameTextBox.Text.Trim();
            string adminUsername = usernameTextBox.Text.Trim();
            string adminPassword = passwordTextBox.Text;
            // Disabled so a second click cannot start another bootstrap and Cancel cannot close
            // mid-run; finally re-enables them on every path.
            createButton.Enabled = false;
            cancelButton.Enabled = false;
            UseWaitCursor = true;
            try
            {
                bool demo = demoPatientCheckBox.Checked;
                // Called from the worker thread, so each message is posted to the UI thread with
                // BeginInvoke instead of setting the label directly.
                Action<string> report = s => BeginInvoke(new Action(() => statusLabel.Text = s));
                ConnectionString = await System.Threading.Tasks.Task.Run(() =>
                    DatabaseBootstrap.CreateLocalPractice(
                        server, port, serverUser, serverPassword, database,
                        adminName, adminUsername, adminPassword, report, demo));

                Alias = practiceNameTextBox.Text.Trim().Length > 0
                    ? practiceNameTextBox.Text.Trim() : "My practice";
                AdminUsername = adminUsername;
                // Closes the modal dialog; the finally block still runs and re-enables the buttons
                // first.
                DialogResult = DialogResult.OK;
            }
            catch (DatabaseBootstrap.BootstrapException ex)
            {
                // Bootstrap failures show their own message against the database field; any other
                // exception is reported as a server connection problem naming the server.
                Error(ex.Message, databaseTextBox);
            }
            catch (Exception ex)
            {
                Error("Could not reach the database server (" + server + "). " +
                    "If this is a local installation, make sure the launcher started the database, " +
                    "then try again.\n\nDetails: " + ex.Message, serverTextBox);
            }
            finally
            {
                createButton.Enabled = true;
                cancelButton.Enabled = true;
                UseWaitCursor = false;
            }
        }
    }
}
