/*
 * Edits one row of the specialists table: name, specialization, phone and e-mail. Assigning
 * SpecialistId loads that row into the text boxes. On OK the name is required; the row is then
 * inserted when the id is 0 or updated otherwise. After an insert the new id is kept, so the
 * caller can read it from SpecialistId once the dialog returns OK. Set SpecialistId after
 * construction and before showing the dialog, because only its setter fills the boxes.
 */
using Dalritor.Data;
using Dalritor.UI;
using MySql.Data.MySqlClient;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    /// <summary>
    /// Adds a specialist (SpecialistId 0) or edits the one whose id is assigned; OK stores the row
    /// in `specialists`.
    /// </summary>
    public class DialogSpecialist : FormBase
    {
        private readonly TextBox nameTextBox = new TextBox();
        private readonly TextBox specializationTextBox = new TextBox();
        private readonly TextBox phoneNumberTextBox = new TextBox();
        private readonly TextBox emailTextBox = new TextBox();
        /// <summary>
        /// 0 means a new specialist. After an insert this field, not the property, is written, so
        /// the new row is not read back into the boxes.
        /// </summary>
        private int specialistId;

        public string SpecialistName { get { return nameTextBox.Text.Trim(); } }
        public string Specialization { get { return specializationTextBox.Text.Trim(); } }
        public string PhoneNumber { get { return phoneNumberTextBox.Text.Trim(); } }
        public string Email { get { return emailTextBox.Text.Trim(); } }

        public int SpecialistId
        {
            get { return specialistId; }
            set
            {
                specialistId = value;
                using (MySqlConnection connection = Database.Connection)
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `name`, `specialization`, `phone_number`, `email` FROM `specialists` WHERE `id` = ?specialistId";
                    command.Parameters.Add("?specialistId", MySqlDbType.Int32).Value = value;
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        // If no row matches, Read returns false and the boxes keep their current
                        // text.
                        if (reader.Read())
                        {
                            nameTextBox.Text = (string)reader["name"];
                            specializationTextBox.Text = (string)reader["specialization"];
                            phoneNumberTextBox.Text = (string)reader["phone_number"];
                            emailTextBox.Text = (string)reader["email"];
                        }
                    }
                }
            }
        }

        public DialogSpecialist()
        {
            Text = Strings.specialists;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 206);
            string[] captions = { "Name", "Specialization", "Phone", Strings.email };
            TextBox[] textBoxes = { nameTextBox, specializationTextBox, phoneNumberTextBox, emailTextBox };
            // Captions and boxes are paired by index. Row i sits at y 20 + 34·i, so the rows land
            // at 20, 54, 88 and 122, and each label is 3 pixels lower to line up with the text in
            // its box.
            for (int i = 0; i < textBoxes.Length; i++)
            {
                Controls.Add(new Label() { Text = captions[i], AutoSize = true, Location = new Point(12, 23 + i * 34) });
                textBoxes[i].Bounds = new Rectangle(130, 20 + i * 34, 278, 23);
                Controls.Add(textBoxes[i]);
            }
            SlButton acceptButton = new SlButton() { Text = "OK", Style = SlButtonStyle.Primary, Bounds = new Rectangle(202, 162, 100, 32) };
            SlButton cancelButton = new SlButton() { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(308, 162, 100, 32) };
            acceptButton.Click += acceptButton_Click;
            Controls.AddRange(new Control[] { acceptButton, cancelButton });
            CancelButton = cancelButton;
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            // Only the name is required; the other three fields may be empty strings.
            if (SpecialistName.Length == 0)
            {
                Error("Enter the specialist's name.", nameTextBox);
                return;
            }
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                // The id decides the statement: 0 inserts a row, and any other value updates the
                // row with that id.
                command.CommandText = specialistId == 0
                    ? "INSERT INTO `specialists` (`name`, `specialization`, `phone_number`, `email`) VALUES (?name, ?specialization, ?phoneNumber, ?email)"
                    : "UPDATE `specialists` SET `name` = ?name, `specialization` = ?specialization, `phone_number` = ?phoneNumber, `email` = ?email WHERE `id` = ?specialistId";
                command.Parameters.Add("?name", MySqlDbType.VarChar).Value = SpecialistName;
                command.Parameters.Add("?specialization", MySqlDbType.VarChar).Value = Specialization;
                command.Parameters.Add("?phoneNumber", MySqlDbType.VarChar).Value = PhoneNumber;
                command.Parameters.Add("?email", MySqlDbType.VarChar).Value = Email;
                // Bound for both statements; the INSERT text has no ?specialistId, so the value is
                // not used there.
                command.Parameters.Add("?specialistId", MySqlDbType.Int32).Value = specialistId;
                command.ExecuteNonQuery();
                // LastInsertedId holds the id generated by this command's INSERT.
                if (specialistId == 0)
                    specialistId = (int)command.LastInsertedId;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
