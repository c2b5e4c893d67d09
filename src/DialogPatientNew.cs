/*
 * Registers a new patient from a short form and, on OK, saves it and exposes the new record's ID
 * through PatientId. The constructor builds the rows through AddRow and loads the active provider
 * users into the provider list, preselecting the logged-in user. acceptButton_Click checks the
 * name and provider, then fills the patient type, country and referrer IDs from lookup queries
 * through FirstId. It copies the trimmed fields into a Patient and saves it. DialogResult becomes
 * OK only after Save, so any failed check leaves the dialog open.
 */
using Dalritor.Data;
using Dalritor.Data.Dental;
using Dalritor.UI;
using MySql.Data.MySqlClient;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    /// <summary>
    /// Registers a new patient with the data needed to find and reach them; the rest is edited
    /// afterwards in DialogPatient. The patient type, country and referrer start at their defaults
    /// (the default row, else the first by name), as DialogPatient preselects them.
    /// </summary>
    public class DialogPatientNew : FormBase
    {
        /// <summary>
        /// Holds UserItem entries, so SelectedItem carries the users.id that becomes the patient's
        /// UserID while the list shows the name.
        /// </summary>
        private readonly ComboBox userComboBox = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox firstNameTextBox = new TextBox();
        private readonly TextBox lastNamePrefixTextBox = new TextBox();
        private readonly TextBox lastNameTextBox = new TextBox();
        private readonly TextBox initialsTextBox = new TextBox();
        private readonly ComboBox genderComboBox = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly DateTimePicker dateOfBirthDateTimePicker = new DateTimePicker() { Format = DateTimePickerFormat.Short };
        private readonly TextBox postalCodeTextBox = new TextBox();
        private readonly TextBox houseNumberTextBox = new TextBox();
        private readonly TextBox streetTextBox = new TextBox();
        private readonly TextBox cityTextBox = new TextBox();
        private readonly TextBox phoneTextBox = new TextBox();
        private readonly TextBox mobileTextBox = new TextBox();
        private readonly TextBox emailTextBox = new TextBox();

        /// <summary>
        /// Set only after patient.Save() in acceptButton_Click, so it is meaningful only when the
        /// dialog returned OK.
        /// </summary>
        public int PatientId { get; private set; }

        public DialogPatientNew()
        {
            Text = Strings.patient;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 520);

            genderComboBox.Items.AddRange(new object[] { Strings.male, Strings.female });
            // Index 0 is turned into Male and any other index into Female in acceptButton_Click,
            // so this item order must match that mapping.
            genderComboBox.SelectedIndex = 0;
            dateOfBirthDateTimePicker.Value = DateTime.Today;

            int row = 0;
            AddRow(Strings.provider, userComboBox, ref row);
            AddRow("First name", firstNameTextBox, ref row);
            AddRow("Prefix", lastNamePrefixTextBox, ref row);
            AddRow("Last name", lastNameTextBox, ref row);
            AddRow("Initials", initialsTextBox, ref row);
            AddRow("Gender", genderComboBox, ref row);
            AddRow(Strings.date_of_birth, dateOfBirthDateTimePicker, ref row);
            AddRow("Postal code / no.", postalCodeTextBox, ref row);
            // AddRow places one control per row, so the postal code box is narrowed and the house
            // number box is placed beside it by hand. This must follow AddRow so that Right and
            // Top are already set. For example, Left 140 plus width 100 gives Right 240, so the
            // house number box starts at x 246 and is 70 wide.
            postalCodeTextBox.Width = 100;
            houseNumberTextBox.Bounds = new Rectangle(postalCodeTextBox.Right + 6, postalCodeTextBox.Top, 70, postalCodeTextBox.Height);
            Controls.Add(houseNumberTextBox);
            AddRow("Street", streetTextBox, ref row);
            AddRow("City", cityTextBox, ref row);
            AddRow("Phone", phoneTextBox, ref row);
            AddRow("Mobile", mobileTextBox, ref row);
            AddRow(Strings.email, emailTextBox, ref row);

            // The OK button has no DialogResult, so clicking it does not close the form by itself;
            // the click handler sets OK only after validation and saving. Cancel closes directly
            // through DialogResult.Cancel.
            SlButton acceptButton = new SlButton() { Text = "OK", Style = SlButtonStyle.Primary, Bounds = new Rectangle(202, 474, 100, 32) };
            SlButton cancelButton = new SlButton() { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(308, 474, 100, 32) };
            acceptButton.Click += acceptButton_Click;
            Controls.Add(acceptButton);
            Controls.Add(cancelButton);
            AcceptButton = acceptButton;
            CancelButton = cancelButton;

            // Only active users flagged as providers are listed, sorted by name. If none of them
            // has the logged-in user's id, nothing is selected and OK reports that no provider was
            // chosen.
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `id`, `name` FROM `users` WHERE `active` = 1 AND `provider` = 1 ORDER BY `name`";
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        userComboBox.Items.Add(new UserItem((int)reader["id"], (string)reader["name"]));
                        if ((int)reader["id"] == Program.User.Id)
                            userComboBox.SelectedIndex = userComboBox.Items.Count - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Each row takes 34 px, and the label sits 3 px below its control. For row 2, the label is
        /// at y 91 and the control at y 88, x 140, width 268. The control keeps its own height, and
        /// the ref counter advances the caller's row.
        /// </summary>
        private void AddRow(string caption, Control control, ref int row)
        {
            Controls.Add(new Label() { Text = caption, AutoSize = true, Location = new Point(12, 23 + row * 34) });
            control.Bounds = new Rectangle(140, 20 + row * 34, 268, control.Height);
            Controls.Add(control);
            row++;
        }

        /// <summary>
        /// Runs the query on the caller's connection and returns the first column of the first row
        /// as an int. ExecuteScalar gives null when no row matches, which becomes 0.
        /// </summary>
        private static int FirstId(MySqlConnection connection, string sql)
        {
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                object id = command.ExecuteScalar();
                return id == null ? 0 : Convert.ToInt32(id);
            }
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            // A last name is required, plus either a first name or initials. Whitespace-only input
            // counts as empty because of Trim. Focus goes to the last name box if it is empty,
            // otherwise to the first name box.
            if (lastNameTextBox.Text.Trim().Length == 0 || (firstNameTextBox.Text.Trim().Length == 0 && initialsTextBox.Text.Trim().Length == 0))
            {
                Error(Strings.patient_no_name_specified, lastNameTextBox.Text.Trim().Length == 0 ? lastNameTextBox : firstNameTextBox);
                return;
            }
            // Fails when nothing is selected, for example when the logged-in user is not an active
            // provider and the user did not pick one.
            if (!(userComboBox.SelectedItem is UserItem user))
            {
                Error(Strings.patient_no_provider_selected, userComboBox);
                return;
            }

            Patient patient = new Patient();
            using (MySqlConnection connection = Database.Connection)
            {
                // Ordering by `default` DESC puts the row with the highest default value first,
                // with ties broken by description. Patient types are not filtered on `active`.
                // Referrers have no default ordering, so the first active one by name is taken.
                patient.PatientTypeID = FirstId(connection, "SELECT `id` FROM `patient_types` ORDER BY `default` DESC, `description` LIMIT 1");
                patient.CountryID = FirstId(connection, "SELECT `id` FROM `countries` WHERE `active` = 1 ORDER BY `default` DESC, `description` LIMIT 1");
                patient.ReferrerID = FirstId(connection, "SELECT `id` FROM `referrers` WHERE `active` = 1 ORDER BY `name` LIMIT 1");
            }
            // Only the country is required here. A patient type or referrer that was not found
            // stays 0 and is saved that way.
            if (patient.CountryID == 0)
            {
                Error(Strings.no_country_selected, null);
                return;
            }
            patient.UserID = user.Key;
            patient.FirstName = firstNameTextBox.Text.Trim();
            patient.LastNamePrefix = lastNamePrefixTextBox.Text.Trim();
            patient.LastName = lastNameTextBox.Text.Trim();
            patient.Initials = initialsTextBox.Text.Trim();
            patient.Gender = genderComboBox.SelectedIndex == 0 ? PatientGender.Male : PatientGender.Female;
            // .Date drops any time-of-day part, so only the calendar date is stored.
            patient.BirthDate = dateOfBirthDateTimePicker.Value.Date;
            patient.PostalCode = postalCodeTextBox.Text.Trim();
            patient.HouseNumber = houseNumberTextBox.Text.Trim();
            patient.StreetName = streetTextBox.Text.Trim();
            // The city is stored in upper case. The other text fields are only trimmed.
            patient.City = cityTextBox.Text.Trim().ToUpper();
            patient.Phone = phoneTextBox.Text.Trim();
            patient.PhoneMobile = mobileTextBox.Text.Trim();
            patient.Email = emailTextBox.Text.Trim();
            patient.Save();

            // The ID is read from the Patient after Save, so it refers to the row just stored.
            PatientId = patient.ID;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Pairs a users.id with its name. ToString returns the name, which is what the ComboBox
        /// displays.
        /// </summary>
        private class UserItem
        {
            public int Key { get; }
            public string Value { get; }

            public UserItem(int key, string value)
            {
                Key = key;
                Value = value;
            }

            public override string ToString()
            {
                return Value;
            }
        }
    }
}
