/*
 * Sign-in window that picks a database connection and checks a username and password against its
 * `users` table. Connections are kept as a JSON list in the local application data folder. The
 * Load handler calls LoadDatabases to fill the drop-down, offering a new or existing practice when
 * the list is empty, and only then enables the inputs. A successful login sets the shared
 * Database.ConnectionString and Program.User, runs the seed and schema steps, remembers the
 * username and connection string, and closes with OK. CheckForUpdate and InstallUpdate fetch a
 * version line and run a downloaded installer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.Properties;
using Dalritor.Theme;

namespace Dalritor
{
    public class FormLogin : FormBase
    {
        /// <summary>
        /// One saved connection; the JsonProperty keys "alias" and "connstr" are the names in
        /// databases.json, so renaming them stops existing files from loading.
        /// </summary>
        private class DatabaseInfo
        {
            [JsonProperty("alias")]
            public string Alias { get; set; }

            [JsonProperty("connstr")]
            public string ConnectionString { get; set; }
        }

        /// <summary>
        /// The same instance is bound to the combo box by LoadDatabases and written whole by
        /// SaveDatabases, so adds are shown and saved without copying.
        /// </summary>
        private readonly BindingList<DatabaseInfo> databases = new BindingList<DatabaseInfo>();

        private IContainer components;
        private ComboBox databaseComboBox;
        private TextBox passwordTextBox;
        private TextBox usernameTextBox;
        private Button loginButton;
        private Button cancelButton;
        private Label versionLabel;
        private Label statusLabel;
        private Button databaseButton;
        private PictureBox logoPictureBox;

        public FormLogin()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which sets FixedDialog; this makes the window
            // resizable down to the minimum size below.
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimumSize = new Size(520, 360);
            statusLabel.AutoEllipsis = true;
            ThemeManager.PrimaryButton(loginButton);
            ThemeManager.SecondaryButton(cancelButton);
            versionLabel.Text = "v" + Application.ProductVersion.ToString();

            // Animate the wordmark continuously.
            float logoPhase = 0f;
            // A Windows Forms timer ticks on the UI thread, so the picture box can be touched
            // directly; 33 ms is about 30 frames a second.
            var logoClock = new Timer { Interval = 33 };
            logoClock.Tick += (sx, ex) =>
            {
                // One cycle runs from -0.45 to 1.6, about 256 ticks or 8.5 s; clamped to 0..1, the
                // logo holds still for about 56 ticks, animates for 125 and holds the end state
                // for 75.
                logoPhase += 0.008f;
                if (logoPhase > 1.6f) logoPhase = -0.45f;
                // Each tick renders a new image, so the previous one is disposed only after the
                // replacement is assigned.
                var old = logoPictureBox.Image;
                logoPictureBox.Image = ThemeManager.RenderWordmark(250, 80, Math.Max(0f, Math.Min(1f, logoPhase)));
                old?.Dispose();
            };
            logoClock.Start();
            // The timer is not in components, so it is disposed here together with the form.
            Disposed += (sx, ex) => logoClock.Dispose();
        }

        public void SaveUsername(string username)
        {
            Settings.Default.LastLoginUser = username;
            Settings.Default.Save();
        }

        private void SaveConnectionString(string connectionString)
        {
            Settings.Default.LastLoginDatabase = connectionString;
            Settings.Default.Save();
        }

        private void SaveDatabases()
        {
            // Rewrites the whole list each time; CreateDirectory does nothing if the folder
            // exists, and failures become an error message instead of an exception.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TelteTia", "databases.json");
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonConvert.SerializeObject(databases));
            }
            catch (Exception ex)
            {
                Error(ex.Message);
            }
        }

        /// <summary>
        /// Returns false when the file cannot be read or parsed, or when the list is still empty
        /// after the first-run prompts; the Load handler then closes the form with Cancel.
        /// </summary>
        private bool LoadDatabases()
        {
            databases.Clear();
            // Binding before the entries are added lets SelectedItem be set inside the loop; if
            // several entries match the last connection string, the last one stays selected.
            databaseComboBox.DataSource = databases;

            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TelteTia", "databases.json");
            try
            {
                if (File.Exists(path))
                {
                    var list = JsonConvert.DeserializeObject<List<DatabaseInfo>>(File.ReadAllText(path));
                    string last = Settings.Default.LastLoginDatabase;
                    if (list != null)
                        foreach (var db in list)
                        {
                            databases.Add(db);
                            if (db.ConnectionString.Equals(last, StringComparison.InvariantCultureIgnoreCase))
                                databaseComboBox.SelectedItem = db;
                        }
                }
            }
            catch (Exception ex)
            {
                Error(ex.Message);
                return false;
            }

            // Reached with no file, an empty list or a JSON null; Yes creates a practice, No
            // registers an existing one, and Cancel leaves the list empty so false is returned.
            if (databaseComboBox.Items.Count == 0)
            {
                var choice = MessageBox.Show(
                    "Welcome to TelteTia!\n\n" +
                    "Create a new practice now? One click sets up a complete practice database — " +
                    "tariff list, countries and materials included.\n\n" +
                    "Choose No to connect to an existing practice database instead.",
                    "TelteTia",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);

                if (choice == DialogResult.Yes)
                {
                    using (var dlg = new DialogNewPractice())
                    {
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            var practice = new DatabaseInfo
                            {
                                Alias = dlg.Alias,
                                ConnectionString = dlg.ConnectionString
                            };
                            databases.Add(practice);
                            databaseComboBox.SelectedItem = practice;
                            SaveDatabases();
                            usernameTextBox.Text = dlg.AdminUsername;
                        }
                    }
                }
                else if (choice == DialogResult.No)
                {
                    using (var dlg = new FormDatabase("Practice Name", ""))
                    {
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            var db = new DatabaseInfo
                            {
                                Alias = dlg.Alias,
                                ConnectionString = dlg.ConnectionString
                            };
                            databases.Add(db);
                            databaseComboBox.SelectedItem = db;
                            SaveDatabases();
                        }
                    }
                }
            }

            if (databaseComboBox.Items.Count == 0)
                return false;
            // Entries exist but none matches the saved connection string, so the first is
            // preselected.
            if (databaseComboBox.SelectedItem == null)
                databaseComboBox.SelectedIndex = 0;
            return true;
        }

        private void InstallUpdate(string updateUrl)
        {
            updateUrl = updateUrl.Trim();
            // Fallback name; GetTempFileName also creates an empty file without the .exe suffix.
            string fileName = Path.GetTempFileName() + ".exe";

            int idx = updateUrl.LastIndexOf('/');
            if (idx != -1)
            {
                string name = updateUrl.Substring(idx + 1);
                // For a URL ending in "/setup-2.exe" the installer is saved as setup-2.exe in the
                // temp folder; a trailing slash gives an empty name, and a query string contains
                // "?", which is not allowed in file names, so both keep the fallback.
                if (name.Length > 0 && name != "." && name != ".." &&
                    name.IndexOfAny(Path.GetInvalidFileNameChars()) == -1)
                    fileName = Path.Combine(Path.GetTempPath(), name);
            }

            using (var downloadDialog = new DialogDownload(updateUrl, fileName))
            {
                downloadDialog.Description = Strings.downloading_update;
                if (downloadDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Runs only after the download dialog reports OK, then ends the application.
                    System.Diagnostics.Process.Start(fileName);
                    Application.Exit();
                }
            }
        }

        private async Task CheckForUpdate()
        {
            var httpClient = new WebClient();
            // Starts as two nulls so that a failed or skipped download makes Version.TryParse fail
            // below and no prompt appears.
            var versionInfo = new string[2];
            await Task.Run(() =>
            {
                string updateUrl = Settings.Default.UpdateUrl;
                if (String.IsNullOrWhiteSpace(updateUrl))
                    return;
                try
                {
                    versionInfo = httpClient.DownloadString(updateUrl).Split(';');
                    if (versionInfo.Length < 2)
                        versionInfo = new string[2];
                }
                catch (Exception) { }
            });

            Version newVersion;
            // Compares with the executing assembly's version, not with Application.ProductVersion
            // shown in the label.
            if (Version.TryParse(versionInfo[0], out newVersion) && newVersion > Assembly.GetExecutingAssembly().GetName().Version)
                if (MessageBox.Show(Strings.new_update_available, Strings.dalritor, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
                    InstallUpdate(versionInfo[1]);
        }

        private async void LoginDialog_Load(object sender, EventArgs e)
        {
            // Shown first so that the first-run message box and dialogs opened by LoadDatabases
            // have a visible owner.
            Show();

            if (!LoadDatabases())
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            // A new practice's administrator name, set by LoadDatabases, is kept on a first run.
            if (!string.IsNullOrEmpty(Settings.Default.LastLoginUser))
                usernameTextBox.Text = Settings.Default.LastLoginUser;

            // The designer creates these disabled, so nothing can be submitted until a database
            // list has loaded.
            usernameTextBox.Enabled = true;
            passwordTextBox.Enabled = true;
            databaseComboBox.Enabled = true;
            databaseButton.Enabled = true;
            loginButton.Enabled = true;

            // Focus goes to the password when a username was restored or pre-filled.
            var control = usernameTextBox.Text.Trim().Length > 0 ? passwordTextBox : usernameTextBox;
            if (control != null)
            {
                ActiveControl = control;
                control.Focus();
            }

            SetStatus("Ready");
        }

        private void SetStatus(string status)
        {
            statusLabel.Text = status;
        }

        /// <summary>
        /// Clearing the wait cursor and status here lets every failure path in LoginButton_Click
        /// leave the form ready for another try.
        /// </summary>
        protected override void Error(string errorMessage, Control control = null)
        {
            base.Error(errorMessage, control);
            UseWaitCursor = false;
            SetStatus("");
        }

        private async void LoginButton_Click(object sender, EventArgs e)
        {
            if (!(databaseComboBox.SelectedItem is DatabaseInfo database))
            {
                Error("No database has been selected.", databaseComboBox);
                return;
            }
            // Set before the query because Database.Connection uses it; it remains set even if
            // sign-in fails.
            Database.ConnectionString = database.ConnectionString;
            UseWaitCursor = true;
            SetStatus("Signing in...");

            User user = null;
            try
            {
                using (var connection = Database.Connection)
                using (var command = connection.CreateCommand())
                {
                    // Inactive and deleted users are never found; if several rows share a
                    // username, only the first read is used.
                    command.CommandText =
                        "SELECT * FROM `users` " +
                        "WHERE `username` = ?username " +
                        "AND `active` = 1 AND `deleted` = 0";
                    command.Parameters.Add("?username", MySqlDbType.VarChar).Value = usernameTextBox.Text;
                    using (var reader = await command.ExecuteReaderAsync())
                        if (reader.Read())
                            user = new User(
                                (int)reader["id"],
                                (string)reader["name"],
                                (string)reader["password"],
                                (bool)reader["active"],
                                (bool)reader["provider"],
                                (bool)reader["administrator"],
                                (string)reader["username"],
                                false);
                }

                // Unknown users and wrong passwords get the same message; the early return also
                // ensures needsRehash was assigned by Verify before it is read.
                if (user == null || !PasswordHasher.Verify(passwordTextBox.Text, user.Password, out bool needsRehash))
                {
                    Error("Invalid username or password.", usernameTextBox);
                    return;
                }

                if (needsRehash)
                {
                    // Upgrade the stored hash to the current format.
                    using (var connection = Database.Connection)
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "UPDATE `users` SET `password` = ?password WHERE `id` = ?id";
                        // The hash is rebuilt from the password just typed and written back by id.
                        command.Parameters.Add("?password", MySqlDbType.VarChar).Value = PasswordHasher.Hash(passwordTextBox.Text);
                        command.Parameters.Add("?id", MySqlDbType.Int32).Value = user.Id;
                        await command.ExecuteNonQueryAsync();
                    }
                }
            }
            catch (MySqlException ex)
            {
                Error(ex.Message);
                return;
            }
            catch
            {
                Error("Could not connect to the database. Check your network connection.");
                return;
            }

            // Program.User is set before the seed and schema steps, which run outside the try
            // block, so their exceptions are not turned into status messages here.
            Program.User = user;
            FreshInstallSeed.Run();
            SchemaGuard.Run();

            SaveUsername(usernameTextBox.Text);
            // Saved only after a successful login; LoadDatabases uses it to preselect this entry
            // on the next start.
            SaveConnectionString(database.ConnectionString);

            UseWaitCursor = false;
            // UseWaitCursor is cleared first; the OK result closes the dialog for the caller.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Edits the selected entry in place and saves the whole list; a changed connection string
        /// replaces the saved last-login value only after the next successful sign-in.
        /// </summary>
        private void DatabaseButton_Click(object sender, EventArgs e)
        {
            if (!(databaseComboBox.SelectedItem is DatabaseInfo database))
                return;
            using (var p = new FormDatabase(database.Alias, database.ConnectionString))
                if (p.ShowDialog(this) == DialogResult.OK)
                {
                    database.ConnectionString = p.ConnectionString;
                    database.Alias = p.Alias;
                    SaveDatabases();
                }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls start disabled until the Load handler enables them; Enter triggers Log in, and
        /// Cancel closes the form with a Cancel result.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FormLogin));
            databaseComboBox = new ComboBox();
            passwordTextBox = new TextBox();
            usernameTextBox = new TextBox();
            loginButton = new Button();
            cancelButton = new Button();
            versionLabel = new Label();
            statusLabel = new Label();
            databaseButton = new Button();
            logoPictureBox = new PictureBox();
            var databaseLabel = new Label();
            var passwordLabel = new Label();
            var usernameLabel = new Label();
            ((ISupportInitialize)logoPictureBox).BeginInit();
            SuspendLayout();
            //
            // databaseLabel
            //
            databaseLabel.Anchor = AnchorStyles.Top;
            databaseLabel.AutoSize = true;
            databaseLabel.BackColor = Color.Transparent;
            databaseLabel.Location = new Point(98, 192);
            databaseLabel.Name = "databaseLabel";
            databaseLabel.Size = new Size(55, 15);
            databaseLabel.TabIndex = 4;
            databaseLabel.Text = "Database";
            databaseLabel.TextAlign = ContentAlignment.MiddleRight;
            //
            // passwordLabel
            //
            passwordLabel.Anchor = AnchorStyles.Top;
            passwordLabel.AutoSize = true;
            passwordLabel.BackColor = Color.Transparent;
            passwordLabel.Location = new Point(78, 162);
            passwordLabel.Name = "passwordLabel";
            passwordLabel.Size = new Size(75, 15);
            passwordLabel.TabIndex = 2;
            passwordLabel.Text = "Password";
            passwordLabel.TextAlign = ContentAlignment.MiddleRight;
            //
            // usernameLabel
            //
            usernameLabel.Anchor = AnchorStyles.Top;
            usernameLabel.AutoSize = true;
            usernameLabel.BackColor = Color.Transparent;
            usernameLabel.Location = new Point(60, 133);
            usernameLabel.Name = "usernameLabel";
            usernameLabel.Size = new Size(93, 15);
            usernameLabel.TabIndex = 0;
            usernameLabel.Text = "Username";
            usernameLabel.TextAlign = ContentAlignment.MiddleRight;
            //
            // databaseComboBox
            //
            databaseComboBox.Anchor = AnchorStyles.Top;
            databaseComboBox.DisplayMember = "Alias";
            databaseComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            databaseComboBox.Enabled = false;
            databaseComboBox.FormattingEnabled = true;
            databaseComboBox.Location = new Point(159, 188);
            databaseComboBox.Name = "databaseComboBox";
            databaseComboBox.Size = new Size(250, 23);
            databaseComboBox.TabIndex = 5;
            //
            // passwordTextBox
            //
            passwordTextBox.Anchor = AnchorStyles.Top;
            passwordTextBox.Enabled = false;
            passwordTextBox.Location = new Point(159, 159);
            passwordTextBox.Name = "passwordTextBox";
            passwordTextBox.Size = new Size(250, 23);
            passwordTextBox.TabIndex = 3;
            passwordTextBox.UseSystemPasswordChar = true;
            //
            // usernameTextBox
            //
            usernameTextBox.Anchor = AnchorStyles.Top;
            usernameTextBox.Enabled = false;
            usernameTextBox.Location = new Point(159, 130);
            usernameTextBox.Name = "usernameTextBox";
            usernameTextBox.Size = new Size(250, 23);
            usernameTextBox.TabIndex = 1;
            //
            // loginButton
            //
            loginButton.Anchor = AnchorStyles.Top;
            loginButton.Enabled = false;
            loginButton.Location = new Point(203, 224);
            loginButton.Margin = new Padding(3, 10, 3, 3);
            loginButton.Name = "loginButton";
            loginButton.Size = new Size(100, 30);
            loginButton.TabIndex = 7;
            loginButton.Text = "&Log in";
            loginButton.UseVisualStyleBackColor = true;
            loginButton.Click += new EventHandler(LoginButton_Click);
            //
            // cancelButton
            //
            cancelButton.Anchor = AnchorStyles.Top;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(309, 224);
            cancelButton.Margin = new Padding(3, 10, 3, 3);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(100, 30);
            cancelButton.TabIndex = 8;
            cancelButton.Text = "&Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            //
            // versionLabel
            //
            versionLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            versionLabel.BackColor = Color.Transparent;
            versionLabel.ForeColor = SystemColors.ControlDarkDark;
            versionLabel.Location = new Point(391, 291);
            versionLabel.Name = "versionLabel";
            versionLabel.Size = new Size(100, 20);
            versionLabel.TabIndex = 10;
            versionLabel.Text = "v1.0.0.0";
            versionLabel.TextAlign = ContentAlignment.BottomRight;
            //
            // statusLabel
            //
            statusLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            statusLabel.BackColor = Color.Transparent;
            statusLabel.ForeColor = SystemColors.ControlDarkDark;
            statusLabel.ImeMode = ImeMode.NoControl;
            statusLabel.Location = new Point(13, 291);
            statusLabel.Name = "statusLabel";
            statusLabel.Size = new Size(372, 20);
            statusLabel.TabIndex = 9;
            statusLabel.Text = "...";
            statusLabel.TextAlign = ContentAlignment.BottomLeft;
            //
            // databaseButton
            //
            databaseButton.Anchor = AnchorStyles.Top;
            databaseButton.Enabled = false;
            databaseButton.Text = "…";
            databaseButton.ImeMode = ImeMode.NoControl;
            databaseButton.Location = new Point(415, 187);
            databaseButton.Name = "databaseButton";
            databaseButton.Size = new Size(30, 25);
            databaseButton.TabIndex = 6;
            databaseButton.TabStop = false;
            databaseButton.UseVisualStyleBackColor = true;
            databaseButton.Click += new EventHandler(DatabaseButton_Click);
            //
            // logoPictureBox
            //
            logoPictureBox.Anchor = AnchorStyles.Top;
            logoPictureBox.BackColor = Color.White;
            logoPictureBox.Image = ThemeManager.RenderWordmark(250, 80);
            logoPictureBox.Location = new Point(127, 18);
            logoPictureBox.Name = "logoPictureBox";
            logoPictureBox.Size = new Size(250, 80);
            logoPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            logoPictureBox.TabIndex = 17;
            logoPictureBox.TabStop = false;
            //
            // FormLogin
            //
            AcceptButton = loginButton;
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.White;
            CancelButton = cancelButton;
            ClientSize = new Size(504, 321);
            Controls.Add(logoPictureBox);
            Controls.Add(databaseButton);
            Controls.Add(statusLabel);
            Controls.Add(versionLabel);
            Controls.Add(cancelButton);
            Controls.Add(loginButton);
            Controls.Add(databaseComboBox);
            Controls.Add(databaseLabel);
            Controls.Add(passwordTextBox);
            Controls.Add(usernameTextBox);
            Controls.Add(passwordLabel);
            Controls.Add(usernameLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4, 5, 4, 5);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormLogin";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "TelteTia";
            Load += new EventHandler(LoginDialog_Load);
            ((ISupportInitialize)logoPictureBox).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
