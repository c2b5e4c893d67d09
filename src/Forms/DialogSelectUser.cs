/*
 * Lets the current user pick another active, non-deleted user and makes that user the program's
 * current user. On load, LoadUsers fills the combo box with a blank first entry and then the users
 * read on a worker thread. The current user's id is excluded. On OK, the accept handler rejects
 * the blank entry, re-reads the chosen user's full row by username and, if found, sets
 * Program.User and closes with OK. Cancel closes through the DialogResult set in the designer
 * code.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Data.Common;
using Dalritor.Data;
using Dalritor.Theme;

namespace Dalritor.Forms
{
	public class DialogSelectUser : FormBase
    {
		private System.ComponentModel.IContainer components;
        private ComboBox usersComboBox;
        private Button acceptButton;
        private Button cancelButton;

        public DialogSelectUser()
        {
            // The buttons are created in InitializeComponent, so theming them must come after this
            // call.
            InitializeComponent();
            ThemeManager.PrimaryButton(acceptButton);
            ThemeManager.SecondaryButton(cancelButton);
        }

        /// <summary>
        /// The query runs inside Task.Run so the form stays responsive. Rows go into a local list,
        /// and the combo box is filled only after the await, back on the calling thread.
        /// </summary>
        private async Task LoadUsers()
        {
            usersComboBox.Items.Clear();
            // Index 0 is the blank "no choice" entry that acceptButton_Click rejects by index.
            usersComboBox.Items.Add("");
            usersComboBox.SelectedIndex = 0;

            var users = new System.Collections.Generic.List<UserFilter>();

            await Task.Run(() =>
            {
                using (var connection = Database.Connection)
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = @"
                     SELECT id, NAME, username
                     FROM users
                     WHERE active = 1 AND deleted = 0 AND id <> ?currentUserId
                ";
                    // Reads Program.User.Id, so a user must already be signed in before this
                    // dialog loads.
                    command.Parameters.Add("?currentUserId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = Program.User.Id;

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The password is left null here because only Id, Name and Username
                            // come from this query.
                            users.Add(new UserFilter(
                                (int)reader["id"],
                                (string)reader["NAME"],
                                (string)reader["username"],
                                null
                            ));
                        }
                    }
                }
            });

            // For two rows, Ann and Bob, Items becomes ["", Ann, Bob], and each entry shows its
            // Name through ToString.
            foreach (var u in users)
                usersComboBox.Items.Add(u);
        }

        private async void ChangeUserButton_Load(object sender, EventArgs e)
        {
            try { await LoadUsers(); }
            catch { }
        }

        private async void acceptButton_Click(object sender, EventArgs e)
        {
            if (usersComboBox.SelectedIndex == 0)
            {
                Error("Please select a user from list to login", usersComboBox);
                return;
            }

            var selectedUser = usersComboBox.SelectedItem as UserFilter;
            // Covers SelectedIndex -1 or typed text, where SelectedItem is not a UserFilter.
            if (selectedUser == null) return;

            User user = null;
            try
            {
                using (var connection = Database.Connection)
                using (var command = connection.CreateCommand())
                {
                    // Active and deleted are checked again, so a user changed since the list was
                    // loaded is refused. Only the first matching row is read.
                    command.CommandText = "SELECT * FROM `users` WHERE `username` = ?username " +
                        "AND `active` = 1 AND `deleted` = 0";
                    command.Parameters.Add("?username", MySql.Data.MySqlClient.MySqlDbType.VarChar)
                        .Value = selectedUser.Username;

                    using (DbDataReader reader = await command.ExecuteReaderAsync())
                    {
                        if (reader.Read())
                        {
                            user = new User(
                                (int)reader["id"],
                                (string)reader["name"],
                                (string)reader["password"],
                                (bool)reader["active"],
                                (bool)reader["provider"],
                                (bool)reader["administrator"],
                                (string)reader["username"],
                                true
                            );
                        }
                    }
                }

                // No password is typed here, and none is listed: the user must still be active.
                if (user == null)
                {
                    Error("Invalid username or password.", usersComboBox);
                    return;
                }
            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                // A MySqlException shows its own message. Any other exception falls through to the
                // generic catch below, which must stay after this one.
                Error(ex.Message, null);
                return;
            }
            catch
            {
                Error("A connection to the database could not be established. Check your network connection.", null);
                return;
            }

            // Program.User is replaced only after a row was found. Setting DialogResult closes the
            // modal dialog.
            Program.User = user;
            UseWaitCursor = false;
            DialogResult = DialogResult.OK;
        }

        #region internal class
        /// <summary>
        /// A combo box item holding the chosen user's Id, Name and Username. The Username is later
        /// used to look up the full record.
        /// </summary>
        public class UserFilter
        {
            public int Id { get; }
            public string Name { get; }
            public string Username { get; set; }
            public string Password { get; set; }

            public UserFilter(int id, string name, string username, string password)
            {
                this.Id = id;
                this.Name = name;
                this.Username = username;
                this.Password = password;
            }

            public override string ToString()
            {
                return Name;
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer container only when it exists, then lets the base form release its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton and CancelButton map Enter and Escape to the two buttons, and Load is wired
        /// to ChangeUserButton_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.usersComboBox = new System.Windows.Forms.ComboBox();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // usersComboBox
            // 
            this.usersComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.usersComboBox.FormattingEnabled = true;
            this.usersComboBox.Location = new System.Drawing.Point(35, 27);
            this.usersComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.usersComboBox.Name = "usersComboBox";
            this.usersComboBox.Size = new System.Drawing.Size(294, 25);
            this.usersComboBox.TabIndex = 27;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.acceptButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.acceptButton.Location = new System.Drawing.Point(103, 72);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(110, 30);
            this.acceptButton.TabIndex = 30;
            this.acceptButton.Text = "&OK";
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cancelButton.Location = new System.Drawing.Point(219, 72);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(110, 30);
            this.cancelButton.TabIndex = 29;
            this.cancelButton.Text = "&Cancel";
            // 
            // DialogSelectUser
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(374, 119);
            this.Controls.Add(this.acceptButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.usersComboBox);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogSelectUser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select User";
            this.Load += new System.EventHandler(this.ChangeUserButton_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
