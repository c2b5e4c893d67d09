/*
 * Adds a note for the patient whose ID the caller set in PatientId beforehand. On OK, the
 * non-blank text gets a header with the current time and user name. It is prepended to
 * patients.notes in one UPDATE, and the full notes column is then read back into Content on the
 * same connection. Blank text shows an error and keeps the dialog open.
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
    /// Adds a dated note, signed with the user's name, to the top of the patient's notes
    /// (patients.notes) and stores them at once; Content holds all notes afterwards.
    /// </summary>
    public class DialogPatientNote : FormBase
    {
        private readonly TextBox noteTextBox = new TextBox() { Multiline = true, ScrollBars = ScrollBars.Vertical, Bounds = new Rectangle(12, 20, 456, 180) };

        /// <summary>
        /// Both statements in acceptButton_Click use this ID, so it must be set before the user
        /// presses OK.
        /// </summary>
        public int PatientId { get; set; }
        /// <summary>
        /// Holds the whole stored notes text after a successful OK, not just the new entry.
        /// </summary>
        public string Content { get; private set; }

        public DialogPatientNote()
        {
            Text = Strings.note;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 254);
            SlButton acceptButton = new SlButton() { Text = "OK", Style = SlButtonStyle.Primary, Bounds = new Rectangle(262, 210, 100, 32) };
            SlButton cancelButton = new SlButton() { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(368, 210, 100, 32) };
            acceptButton.Click += acceptButton_Click;
            Controls.AddRange(new Control[] { noteTextBox, acceptButton, cancelButton });
            CancelButton = cancelButton;
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            // Trim makes whitespace-only text count as blank, and the trimmed text is what gets
            // stored.
            string note = noteTextBox.Text.Trim();
            if (note.Length == 0)
            {
                Error(Strings.blank_note, noteTextBox);
                return;
            }
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    // CONCAT puts the new entry before the existing text, so the newest note stays
                    // on top. The existing notes never have to be read first.
                    command.CommandText = "UPDATE `patients` SET `notes` = CONCAT(?note, `notes`) WHERE `id` = ?patientId";
                    // The header is the current time in the culture's short date and short time
                    // format ("g"), a space, the user name, a colon and CRLF. The note follows,
                    // then a blank line that separates it from the older notes.
                    command.Parameters.Add("?note", MySqlDbType.Text).Value = DateTime.Now.ToString("g") + " " + Program.User.Name + ":\r\n" + note + "\r\n\r\n";
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = PatientId;
                    command.ExecuteNonQuery();
                }
                using (MySqlCommand command = connection.CreateCommand())
                {
                    // Reading back after the update gives Content the exact stored result,
                    // including all older notes.
                    command.CommandText = "SELECT `notes` FROM `patients` WHERE `id` = ?patientId";
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = PatientId;
                    Content = (string)command.ExecuteScalar();
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
