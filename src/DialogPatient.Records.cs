/*
 * Handles the records tabs of the patient dialog: documents, communication log, appointments,
 * recalls, outgoing messages, reminders, invoices and the periodontal chart printout. Grid event
 * handlers read the `id` of the bound `DataRowView` and pass it to private methods. Each method
 * opens its own short-lived MySQL connection from `Data.Database.Connection` and runs
 * parameterized commands keyed on the form's `patientId` and `Program.User`. Inserts and edits are
 * copied into the in-memory tables behind the grids (`patientDocumentsTable`,
 * `communicationTable`, `patientRecallsTable`), so the grids change without a reload. The `bitmap`
 * field carries the captured chart from the print button to the print-page handler.
 */
using MySql.Data.MySqlClient;
using Dalritor.Communication;
using Dalritor.Data;
using Dalritor.Data.Dental;
using Dalritor.Theme;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Dalritor
{
    public partial class DialogPatient : FormBase, IPatient
    {
        /// <summary>
        /// Loads one stored patient document by id and acts on its type. Text documents go to the
        /// print helper, and images or files are written to the temp directory and opened. An id
        /// with no matching row does nothing.
        /// </summary>
        private void OpenPatientDocument(int id)
        {
            using (MySqlConnection connection = Data.Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `description`, `content`, `type`, `data` FROM `patient_documents` WHERE `id` = ?patientDocumentId";

                command.Parameters.Add("?patientDocumentId", MySqlDbType.Int32).Value = id;

                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    // No row means the document was removed meanwhile; the method returns without
                    // any message.
                    if (!reader.Read()) return;

                    // The integer `type` column is cast straight to the enum. Values with no case
                    // below, or a `data` column that is null, leave the method doing nothing.
                    PatientDocumentType type = (PatientDocumentType)(int)reader["type"];

                    switch (type)
                    {
                        case PatientDocumentType.Document:
                            // Text documents keep their body in `content`; the first argument is
                            // passed as an empty string.
                            PrintHelper.PrintPatientDocument("", (string)reader["content"]);
                            break;

                        case PatientDocumentType.Image:
                        case PatientDocumentType.File:
                            if (reader["data"] != DBNull.Value)
                            {
                                // The temp path is normalised with `GetFullPath` so the prefix
                                // check below compares two strings in the same form.
                                string tempPath = Path.GetFullPath(Path.GetTempPath());
                                // `Path.GetFileName` keeps only the last segment of the stored
                                // description. For example, "..\\scans\\xray.png" becomes
                                // "xray.png", so the file lands directly in the temp directory.
                                string path = Path.GetFullPath(Path.Combine(tempPath, Path.GetFileName((string)reader["description"])));
                                // The target must lie under the temp path and be longer than it.
                                // An empty description makes `path` equal to the temp directory
                                // itself, and this rejects it.
                                if (!path.StartsWith(tempPath, StringComparison.OrdinalIgnoreCase) || path.Length <= tempPath.Length)
                                {
                                    break;
                                }

                                // `File.WriteAllBytes` replaces any existing temp file with the
                                // same name, so opening the same document twice reuses one file.
                                File.WriteAllBytes(path, (byte[])reader["data"]);

                                Process.Start(path);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the database row only when the id is positive. Rows with an id of zero or less
        /// are removed from the bound table alone.
        /// </summary>
        private void DeletePatientDocument(DataRow dataRow)
        {
            int id = (int)dataRow["id"];
            if (id > 0)
            {
                using (MySqlConnection connection = Data.Database.Connection)
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "DELETE FROM `patient_documents` WHERE `id` = ?patientDocumentId";

                    command.Parameters.Add("?patientDocumentId", MySqlDbType.Int32).Value = id;

                    command.ExecuteNonQuery();
                }
            }

            // Removing the row from `patientDocumentsTable` updates the bound grid at once,
            // without a reload.
            patientDocumentsTable.Rows.Remove(dataRow);
        }

        /// <summary>
        /// Right-clicking a data row selects it before the menu opens. The delete menu item acts on
        /// `SelectedRows[0]`, so this keeps the delete aimed at the row under the cursor.
        /// </summary>
        private void patientDocumentsDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex != -1 && e.Button == MouseButtons.Right)
            {
                patientDocumentsDataGridView.Rows[e.RowIndex].Selected = true;

                // The menu is shown only for rows bound to a `DataRowView`, not for the grid's
                // new-row placeholder.
                if (patientDocumentsDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView)
                {
                    patientDocumentsContextMenuStrip.Show(Cursor.Position);
                }
            }
        }

        /// <summary>
        /// Double-clicking a document row opens it. Header clicks (row index -1) and rows with a
        /// non-positive id are ignored, which matches the rule in `DeletePatientDocument`.
        /// </summary>
        private void patientDocumentsDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex != -1)
            {
                if (patientDocumentsDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView dataRow)
                {
                    int id = (int)dataRow["id"];
                    if (id > 0)
                    {
                        OpenPatientDocument(id);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the first selected document after a Yes/No confirmation. Answering No, or having
        /// no selection, leaves everything unchanged.
        /// </summary>
        private void patientDocumentDeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (patientDocumentsDataGridView.SelectedRows.Count > 0)
            {
                if (patientDocumentsDataGridView.SelectedRows[0].DataBoundItem is DataRowView dataRow)
                {
                    if (MessageBox.Show(Strings.document_confirm_delete, Strings.document, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        DeletePatientDocument(dataRow.Row);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a text document in `DialogDocument`. The patient id and the current user id,
        /// under the name "Operator", are handed to the dialog before it is shown.
        /// </summary>
        private void patientDocumentNewButton_Click(object sender, EventArgs e)
        {
            using (DialogDocument form = new DialogDocument(true))
            {
                form.AddPatient(patientId);
                form.AddUser("Operator", Program.User.Id);

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Only an OK result stores anything. The record is saved as type `Document`,
                    // with the dialog's text and no binary data.
                    CreatePatientDocument(Program.User.Id, form.Description, PatientDocumentType.Document, form.Document, null);
                }
            }
        }

        /// <summary>
        /// Imports any single file chosen by the user as a patient document of type `File`.
        /// </summary>
        private void importButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog form = new OpenFileDialog())
            {
                form.Filter = Strings.files + " (*.*)|*.*";
                form.Multiselect = false;

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // The file name without its folder becomes the description, which
                    // `OpenPatientDocument` later reuses as the temp file name. The content is
                    // empty, and the whole file is read into memory as the binary data.
                    CreatePatientDocument(Program.User.Id, Path.GetFileName(form.FileName), PatientDocumentType.File, "", File.ReadAllBytes(form.FileName));
                }
            }
        }

        /// <summary>
        /// Shows one communication entry read-only in `DialogCommunication`. The inner join with
        /// `users` supplies the author's name; an entry whose user row is gone returns no row, so
        /// no dialog opens.
        /// </summary>
        private void OpenCommunication(int communicationId)
        {
            using (MySqlConnection connection = Data.Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT u.`name`, c.`date_added`, c.`type`, c.`description`, c.`content` FROM `communication` c JOIN `users` u ON u.`id` = c.`user_id` WHERE c.`id` = ?communicationId";

                command.Parameters.Add("?communicationId", MySqlDbType.Int32).Value = communicationId;

                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        using (DialogCommunication subform = new DialogCommunication())
                        {
                            subform.UserName = (string)reader["name"];
                            // Only the date part is shown, formatted as a short date in the
                            // current culture.
                            subform.Date = ((DateTime)reader["date_added"]).ToShortDateString();
                            subform.Type = (string)reader["type"];
                            subform.Description = (string)reader["description"];
                            subform.Content = (string)reader["content"];
                            subform.ShowDialog(this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Double-clicking a communication row opens it by id. Header rows and non-positive ids are
        /// skipped.
        /// </summary>
        private void communicationDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                if (communicationDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView dataRow)
                {
                    int id = (int)dataRow["id"];
                    if (id > 0)
                    {
                        OpenCommunication(id);
                    }
                }
            }
        }

        /// <summary>
        /// Custom-paints the type column of the communication grid. The row's `type` string is
        /// drawn directly, rather than the cell's formatted value.
        /// </summary>
        private void communicationDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == communicationTypeTextBoxColumn.Index)
            {
                if (communicationDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView dataRow)
                {
                    // The background is painted first, with selection colours when `true` applies,
                    // so the text below is drawn over the correct fill.
                    e.PaintBackground(e.CellBounds, true);

                    string value = (string)dataRow["type"];
                    // Selected rows use the system highlight text colour to stay readable on the
                    // selection background. Other rows use the theme's soft ink colour.
                    Color foreColor = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected ? SystemColors.HighlightText : ThemeManager.InkSoft;
                    // The text rectangle starts 6 pixels right of the cell's left edge and is
                    // vertically centred. It is drawn with the cell's own font.
                    TextRenderer.DrawText(e.Graphics, value, e.CellStyle.Font, Rectangle.FromLTRB(e.CellBounds.Left + 6, e.CellBounds.Top, e.CellBounds.Right, e.CellBounds.Bottom), foreColor, TextFormatFlags.VerticalCenter);

                    // Setting `Handled` stops the grid from painting its default content over the
                    // custom text.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Opens the appointment behind the double-clicked row in `DialogAppointment`. Rows with a
        /// non-positive id are ignored.
        /// </summary>
        private void appointmentsDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != -1)
            {
                if (!(appointmentsDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView dataRow)) return;

                int appointmentId = (int)dataRow["id"];
                if (appointmentId > 0)
                {
                    using (DialogAppointment form = new DialogAppointment())
                    {
                        // The dialog loads the appointment itself from the id. Edits made there
                        // are not copied back into this grid's row by this handler.
                        form.LoadAppointment(appointmentId);
                        form.ShowDialog(this);
                    }
                }
            }
        }

        /// <summary>
        /// Formats appointment cells from the bound row: the category column gets its text colour,
        /// and the status number becomes a localised label.
        /// </summary>
        private void appointmentsDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex == -1) return;
            if (!(appointmentsDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView dataRow)) return;

            if (e.ColumnIndex == appointmentCategoryTextBoxColumn.Index)
            {
                // `color` holds an HTML colour string, such as "#FF8000" or a named colour, which
                // `ColorTranslator.FromHtml` turns into a `Color`.
                string colorHtml = (string)dataRow["color"];
                Color categoryColor = ColorTranslator.FromHtml(colorHtml);
                e.CellStyle.ForeColor = categoryColor;
            }

            // Status codes 0 to 4 map to open, ready, cancelled, in waiting room and deleted. Any
            // other number is left as its raw value.
            if (e.ColumnIndex == appointmentStatusTextBoxColumn.Index)
            {
                var status = (int)dataRow["status"];
                switch (status)
                {
                    case 0: e.Value = Strings.appointment_status_open; break;
                    case 1: e.Value = Strings.appointment_status_ready; break;
                    case 2: e.Value = Strings.appointment_status_cancelled; break;
                    case 3: e.Value = Strings.appointment_status_in_waiting_room; break;
                    case 4: e.Value = Strings.appointment_status_deleted; break;
                }
            }
        }

        /// <summary>
        /// Accepts only text that `TimeSpan.TryParse` understands after trimming. For example,
        /// "09:30" passes and "9h30" fails.
        /// </summary>
        private void appointmentFromTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (!TimeSpan.TryParse(appointmentFromTextBox.Text.Trim(), out _))
            {
                // Cancelling the validation keeps the focus in the text box until a parsable time
                // is entered.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Same rule as the start-time box: the end time must parse as a `TimeSpan` before the
        /// focus can leave.
        /// </summary>
        private void appointmentToTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (!TimeSpan.TryParse(appointmentToTextBox.Text.Trim(), out _))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The accident box can be used only while the emergency box is checked. Unchecking
        /// emergency disables it but leaves its checked state as it was.
        /// </summary>
        private void emergencyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            accidentCheckBox.Enabled = emergencyCheckBox.Checked;
        }

        private void specialistButton_Click(object sender, EventArgs e)
        {
            // The dentist or specialist is picked from the practice's specialists list; the name and
            // e-mail are copied into the emergency details and saved with the patient.
            using (DialogSpecialistList form = new DialogSpecialistList())
            {
                if (form.ShowDialog(this) != DialogResult.OK) return;

                using (MySqlConnection connection = Data.Database.Connection)
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `name`, `email` FROM `specialists` WHERE `id` = ?specialistId";
                    command.Parameters.Add("?specialistId", MySqlDbType.Int32).Value = form.SpecialistId;
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        // If the chosen specialist row no longer exists, both text boxes keep
                        // their previous values.
                        if (!reader.Read()) return;
                        dentistNameTextBox.Text = (string)reader["name"];
                        dentistEmailTextBox.Text = (string)reader["email"];
                    }
                }
            }
        }

        /// <summary>
        /// Saves a recall for this patient and appointment category, then mirrors it into
        /// `patientRecallsTable`. The database is checked first so the user can refuse to overwrite
        /// an existing recall for the same category.
        /// </summary>
        private void CreateRecall(int appointmentCategoryId, int interval, DateTime nextRecallDate, bool emailReminders, bool smsReminders)
        {
            using (MySqlConnection connection = Data.Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT COUNT(*) FROM `patient_recalls` WHERE `patient_id` = ?patientId AND `appointment_category_id` = ?appointmentCategoryId";

                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    command.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = appointmentCategoryId;

                    // `COUNT(*)` comes back as a 64-bit value, so `Convert.ToInt32` is used
                    // instead of a direct cast. Any count above zero triggers the overwrite
                    // question.
                    if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                    {
                        if (MessageBox.Show(Strings.overwrite_existing_recall, Strings.patient, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                    }
                }

                using (MySqlCommand command = connection.CreateCommand())
                {
                    // `ON DUPLICATE KEY UPDATE` replaces the interval, date and reminder type in
                    // place when the insert collides with a unique key. The confirmed overwrite
                    // therefore becomes an update, not an error.
                    command.CommandText = "INSERT INTO `patient_recalls` (`appointment_category_id`, `patient_id`, `recall_interval`, `recall_date`, `reminder_type`) VALUES (?appointmentCategoryId, ?patientId, ?recallInterval, ?recallDate, ?reminderType) ON DUPLICATE KEY UPDATE `recall_interval` = ?recallInterval, `recall_date` = ?recallDate, `reminder_type` = ?reminderType";

                    // The reminder type is a bit mask: 1 for e-mail and 2 for SMS. Both give 3 and
                    // neither gives 0; `OpenRecall` decodes it with the same bits.
                    int reminderType = 0;
                    if (emailReminders)
                    {
                        reminderType |= 0x01;
                    }
                    if (smsReminders)
                    {
                        reminderType |= 0x02;
                    }

                    command.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = appointmentCategoryId;
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    command.Parameters.Add("?recallInterval", MySqlDbType.Int32).Value = interval;
                    command.Parameters.Add("?recallDate", MySqlDbType.Date).Value = nextRecallDate;
                    command.Parameters.Add("?reminderType", MySqlDbType.Int32).Value = reminderType;

                    command.ExecuteNonQuery();
                }

                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `description` FROM `appointment_categories` WHERE `id` = ?appointmentCategoryId";

                    command.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = appointmentCategoryId;

                    // `ExecuteScalar` returns null when the category id has no row. In that case
                    // the local table is not touched, even though the recall was saved.
                    object result = command.ExecuteScalar();
                    if (result != null)
                    {
                        // `Rows.Find` searches by the table's primary key, so the recall table is
                        // keyed on the category id. A found row is updated in place, which keeps
                        // one grid row per category.
                        DataRow dataRow = patientRecallsTable.Rows.Find(appointmentCategoryId);
                        if (dataRow != null)
                        {
                            dataRow["recall_date"] = nextRecallDate;
                            dataRow["category"] = result;

                            recallsDataGridView.Invalidate();
                        }
                        else
                        {
                            // The values follow the table's column order: category id, recall
                            // date, then category description.
                            patientRecallsTable.Rows.Add(new object[] { appointmentCategoryId, nextRecallDate, result });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Edits an existing recall. The dialog is filled from the database, the changed interval,
        /// date and reminder flags are written back, and the bound row is updated.
        /// </summary>
        private void OpenRecall(DataRowView dataRowView)
        {
            using (DialogRecall form = new DialogRecall())
            using (MySqlConnection connection = Data.Database.Connection)
            {
                form.AppointmentCategoryId = (int)dataRowView["appointment_category_id"];
                // The category is locked, because the update below selects its row by patient and
                // category.
                form.AppointmentCategoryReadOnly = true;

                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `recall_interval`, `recall_date`, `reminder_type` FROM `patient_recalls` WHERE `patient_id` = ?patientId AND `appointment_category_id` = ?appointmentCategoryId";

                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    command.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = form.AppointmentCategoryId;

                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        // If the recall row was deleted elsewhere, the method returns before the
                        // dialog is ever shown.
                        if (!reader.Read()) return;

                        int reminderType = (int)reader["reminder_type"];

                        form.Interval = (int)reader["recall_interval"];
                        form.NextRecallDate = (DateTime)reader["recall_date"];
                        form.EmailReminders = (reminderType & 0x01) == 0x01;
                        form.SmsReminders = (reminderType & 0x02) == 0x02;
                    }
                }

                // Cancelling the dialog leaves both the database and the grid row unchanged.
                if (form.ShowDialog(this) != DialogResult.OK) return;

                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "UPDATE `patient_recalls` SET `recall_interval` = ?recallInterval, `recall_date` = ?recallDate, `reminder_type` = ?reminderType WHERE `patient_id` = ?patientId AND `appointment_category_id` = ?appointmentCategoryId";

                    int reminderType = 0;
                    if (form.EmailReminders)
                    {
                        reminderType |= 0x01;
                    }
                    if (form.SmsReminders)
                    {
                        reminderType |= 0x02;
                    }

                    command.Parameters.Add("recallInterval", MySqlDbType.Int32).Value = form.Interval;
                    command.Parameters.Add("recallDate", MySqlDbType.Date).Value = form.NextRecallDate;
                    command.Parameters.Add("reminderType", MySqlDbType.Int32).Value = reminderType;
                    command.Parameters.Add("patientId", MySqlDbType.Int32).Value = patientId;
                    command.Parameters.Add("appointmentCategoryId", MySqlDbType.Int32).Value = form.AppointmentCategoryId;

                    command.ExecuteNonQuery();

                    // Only the date is copied into the grid row, because the interval and reminder
                    // flags are not held in `patientRecallsTable`.
                    dataRowView["recall_date"] = form.NextRecallDate;
                }

                // When the dialog's category equals the row's category, nothing more is needed.
                // Otherwise the row's id and its description are refreshed from
                // `appointment_categories`.
                if ((int)dataRowView["appointment_category_id"] == form.AppointmentCategoryId) return;
                dataRowView["appointment_category_id"] = form.AppointmentCategoryId;

                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `description` FROM `appointment_categories` WHERE `id` = ?appointmentCategoryId";

                    command.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = form.AppointmentCategoryId;

                    object result = command.ExecuteScalar();
                    if (result != null)
                    {
                        dataRowView["category"] = result;
                    }
                }
            }
        }

        /// <summary>
        /// Opens a new recall dialog filled from the preferences, then saves the result through
        /// `CreateRecall` on OK.
        /// </summary>
        private void addRecallLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (DialogRecall form = new DialogRecall())
            {
                form.AppointmentCategoryId = Preferences.GetInt("recalls.default.category", 0);
                // Without stored preferences the defaults are category 0, an interval of 6 months,
                // and both reminder channels switched on.
                form.Interval = Preferences.GetInt("recalls.default.interval", 6);
                // The suggested date is today plus the interval in months. For example, with 6 it
                // falls six months ahead; `AddMonths` moves a day that the target month lacks to
                // that month's last day.
                form.NextRecallDate = DateTime.Today.AddMonths(form.Interval);
                form.EmailReminders = Preferences.GetBool("recalls.default.reminders.email", true);
                form.SmsReminders = Preferences.GetBool("recalls.default.reminders.sms", true);

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    CreateRecall(form.AppointmentCategoryId, form.Interval, form.NextRecallDate, form.EmailReminders, form.SmsReminders);
                }
            }
        }

        /// <summary>
        /// Double-clicking a recall row edits it through `OpenRecall`.
        /// </summary>
        private void recallsDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if(e.RowIndex == -1) return;

            if (!(recallsDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView dataRow)) return;

            OpenRecall(dataRow);
            // The row is repainted afterwards so a changed date or category shows at once.
            recallsDataGridView.InvalidateRow(e.RowIndex);
        }

        private void smsButton_Click(object sender, EventArgs e)
        {
            SendSms();
        }

        private void emailButton_Click(object sender, EventArgs e)
        {
            SendEmail();
        }

        private void SendSms()
        {
            using (DialogSms dialogSms = new DialogSms())
            {
                dialogSms.Number = MobileNumber;

                if (dialogSms.ShowDialog(this) == DialogResult.OK &&
                    !String.IsNullOrWhiteSpace(dialogSms.Message))
                {
                    // A sent message text is logged as both description and content; the
                    // description is cut to 255 characters before saving.
                    if (Sms.Send(dialogSms.Number, dialogSms.Message))
                        CreateCommunicationForPatient(patientId, "sms", dialogSms.Message, dialogSms.Message);
                }
            }
        }

        /// <summary>
        /// Opens the e-mail form with the patient id and the patient's To and CC addresses. The
        /// dialog result is not checked here, and this method logs no communication row itself.
        /// </summary>
        private void SendEmail()
        {
            using (FormEmail subForm = new FormEmail())
            {
                subForm.PatientId = patientId;
                subForm.To = Email;
                subForm.CC = EmailCc;
                subForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Records a prescription in the communication log when the prescription dialog ends with
        /// OK. Its description and content are stored under the type "prescription".
        /// </summary>
        private void prescriptionButton_Click(object sender, EventArgs e)
        {
            using (DialogPrescription subForm = new DialogPrescription())
            {
                if (subForm.ShowDialog(this) == DialogResult.OK)
                {
                    CreateCommunicationForPatient(patientId, "prescription", subForm.Description, subForm.Content);
                }
            }
        }

        /// <summary>
        /// Inserts one communication row for the current user and appends it to
        /// `communicationTable`, so the log grid shows it without a reload. The `patientId`
        /// parameter hides the form field of the same name.
        /// </summary>
        private void CreateCommunicationForPatient(int patientId, string type, string description, string content)
        {
            // The description is cut to its first 255 characters. For example, a 300-character SMS
            // keeps 255 characters as its description, while the full text stays in `content`.
            description = description.Length > 255 ? description.Substring(0, 255) : description;

            using (MySqlConnection connection = Data.Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "INSERT INTO `communication` (`user_id`, `patient_id`, `type`, `description`, `content`, `meta`, `date_added`) VALUES (?userId, ?patientId, ?type, ?description, ?content, '', NOW())";

                command.Parameters.Add("?userId", MySqlDbType.Int32).Value = Program.User.Id;
                command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                command.Parameters.Add("?type", MySqlDbType.VarChar).Value = type;
                command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
                command.Parameters.Add("?content", MySqlDbType.Text).Value = content;

                command.ExecuteNonQuery();

                // `LastInsertedId` is the auto-increment id of the row just inserted on this
                // connection. The local row is added only when that id is positive.
                int communicationId = Convert.ToInt32(command.LastInsertedId);
                if (communicationId > 0)
                {
                    // The local row uses the client clock, `DateTime.Now`, while the database row
                    // uses the server's `NOW()`. The values follow the grid table's order: id,
                    // date, user id, user name, type, description.
                    communicationTable.Rows.Add(new object[] { communicationId, DateTime.Now, Program.User.Id, Program.User.Name, type, description});
                }
            }
        }

        private void reminderButton_Click(object sender, EventArgs e)
        {
            using (DialogPatientReminder subform = new DialogPatientReminder())
            {
                if (subform.ShowDialog(this) == DialogResult.OK)
                {
                    CreateReminder(subform.Date, subform.Reminder, subform.Color, subform.ShowReminder);
                }
            }
        }

        /// <summary>
        /// Stores a dated reminder note for this patient, written by the current user. It has a
        /// display colour and a flag for showing it as a popup. No in-memory table is updated here.
        /// </summary>
        private void CreateReminder(DateTime date, string reminder, Color color, bool show)
        {
            using (MySqlConnection connection = Data.Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "INSERT INTO `patient_reminders` (`user_id`, `patient_id`, `date`, `reminder`, `color`, `show_popup`) VALUES (?userId, ?patientId, ?date, ?reminder, ?color, ?showPopup)";

                command.Parameters.Add("?userId", MySqlDbType.Int32).Value = Program.User.Id;
                command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                command.Parameters.Add("?date", MySqlDbType.DateTime).Value = date;
                command.Parameters.Add("?reminder", MySqlDbType.Text).Value = reminder;
                // `ColorTranslator.ToHtml` writes named colours by name, such as "Red", and other
                // colours as "#RRGGBB". `FromHtml` accepts both forms when the colour is read
                // back.
                command.Parameters.Add("?color", MySqlDbType.VarChar).Value = ColorTranslator.ToHtml(color);
                command.Parameters.Add("?showPopup", MySqlDbType.Bit).Value = show;

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds a three-line address label and hands it to the label printing dialog.
        /// </summary>
        private void addressLabelButton_Click(object sender, EventArgs e)
        {
            string lines = DisplayName + "\r\n" + AddressLine1 + "\r\n" + PostalCode + "  " + City;

            using (DialogPrintLabel subform = new DialogPrintLabel())
            {
                subform.Content = lines;
                subform.ShowDialog(this);
            }
        }

        /// <summary>
        /// Credits the first selected invoice. Its grid row index, id and row view are passed on so
        /// the row can be updated afterwards.
        /// </summary>
        private void invoiceCreditButton_Click(object sender, EventArgs e)
        {
            if (patientInvoicesDataGridView.SelectedRows.Count > 0)
            {
                if(patientInvoicesDataGridView.SelectedRows[0].DataBoundItem is DataRowView row)
                {
                    TryCreditInvoice(patientInvoicesDataGridView.SelectedRows[0].Index, (int)row["id"], row);
                }
            }
        }

        /// <summary>
        /// Changes the row only when `InvoiceHelper.Credit` reports success. The status then
        /// becomes 2, which `patientInvoicesDataGridView_CellFormatting` shows as credited with
        /// struck-through amounts.
        /// </summary>
        private void TryCreditInvoice(int rowIndex, int invoiceId, DataRowView dataRowView)
        {
            if (InvoiceHelper.Credit(invoiceId))
            {
                // `BeginEdit` and `EndEdit` commit the status change to the underlying `DataRow`
                // in a single step.
                dataRowView.BeginEdit();
                dataRowView["status"] = 2;
                dataRowView.EndEdit();
                patientInvoicesDataGridView.InvalidateRow(rowIndex);
            }
        }

        /// <summary>
        /// Starts an invoice reminder for the first selected invoice, but only once its due date
        /// has passed.
        /// </summary>
        private void invoiceReminderButton_Click(object sender, EventArgs e)
        {
            if (patientInvoicesDataGridView.SelectedRows.Count > 0)
            {
                if (patientInvoicesDataGridView.SelectedRows[0].DataBoundItem is DataRowView row)
                {
                    // A due date of today or later shows an error and stops here. Only dates
                    // strictly before today go on.
                    if ((DateTime)row["due_date"] >= DateTime.Today)
                    {
                        Error(Strings.invoice_due_date_not_passed, null);
                        return;
                    }

                    CreateInvoiceReminder((int)row["id"]);
                }
            }
        }

        /// <summary>
        /// Reads the reminder state of one invoice. If a reminder date and a reminder document are
        /// both recorded, that document id is passed to `OpenInvoiceReminder`.
        /// </summary>
        private void CreateInvoiceReminder(int invoiceId)
        {
            using (MySqlConnection connection = Data.Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `patient_id`, `reminder_date`, `reminder_document_id` FROM `invoices` WHERE `id` = ?invoiceId";

                command.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = invoiceId;

                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read()) return;

                    // A reminder date combined with a null document id matches neither branch, so
                    // nothing happens.
                    if (reader["reminder_date"] != DBNull.Value)
                    {
                        if (reader["reminder_document_id"] != DBNull.Value)
                        {
                            int documentId = (int)reader["reminder_document_id"];
                            OpenInvoiceReminder(documentId);
                        }
                    }
                    else
                    {
                        _ = (int)reader["patient_id"];
                    }
                }
            }
        }

        private void OpenInvoiceReminder(int documentId)
        {
        }

        /// <summary>
        /// Formats the invoice grid: it builds the invoice number and the status label, and shows
        /// amounts as currency with strikeout for credited invoices.
        /// </summary>
        private void patientInvoicesDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex == -1) return;
            if (!(patientInvoicesDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView dataRow)) return;

            if (e.ColumnIndex == invoiceNumberTextBoxColumn.Index)
            {
                // The number is "F-" followed by the id padded to eight digits. For example, id 42
                // becomes "F-00000042".
                e.Value = "F-" + ((int)dataRow["id"]).ToString("D8");
            }

            // Status 0 is split by payment: any `amount_paid` above zero reads as partially paid,
            // otherwise as not paid. 1 is paid and 2 is credited; other values keep their raw
            // number.
            if (e.ColumnIndex == statusTextBoxColumn.Index)
            {
                int status = (int)dataRow["status"];
                switch (status)
                {
                    case 0:
                        if ((decimal)dataRow["amount_paid"] > 0)
                        {
                            e.Value = Strings.invoice_status_partially_paid;
                            break;
                        }

                        e.Value = Strings.invoice_status_not_paid;
                        break;

                    case 1:
                        e.Value = Strings.invoice_status_paid;
                        break;

                    case 2:
                        e.Value = Strings.invoice_status_credited;
                        break;
                }
            }

            if (e.ColumnIndex == invoiceTotalTextBoxColumn.Index || e.ColumnIndex == invoiceTotalPaidTextBoxColumn.Index)
            {
                // Credited invoices (status 2) show both amount columns struck through.
                if ((int)dataRow["status"] == 2)
                {
                    e.CellStyle.Font = new Font(e.CellStyle.Font, FontStyle.Strikeout);
                }

                if (e.ColumnIndex == invoiceTotalTextBoxColumn.Index)
                {
                    e.Value = Currency.ToString((decimal)dataRow["amount"]);
                }
                else
                {
                    e.Value = Currency.ToString((decimal)dataRow["amount_paid"]);
                }
            }
        }

        /// <summary>
        /// Captures the periodontal chart from the screen into the shared `bitmap`. It then sets
        /// the print document to landscape and shows the print dialog;
        /// `parodontalPrintDocument_PrintPage` draws that bitmap.
        /// </summary>
        private void printButton_Click(object sender, EventArgs e)
        {
            Graphics grPar = this.parodontalControl.CreateGraphics();
            Size formSize = parodontalControl.ClientSize;
            // The capture is made 20 pixels wider than the control's client area.
            formSize.Width += 20;
            bitmap = new Bitmap(formSize.Width, formSize.Height, grPar);
            grPar = Graphics.FromImage(bitmap);
            Point p = parodontalControl.PointToScreen(Point.Empty);
            // `CopyFromScreen` copies the pixels now on screen at the control's position. The
            // chart must therefore be visible and not covered by another window when the button is
            // pressed.
            grPar.CopyFromScreen(p.X, p.Y, 0, 0, formSize);
            this.parodontalPrintDocument.DefaultPageSettings.Landscape = true;
            this.parodontalPrintDialog.Document = this.parodontalPrintDocument;
            this.parodontalPrintDialog.ShowDialog();
        }

        private void parodontalPrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Prints the chart captured by printButton_Click at the top left of the printable area.
            e.Graphics.DrawImage(bitmap, e.MarginBounds.Location);
        }
    }
}
