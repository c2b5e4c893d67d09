using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Dalritor.Data;

namespace Dalritor
{
    /// <summary>
    /// The signed-in user's own profile in the management module: the user changes their own
    /// details and password here. Group and rights are shown but only an administrator changes
    /// them (settings, users).
    /// </summary>
    public class LoggedUser : UserControl
    {
        private readonly TextBox nameTextBox, userNameTextBox, codeTextBox, specializationTextBox,
            phoneTextBox, emailTextBox, addressTextBox, passwordTextBox, confirmTextBox;
        private readonly CheckBox providerCheckBox, administratorCheckBox, activeCheckBox;

        /// <summary>
        /// UserId picks the row SaveProfile updates; UserGroupId is kept here but never written by
        /// SaveProfile.
        /// </summary>
        public int UserId { get; set; }
        public int UserGroupId { get; set; }
        /// <summary>
        /// The getters trim, so a value of only spaces counts as empty in SaveProfile and stored
        /// values carry no outer blanks; the setters write the value unchanged.
        /// </summary>
        public string FullName { get => nameTextBox.Text.Trim(); set => nameTextBox.Text = value; }
        public string UserName { get => userNameTextBox.Text.Trim(); set => userNameTextBox.Text = value; }
        public string Code { get => codeTextBox.Text.Trim(); set => codeTextBox.Text = value; }
        public string Specialization { get => specializationTextBox.Text.Trim(); set => specializationTextBox.Text = value; }
        public string Phone { get => phoneTextBox.Text.Trim(); set => phoneTextBox.Text = value; }
        public string Email { get => emailTextBox.Text.Trim(); set => emailTextBox.Text = value; }
        public string Address { get => addressTextBox.Text.Trim(); set => addressTextBox.Text = value; }
        public bool Provider { get => providerCheckBox.Checked; set => providerCheckBox.Checked = value; }
        public bool Administrator { get => administratorCheckBox.Checked; set => administratorCheckBox.Checked = value; }
        public bool Active { get => activeCheckBox.Checked; set => activeCheckBox.Checked = value; }

        public LoggedUser()
        {
            BackColor = Color.White;
            Font = new Font("Segoe UI", 9.75f);

            // Two columns, at x 20 and 340; y runs down one column and is reset for the second.
            // Seven fields end the left column at 20 + 7 * 54 = 398.
            int y = 20;
            nameTextBox = AddField("Name", 20, ref y);
            userNameTextBox = AddField("User name", 20, ref y);
            codeTextBox = AddField("Code (AGB)", 20, ref y);
            specializationTextBox = AddField("Specialization", 20, ref y);
            phoneTextBox = AddField("Phone", 20, ref y);
            emailTextBox = AddField("E-mail", 20, ref y);
            addressTextBox = AddField("Address", 20, ref y);

            y = 20;
            passwordTextBox = AddField("New password", 340, ref y);
            confirmTextBox = AddField("Confirm new password", 340, ref y);
            passwordTextBox.UseSystemPasswordChar = confirmTextBox.UseSystemPasswordChar = true;
            // AddCheck disables these boxes, so rights are shown only and SaveProfile never writes
            // them.
            activeCheckBox = AddCheck("Active", ref y);
            administratorCheckBox = AddCheck("Administrator", ref y);
            providerCheckBox = AddCheck("Practitioner", ref y);

            // Placed under the right column: after two fields and three checks y is 20 + 2 * 54 +
            // 3 * 28 = 212, so the button's top is 222.
            var saveButton = new Button { Text = "&Save", Bounds = new Rectangle(340, y + 10, 140, 34) };
            saveButton.Click += SaveButton_Click;
            Controls.Add(saveButton);
        }

        private TextBox AddField(string caption, int x, ref int y)
        {
            // The label sits at y and the box 19 pixels below it; each field takes 54 pixels of
            // height.
            Controls.Add(new Label { Text = caption, AutoSize = true, Location = new Point(x, y) });
            var box = new TextBox { Bounds = new Rectangle(x, y + 19, 290, 25) };
            Controls.Add(box);
            y += 54;
            return box;
        }

        private CheckBox AddCheck(string caption, ref int y)
        {
            var box = new CheckBox { Text = caption, AutoSize = true, Location = new Point(340, y), Enabled = false };
            Controls.Add(box);
            y += 28;
            return box;
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            string error = SaveProfile();
            // A null result means saved and shows as information; any text is the reason and shows
            // as a warning.
            MessageBox.Show(error ?? "Your profile has been saved.", Strings.user, MessageBoxButtons.OK,
                error == null ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Writes the own details; the password only when a new one was typed (twice). Returns
        /// why nothing was written, or null.
        /// </summary>
        internal string SaveProfile()
        {
            // Every check returns before a connection is opened, so a rejected profile writes
            // nothing.
            if (FullName.Length == 0) return Strings.user_name_not_specified;
            if (UserName.Length == 0) return Strings.user_username_not_specified;
            if (DialogUser.UserNameTaken(UserName, UserId)) return Strings.user_username_taken;
            // Compared untrimmed; two empty boxes pass and leave the stored password as it is.
            if (passwordTextBox.Text != confirmTextBox.Text) return Strings.user_no_password_confirmation;

            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                // The password column is set only when a new password was typed; otherwise the
                // stored value stays.
                command.CommandText =
                    "UPDATE `users` SET `name` = ?name, `username` = ?username, `code` = ?code, `specialization` = ?specialization, " +
                    "`phone` = ?phone, `email` = ?email, `address` = ?address" +
                    (passwordTextBox.Text.Length > 0 ? ", `password` = ?password" : "") +
                    " WHERE `id` = ?userId";
                command.Parameters.Add("?name", MySqlDbType.VarString).Value = FullName;
                command.Parameters.Add("?username", MySqlDbType.VarString).Value = UserName;
                command.Parameters.Add("?code", MySqlDbType.VarString).Value = Code;
                command.Parameters.Add("?specialization", MySqlDbType.VarString).Value = Specialization;
                command.Parameters.Add("?phone", MySqlDbType.VarString).Value = Phone;
                command.Parameters.Add("?email", MySqlDbType.VarString).Value = Email;
                command.Parameters.Add("?address", MySqlDbType.VarString).Value = Address;
                // The typed text goes through PasswordHasher.Hash before it is bound.
                command.Parameters.Add("?password", MySqlDbType.VarString).Value = PasswordHasher.Hash(passwordTextBox.Text);
                command.Parameters.Add("?userId", MySqlDbType.Int32).Value = UserId;
                command.ExecuteNonQuery();
            }
            // Clearing both boxes after the write means a second Save does not set the password
            // again.
            passwordTextBox.Text = confirmTextBox.Text = "";
            return null;
        }
    }
}
