/*
 * A Windows Forms dialog finds scheduled appointments in a chosen date range, lists their patients
 * in a grid, and sends email and/or SMS reminders built from stored templates. The constructor
 * fills the period list and restores the reminder method and template choices saved earlier.
 * Choosing a period copies its range into the two date pickers. Search runs the query and the
 * contact check on a worker thread, then binds the resulting patientsTable to the grid. Accept
 * walks the same table on a worker thread, logging each message sent and stamping the appointment;
 * closing the form saves the choices back to Preferences.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Dalritor.Communication;
using Dalritor.Data;
using Dalritor.Data.Dental;
using Dalritor.Mail;
using Dalritor.UI;

namespace Dalritor
{
   public class DialogAppointmentReminders : FormBase  {
		/// <summary>
		/// A labelled date range; the constructor widens it to whole days, so a start at 14:30
		/// becomes 00:00:00 and an end at 08:15 becomes 23:59:59 of the same day.
		/// </summary>
		private class ReminderPeriod {
			public string Text { get; }
			public DateTime Start { get; }
			public DateTime End { get; }

			public ReminderPeriod(string text, DateTime start, DateTime end) {
				Text = text;

				Start = new DateTime(start.Year, start.Month, start.Day, 0, 0, 0);
				End = new DateTime(end.Year, end.Month, end.Day, 23, 59, 59);
			}

			/// <summary>
			/// The combo box shows items through ToString, so this supplies the visible label.
			/// </summary>
			public override string ToString() {
				return Text;
			}
		}

		/// <summary>
		/// Created anew on each accept click and cancelled by cancelButton_Click; it stays null
		/// until the first send.
		/// </summary>
		private CancellationTokenSource cancellationTokenSource;

		/// <summary>
		/// Rebuilt by FindPatients on each search and shared by the grid binding, CheckContactInfo,
		/// the send loop and the patient details edit; null before the first search.
		/// </summary>
		private DataTable patientsTable;
		/// <summary>
		/// A value of 0 means no template is chosen; this id is written to Preferences on close,
		/// while sending checks only the template text.
		/// </summary>
		private int emailTemplateId;
		private string emailTemplateSubject;
		private string emailTemplate;
		/// <summary>
		/// Works like emailTemplateId: 0 means none, and TryGetSmsTemplate clears it when its row
		/// is missing.
		/// </summary>
		private int smsTemplateId;
		private string smsTemplate;
		/// <summary>
		/// Captured while the form is being created, so CheckContactInfo can post its label update
		/// to this thread from a worker thread.
		/// </summary>
		private SynchronizationContext synchronizationContext;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox searchCriteriaGroupBox;
		private Dalritor.UI.SlButton cancelButton;
		private System.Windows.Forms.Label endLabel;
		private System.Windows.Forms.CheckBox includeRemindendCheckBox;
		private System.Windows.Forms.DateTimePicker endDateTimePicker;
		private System.Windows.Forms.Label startLabel;
		private System.Windows.Forms.DateTimePicker startDateTimePicker;
		private System.Windows.Forms.Label periodLabel;
		private System.Windows.Forms.ComboBox periodComboBox;
		private System.Windows.Forms.Label nfoLabel;
		private Dalritor.UI.SlButton acceptButton;
		private System.Windows.Forms.GroupBox methodGroupBox;
		private Dalritor.UI.SlButton smsTemplateButton;
		private Dalritor.UI.SlButton emailTemplateButton;
		private System.Windows.Forms.Label emailTemplateLabel;
		private System.Windows.Forms.TextBox emailTemplateNameTextBox;
		private System.Windows.Forms.Label smsTemplateLabel;
		private System.Windows.Forms.TextBox smsTemplateNameTextBox;
		private System.Windows.Forms.CheckBox emailCheckBox;
		private System.Windows.Forms.CheckBox smsCheckBox;
		private Dalritor.UI.SlButton searchButton;
		private System.Windows.Forms.DataGridView patientsDataGridView;
		private System.Windows.Forms.Label warningLabel;
		private System.Windows.Forms.ContextMenuStrip reminderContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem patientDetailsToolStripMenuItem;
		private System.Windows.Forms.BindingSource patientsBindingSource;
		private System.Windows.Forms.ProgressBar statusProgressBar;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.DataGridViewTextBoxColumn appointmentDateTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn appointmentCategoryTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn userTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn patientGenderTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn patientNameTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn patientBirthDateTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn phoneMobileTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn emailTextBoxColumn;

		/// <summary>
		/// The index into the period list; 1 is the second entry added in CreatePeriods, the
		/// tomorrow period.
		/// </summary>
		private const int DefaultRadioButtonIndex = 1;		

		public DialogAppointmentReminders() {
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			// These run after InitializeComponent, so they replace the designer's fixed border and
			// disabled maximize box.
			FormBorderStyle = FormBorderStyle.Sizable;
			MaximizeBox = true;
			MinimumSize = new Size(960, 540);
			
			searchCriteriaGroupBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			searchButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
			nfoLabel.AutoEllipsis = true;
			warningLabel.AutoEllipsis = true;

			// Must be read here, on the creating thread, because Current differs on thread pool
			// threads.
			synchronizationContext = SynchronizationContext.Current;

			// Setting SelectedIndex inside CreatePeriods raises SelectedIndexChanged, which fills
			// the date pickers before the form is shown.
			CreatePeriods();

			try {
				// Any database error resets both template ids to 0; checkbox states already read
				// from Preferences stay as they are.
				LoadTemplatePreferences();
			} catch (Exception) {
				// When trying to load the preferences of templates, something went wrong. 
				// Assume that the selected template(s) do not exist anymore.
				// Ignore the preferences by resetting the template id's
				emailTemplateId = 0;
				smsTemplateId = 0;
			}
		}

		/// <summary>
		/// Reads the saved method flags, with email on and SMS off by default, and the saved
		/// template ids. For each positive id it loads the template text; an id with no matching
		/// row is reset to 0 and leaves the text unset, so that method sends nothing.
		/// </summary>
		private void LoadTemplatePreferences() {
			// One connection serves both lookups and is disposed on every exit, including the
			// early return below.
			using (MySqlConnection conn = Data.Database.Connection) {
				emailCheckBox.Checked = Preferences.GetBool("reminders.email", true);
				emailTemplateId = Preferences.GetInt("reminders.email.template", 0);

				// Ids of 0 or below mean no template was saved, so the query is skipped.
				if (emailTemplateId > 0) {
					using (MySqlCommand command = conn.CreateCommand()) {
						command.CommandText = "SELECT `subject`, `body` FROM `email_templates` WHERE `id` = ?emailTemplateId";
						command.Parameters.Add("?emailTemplateId", MySqlDbType.Int32).Value = emailTemplateId;

						using (MySqlDataReader reader = command.ExecuteReader()) {
							if (reader.Read()) {
								//Get subject and body
								emailTemplateSubject = (string) reader["subject"];
								emailTemplate = (string) reader["body"];
								// The email subject doubles as the template name shown in the text
								// box.
								emailTemplateNameTextBox.Text = emailTemplateSubject;
							} else {
								//Email template (with the given id) not found in database
								emailTemplateId = 0;
							}
						}
					}
				}

				smsCheckBox.Checked = Preferences.GetBool("reminders.sms", false);
				smsTemplateId = Preferences.GetInt("reminders.sms.template", 0);

				// Returning here leaves the using block, so the connection is still disposed.
				if (smsTemplateId <= 0) {
					return;
				}

				using (MySqlCommand command = conn.CreateCommand()) {
					command.CommandText = "SELECT `description`, `message` FROM `sms_templates` WHERE `id` = ?smsTemplateId";
					command.Parameters.Add("?smsTemplateId", MySqlDbType.Int32).Value = smsTemplateId;

					using (MySqlDataReader reader = command.ExecuteReader()) {
						if (reader.Read()) {
							smsTemplate = (string) reader["message"];
							smsTemplateNameTextBox.Text = (string) reader["description"];
						} else {
							//Template not found in database
							smsTemplateId = 0;
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds seven periods relative to today, with weeks running Monday to Sunday, then
		/// selects the saved period.
		/// </summary>
		private void CreatePeriods() {
			DateTime nextMonday = DateTime.Today;
			// The do-while steps at least one day, so on a Monday this gives the following Monday;
			// on a Wednesday it moves 5 days ahead.
			do {
				nextMonday = nextMonday.AddDays(1);
			} while (nextMonday.DayOfWeek != DayOfWeek.Monday);

			DateTime thisMonday = DateTime.Today;
			// The check comes first, so on a Monday thisMonday is today; on a Wednesday it moves 2
			// days back.
			while (thisMonday.DayOfWeek != DayOfWeek.Monday) {
				thisMonday = thisMonday.AddDays(-1);
			}

			DateTime thisMonthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			// AddMonths rolls the year over, so a December start gives January of the next year.
			DateTime nextMonthStart = thisMonthStart.AddMonths(1);
			// Despite its name this holds the weekday of the day after tomorrow, e.g. "Sunday"
			// when today is Friday; DayOfWeek.ToString gives the enum name, not a localized one.
			string thisMonthEndDay = DateTime.Today.AddDays(2).DayOfWeek.ToString();

			periodComboBox.Items.Add(new ReminderPeriod(Strings.today, DateTime.Today, DateTime.Today));
			periodComboBox.Items.Add(new ReminderPeriod(Strings.tomorrow, DateTime.Today.AddDays(1), DateTime.Today.AddDays(1)));
			periodComboBox.Items.Add(new ReminderPeriod(Strings.day_after_tomorrow + " (" + thisMonthEndDay + ")", DateTime.Today.AddDays(2), DateTime.Today.AddDays(2)));
			periodComboBox.Items.Add(new ReminderPeriod(Strings.this_week, thisMonday, thisMonday.AddDays(6)));
			periodComboBox.Items.Add(new ReminderPeriod(Strings.next_week, nextMonday, nextMonday.AddDays(6)));
			// The first day of next month minus one day is the last day of this month, e.g. day 30
			// in a 30-day month.
			periodComboBox.Items.Add(new ReminderPeriod(Strings.this_month, thisMonthStart, thisMonthStart.AddMonths(1).AddDays(-1)));
			periodComboBox.Items.Add(new ReminderPeriod(Strings.next_month, nextMonthStart, nextMonthStart.AddMonths(1).AddDays(-1)));

			int value = Preferences.GetInt("reminders.period", DefaultRadioButtonIndex);
			// A saved index outside 0..6 falls back to the default entry.
			if (value >= 0 && value < periodComboBox.Items.Count) {
				periodComboBox.SelectedIndex = value;
			} else {
				periodComboBox.SelectedIndex = DefaultRadioButtonIndex;
			}
		}

		/// <summary>
		/// Enables the email template controls only while email is selected.
		/// </summary>
		private void emailCheckBox_CheckedChanged(object sender, EventArgs e) {
			emailTemplateLabel.Enabled = emailCheckBox.Checked;
			emailTemplateNameTextBox.Enabled = emailTemplateLabel.Enabled;
			emailTemplateButton.Enabled = emailTemplateLabel.Enabled;
		}
		
		/// <summary>
		/// The chosen template text comes straight from the dialog, unlike the SMS path, which
		/// reads it from the database; a cancelled dialog keeps the current template.
		/// </summary>
		void emailTemplateButton_Click(object sender, EventArgs e) {
			using (DialogEmailTemplateList dialog = new DialogEmailTemplateList()) {
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					emailTemplate = dialog.Body;
					emailTemplateId = dialog.EmailTemplateId;
					emailTemplateSubject = dialog.Subject;
					emailTemplateNameTextBox.Text = emailTemplateSubject;
				}
			}
		}

		private void smsCheckBox_CheckedChanged(object sender, EventArgs e) {
			smsTemplateLabel.Enabled = smsCheckBox.Checked;
			smsTemplateNameTextBox.Enabled = smsTemplateLabel.Enabled;
			smsTemplateButton.Enabled = smsTemplateLabel.Enabled;
		}

		/// <summary>
		/// Only the chosen id is taken from the dialog; TryGetSmsTemplate then reads the text and
		/// name.
		/// </summary>
		private void smsTemplateButton_Click(object sender, EventArgs e) {
			using (DialogSmsTemplateList dialog = new DialogSmsTemplateList()) {
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					TryGetSmsTemplate(dialog.SmsTemplateId);
				}
			}
		}

		/// <summary>
		/// On a match it sets the id, text and name and returns inside the using blocks, which
		/// still dispose; with no row it clears all three, so an empty template blocks SMS sending.
		/// </summary>
		private void TryGetSmsTemplate(int smsTemplateId) {
			using (MySqlConnection conn = Data.Database.Connection) {
				using (MySqlCommand command = conn.CreateCommand()) {
					command.CommandText = "SELECT `description`, `message` FROM `sms_templates` WHERE `id` = ?smsTemplateId";
					command.Parameters.Add("?smsTemplateId", MySqlDbType.Int32).Value = smsTemplateId;

					using (MySqlDataReader reader = command.ExecuteReader()) {
						if (reader.Read()) {
							// this. is needed because the parameter hides the field of the same
							// name.
							this.smsTemplateId = smsTemplateId;
							smsTemplate = (string) reader["message"];
							smsTemplateNameTextBox.Text = (string) reader["description"];
							return;
						}
					}
				}
			}

			this.smsTemplateId = 0;
			smsTemplate = "";
			smsTemplateNameTextBox.Text = "";
		}

		/// <summary>
		/// Replaces patientsTable with a new table whose typed columns match the query's aliases,
		/// so Load fills them by name.
		/// </summary>
		private void FindPatients(DateTime startDate, DateTime endDate, bool includeReminded) {
			patientsTable = new DataTable();
			patientsTable.Columns.Add("id", typeof(int));
			patientsTable.Columns.Add("user_id", typeof(int));
			patientsTable.Columns.Add("user", typeof(string));
			patientsTable.Columns.Add("appointment_id", typeof(int));
			patientsTable.Columns.Add("date", typeof(DateTime));
			patientsTable.Columns.Add("category", typeof(string));
			patientsTable.Columns.Add("category_color", typeof(string));
			patientsTable.Columns.Add("gender", typeof(int));
			patientsTable.Columns.Add("display_name", typeof(string));
			patientsTable.Columns.Add("date_of_birth", typeof(string));
			patientsTable.Columns.Add("mobile_number", typeof(string));
			patientsTable.Columns.Add("email", typeof(string));
			patientsTable.Columns.Add("email_cc", typeof(string));
			patientsTable.Columns.Add("reminder_date", typeof(DateTime));

			// BeginLoadData suspends notifications and constraints during the load; EndLoadData
			// below restores them.
			patientsTable.BeginLoadData();

			using (MySqlConnection conn = Data.Database.Connection) {
				using (MySqlCommand command = conn.CreateCommand()) {
					// The shown date adds a.start minutes to the day, e.g. start 570 gives 09:30;
					// the WHERE filter uses only the day, inclusive at both ends.
					command.CommandText = "SELECT p.`id`, a.`user_id`, u.`name` AS `user`, a.`id` AS `appointment_id`, DATE_ADD(a.`date`, INTERVAL a.`start` MINUTE) AS `date`, ac.`description` AS `category`, ac.`color` AS `category_color`, p.`gender`, p.`display_name`, p.`date_of_birth`, p.`mobile_number`, p.`email`, p.`email_cc`, a.`reminder_date` "
						+ "FROM `appointments` a JOIN `patients` p ON p.`id` = a.`patient_id` JOIN `appointment_categories` ac ON ac.`id` = a.`appointment_category_id` JOIN `users` u ON u.`id` = a.`user_id` "
						+ "WHERE a.`date` >= ?startDate AND a.`date` <= ?endDate ";
					// By default only appointments never reminded are listed; SendReminders sets
					// reminder_date once a reminder goes out.
					if (!includeReminded) {
						command.CommandText += "AND `reminder_date` IS NULL ";
					}
					// The status is written into the SQL as an integer literal, not passed as a
					// parameter.
					command.CommandText += "AND a.`status` = " + ((int) AppointmentStatus.Scheduled) + " ";
					command.CommandText += "ORDER BY a.`patient_id`, `date`, `start`";
					// Date-typed parameters drop the time part that ReminderPeriod added.
					command.Parameters.Add("?startDate", MySqlDbType.Date).Value = startDate;
					command.Parameters.Add("?endDate", MySqlDbType.Date).Value = endDate;

					using (MySqlDataReader reader = command.ExecuteReader()) {
						patientsTable.Load(reader);
					}
				}
			}
			patientsTable.EndLoadData();
		}

		/// <summary>
		/// Builds a ReminderPeriod only to round the picker values to whole days; after the await
		/// the code runs on the UI thread again, so the grid can be rebound there.
		/// </summary>
		private async void searchButton_Click(object sender, EventArgs e) {
			ReminderPeriod period = new ReminderPeriod(string.Empty, startDateTimePicker.Value, endDateTimePicker.Value);
			await Task.Run(() => {
				FindPatients(period.Start, period.End, includeRemindendCheckBox.Checked);
				CheckContactInfo();
			});
			if (patientsTable != null) {
				patientsBindingSource.DataSource = patientsTable;
				// Rebinding the grid maps its columns to the new table's fields (Mono keeps them
				// unmapped when the source only gets its table after the grid is shown).
				patientsDataGridView.DataSource = null;
				patientsDataGridView.DataSource = patientsBindingSource;
				// Accept is enabled only when the search returned rows.
				acceptButton.Enabled = patientsTable.Rows.Count > 0;

				if (patientsTable.Rows.Count == 0) {
					MessageBox.Show(Strings.no_appointments_within_selected_criteria, Strings.reminders, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			} else {
				acceptButton.Enabled = false;
			}
		}

		/// <summary>
		/// Counts rows no selected method can reach. With email on, a row fails when its email is
		/// blank and SMS is off or its mobile number is also blank; with only SMS on, a blank
		/// mobile number fails; with neither on, no row counts.
		/// </summary>
		private void CheckContactInfo() {
			int failed = 0;
			foreach (DataRow row in patientsTable.Rows) {
				string email = (string) row["email"];
				string mobileNumber = (string) row["mobile_number"];

				if (emailCheckBox.Checked) {
					if (string.IsNullOrWhiteSpace(email)) {
						if (smsCheckBox.Checked) {
							if (string.IsNullOrWhiteSpace(mobileNumber)) {
								failed++;
							}
						} else {
							failed++;
						}
					}
				} else if (smsCheckBox.Checked) {
					if (string.IsNullOrWhiteSpace(mobileNumber)) {
						failed++;
					}
				}
			}

			// Send blocks until the UI thread has run the update; the label shows the failed count
			// against the total row count.
			synchronizationContext.Send(state => {
				warningLabel.Visible = failed > 0;
				warningLabel.Text = string.Format(Strings.missing_contact_details, failed, patientsTable.Rows.Count);
			}, null);
		}

		/// <summary>
		/// Writes one communication log row per message sent, with the current user as author, an
		/// empty meta field and the server's NOW().
		/// </summary>
		private void CreateCommunicationForPatient(int patientId, string type, string description, string content) {
			// Only the description is cut, to its first 255 characters; the content is stored
			// whole.
			description = description.Length > 255 ? description.Substring(0, 255) : description;

			using (MySqlConnection conn = Data.Database.Connection) {
				using (MySqlCommand command = conn.CreateCommand()) {
					command.CommandText = "INSERT INTO `communication` (`user_id`, `patient_id`, `type`, `description`, `content`, `meta`, `date_added`) VALUES (?userId, ?patientId, ?type, ?description, ?content, '', NOW())";
					command.Parameters.Add("?userId", MySqlDbType.Int32).Value = Program.User.Id;
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					command.Parameters.Add("?type", MySqlDbType.VarChar).Value = type;
					command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
					command.Parameters.Add("?content", MySqlDbType.LongText).Value = content;
					command.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Returns true only when the mail was sent and logged; false when email is off, no
		/// template is loaded, the address is blank or MailService.Send fails.
		/// </summary>
		private bool SendEmailReminder(DataRow row) {
			if (!emailCheckBox.Checked || String.IsNullOrWhiteSpace(emailTemplate)) {
				return false;
			}

			string to = (string) row["email"];
			if (string.IsNullOrWhiteSpace(to)) {
				return false;
			}

			string body = RenderTemplate(row, emailTemplate);
			if (!MailService.Send(to, (string) row["email_cc"], "", emailTemplateSubject, body)) {
				return false;
			}

			// The subject becomes the log description, and the rendered body the content.
			CreateCommunicationForPatient((int) row["id"], "email", emailTemplateSubject, body);
			return true;
		}

		/// <summary>
		/// Returns false when SMS is off, no template is loaded or the mobile number is blank.
		/// </summary>
		private bool SendSmsReminder(DataRow row) {
			if (!smsCheckBox.Checked || string.IsNullOrWhiteSpace(smsTemplate)) {
				return false;
			}

			string number = (string) row["mobile_number"];
			if (string.IsNullOrWhiteSpace(number)) {
				return false;
			}

			string content = RenderTemplate(row, smsTemplate);
			// The SMS is logged only after Sms.Send returns true. Its text serves as both
			// description and content.
			if (!Sms.Send(number, content)) {
				return false;
			}

			CreateCommunicationForPatient((int) row["id"], "sms", content, content);
			return true;
		}

		/// <summary>
		/// Both methods are tried independently, so an email failure does not skip the SMS;
		/// reminder_date is set only when at least one succeeded, so a row where both fail still
		/// matches the default search.
		/// </summary>
		private void SendReminders(DataRow row) {
			bool emailResult = SendEmailReminder(row);
			bool smsResult = SendSmsReminder(row);

			if (!(emailResult || smsResult)) {
				return;
			}

			// A fresh connection is opened for each stamped appointment.
			using (MySqlConnection conn = Data.Database.Connection) {
				using (MySqlCommand command = conn.CreateCommand()) {
					command.CommandText = "UPDATE `appointments` SET `reminder_date` = NOW() WHERE `id` = ?appointmentId";
					command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = (int) row["appointment_id"];
					command.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Cancellation is checked only between rows: the row in progress finishes, and rows
		/// already sent stay logged and stamped.
		/// </summary>
		private void SendRemindersToPatients(CancellationToken cancellationToken) {
			foreach (DataRow row in patientsTable.Rows) {
				if (cancellationToken.IsCancellationRequested) {
					break;
				}
				SendReminders(row);
			}
		}

		/// <summary>
		/// A new renderer per row is given the row's user, appointment and patient ids before
		/// rendering.
		/// </summary>
		private string RenderTemplate(DataRow row, string template) {
			TemplateRenderer templateRenderer = new TemplateRenderer();
			templateRenderer.AddUser((int) row["user_id"]);
			templateRenderer.AddAppointment((int) row["appointment_id"]);
			templateRenderer.AddPatient((int) row["id"]);

			return templateRenderer.Render(template);
		}
		
		private async void acceptButton_Click(object sender, EventArgs e) {
			// Checks run in order; the SMS template check applies only when email is off, so with
			// both on and no SMS template, sending goes ahead and SendSmsReminder skips each row.
			if (!emailCheckBox.Checked && !smsCheckBox.Checked) {
				MessageBox.Show(Strings.reminder_no_method_selected, Strings.reminders, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			if (emailCheckBox.Checked && string.IsNullOrWhiteSpace(emailTemplate)) {
				MessageBox.Show(Strings.reminder_no_email_template_selected, Strings.reminders, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			if (smsCheckBox.Checked && !emailCheckBox.Checked && string.IsNullOrWhiteSpace(smsTemplate)) {
				MessageBox.Show(Strings.reminder_no_sms_template_selected, Strings.reminders, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// Keeps a second run from starting; it is not re-enabled because the dialog closes
			// afterwards.
			acceptButton.Enabled = false;

			// Show the statusLabel & progressbar
			statusLabel.Visible = true;
			statusProgressBar.Visible = true;

			// Create the cancellation token
			cancellationTokenSource = new CancellationTokenSource();

			// Start the cancellable async task, and pass the token
			await Task.Run(() => SendRemindersToPatients(cancellationTokenSource.Token));

			// Hide the statusLabel & progressbar
			statusLabel.Visible = false;
			statusProgressBar.Visible = false;

			// Finishing
			Hide();
			// Shown after the form is hidden, whether the loop finished or was cancelled and
			// whatever each row's outcome was.
			MessageBox.Show(Strings.reminders_sent, Strings.reminders, MessageBoxButtons.OK, MessageBoxIcon.Information);
			
			// Setting DialogResult closes the modal form, which raises FormClosing and saves the
			// preferences.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Skips the header row (index -1), turns the gender number into a short label and colours
		/// category cells from the stored HTML colour.
		/// </summary>
		private void patientsDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
			if (e.RowIndex == -1) {
				return;
			}

			DataRowView row = patientsDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;
			if (row == null) {
				return;
			}

			if (e.ColumnIndex == patientGenderTextBoxColumn.Index) {
				// Gender values other than male or female keep their raw number.
				switch ((int) row["gender"]) {
					case (int) PatientGender.Male:
						e.Value = Strings.male_short;
						break;
					case (int) PatientGender.Female:
						e.Value = Strings.female_short;
						break;
				}
			}

			if (e.ColumnIndex == appointmentCategoryTextBoxColumn.Index) {
				string color = (string) row["category_color"];
				e.CellStyle.BackColor = ColorTranslator.FromHtml(color);
				// Backgrounds brighter than 130 get black text and darker ones white, keeping the
				// category text readable.
				e.CellStyle.ForeColor = Renderer.PerceivedBrightness(e.CellStyle.BackColor) > 130 ? Color.Black : Color.White;
			}
		}

		/// <summary>
		/// A right click first selects the row under the pointer (only one row can be selected) and
		/// then opens the context menu at the cursor.
		/// </summary>
		void patientsDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
			if (e.RowIndex == -1) {
				return;
			}

			if (e.Button == MouseButtons.Right) {
				patientsDataGridView.Rows[e.RowIndex].Selected = true;
				
				if (patientsDataGridView.SelectedRows.Count > 0) {
					reminderContextMenuStrip.Show(Cursor.Position);
				}
			}
		}

		private void periodComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			// The type pattern also skips the event when nothing is selected.
			if (periodComboBox.SelectedItem is ReminderPeriod period) {
				startDateTimePicker.Value = period.Start;
				endDateTimePicker.Value = period.End;
			}
		}

		/// <summary>
		/// Opens the patient dialog for the selected row; on OK the edited fields are copied into
		/// the bound row, that row is repainted and the missing-contact warning is recounted.
		/// </summary>
		void patientDetailsToolStripMenuItem_Click(object sender, EventArgs e) {
			if (patientsDataGridView.SelectedRows.Count == 0) {
				return;
			}

			DataRowView row = patientsDataGridView.SelectedRows[0].DataBoundItem as DataRowView;
			if (row == null) {
				return;
			}

			using (var dialog = new DialogPatient()) {
				dialog.PatientId = (int) row["id"];
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					row["display_name"] = dialog.DisplayName;
					row["date_of_birth"] = dialog.BirthDate;
					row["gender"] = dialog.Gender;
					row["mobile_number"] = dialog.MobileNumber;
					row["email"] = dialog.Email;
					row["email_cc"] = dialog.EmailCc;
					patientsDataGridView.InvalidateRow(patientsDataGridView.SelectedRows[0].Index);

					// Called on the UI thread here, where Send runs the label update as well.
					CheckContactInfo();
				}
			}
		}

		/// <summary>
		/// Runs on every close, cancelled or not, so unsent choices are saved too; template ids of
		/// 0 are saved when none is chosen.
		/// </summary>
		private void DialogAppointmentReminders_FormClosing(object sender, FormClosingEventArgs e) {
			Preferences.Set("reminders.email", emailCheckBox.Checked);
			Preferences.Set("reminders.email.template", emailTemplateId);
			Preferences.Set("reminders.sms", smsCheckBox.Checked);
			Preferences.Set("reminders.sms.template", smsTemplateId);
			Preferences.Set("reminders.period", periodComboBox.SelectedIndex);
			Preferences.Save();
		}

		private void cancelButton_Click(object sender, EventArgs e) {
			// The source is null until the first accept click, so the check avoids cancelling
			// nothing.
			if (cancellationTokenSource != null) {
				cancellationTokenSource.Cancel();
			}
		}

		/// <summary>
		/// Disposes the components container, which holds the binding source and the context menu.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The designer sets a fixed border here, which the constructor overrides;
		/// AutoGenerateColumns is false, so only the eight declared columns appear, each bound to a
		/// patientsTable column by DataPropertyName.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogAppointmentReminders));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.searchCriteriaGroupBox = new System.Windows.Forms.GroupBox();
			this.searchButton = new Dalritor.UI.SlButton();
			this.nfoLabel = new System.Windows.Forms.Label();
			this.endLabel = new System.Windows.Forms.Label();
			this.includeRemindendCheckBox = new System.Windows.Forms.CheckBox();
			this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.startLabel = new System.Windows.Forms.Label();
			this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.periodLabel = new System.Windows.Forms.Label();
			this.periodComboBox = new System.Windows.Forms.ComboBox();
			this.cancelButton = new Dalritor.UI.SlButton();
			this.acceptButton = new Dalritor.UI.SlButton();
			this.methodGroupBox = new System.Windows.Forms.GroupBox();
			this.smsTemplateButton = new Dalritor.UI.SlButton();
			this.emailTemplateButton = new Dalritor.UI.SlButton();
			this.emailTemplateLabel = new System.Windows.Forms.Label();
			this.emailTemplateNameTextBox = new System.Windows.Forms.TextBox();
			this.smsTemplateLabel = new System.Windows.Forms.Label();
			this.smsTemplateNameTextBox = new System.Windows.Forms.TextBox();
			this.emailCheckBox = new System.Windows.Forms.CheckBox();
			this.smsCheckBox = new System.Windows.Forms.CheckBox();
			this.patientsDataGridView = new System.Windows.Forms.DataGridView();
			this.appointmentDateTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.appointmentCategoryTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.userTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.patientGenderTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.patientNameTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.patientBirthDateTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.phoneMobileTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.emailTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.patientsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.warningLabel = new System.Windows.Forms.Label();
			this.reminderContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.patientDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusProgressBar = new System.Windows.Forms.ProgressBar();
			this.statusLabel = new System.Windows.Forms.Label();
			this.searchCriteriaGroupBox.SuspendLayout();
			this.methodGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.patientsDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.patientsBindingSource)).BeginInit();
			this.reminderContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// searchCriteriaGroupBox
			// 
			resources.ApplyResources(this.searchCriteriaGroupBox, "searchCriteriaGroupBox");
			this.searchCriteriaGroupBox.Controls.Add(this.searchButton);
			this.searchCriteriaGroupBox.Controls.Add(this.nfoLabel);
			this.searchCriteriaGroupBox.Controls.Add(this.endLabel);
			this.searchCriteriaGroupBox.Controls.Add(this.includeRemindendCheckBox);
			this.searchCriteriaGroupBox.Controls.Add(this.endDateTimePicker);
			this.searchCriteriaGroupBox.Controls.Add(this.startLabel);
			this.searchCriteriaGroupBox.Controls.Add(this.startDateTimePicker);
			this.searchCriteriaGroupBox.Controls.Add(this.periodLabel);
			this.searchCriteriaGroupBox.Controls.Add(this.periodComboBox);
			this.searchCriteriaGroupBox.Name = "searchCriteriaGroupBox";
			this.searchCriteriaGroupBox.TabStop = false;
			// 
			// searchButton
			// 
			resources.ApplyResources(this.searchButton, "searchButton");
			this.searchButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.searchButton.Image = null;
			this.searchButton.Name = "searchButton";
			this.searchButton.Style = Dalritor.UI.SlButtonStyle.Default;
			this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
			// 
			// nfoLabel
			// 
			resources.ApplyResources(this.nfoLabel, "nfoLabel");
			this.nfoLabel.Name = "nfoLabel";
			// 
			// endLabel
			// 
			resources.ApplyResources(this.endLabel, "endLabel");
			this.endLabel.Name = "endLabel";
			// 
			// includeRemindendCheckBox
			// 
			resources.ApplyResources(this.includeRemindendCheckBox, "includeRemindendCheckBox");
			this.includeRemindendCheckBox.Name = "includeRemindendCheckBox";
			this.includeRemindendCheckBox.UseVisualStyleBackColor = true;
			// 
			// endDateTimePicker
			// 
			resources.ApplyResources(this.endDateTimePicker, "endDateTimePicker");
			this.endDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.endDateTimePicker.Name = "endDateTimePicker";
			// 
			// startLabel
			// 
			resources.ApplyResources(this.startLabel, "startLabel");
			this.startLabel.Name = "startLabel";
			// 
			// startDateTimePicker
			// 
			resources.ApplyResources(this.startDateTimePicker, "startDateTimePicker");
			this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.startDateTimePicker.Name = "startDateTimePicker";
			// 
			// periodLabel
			// 
			resources.ApplyResources(this.periodLabel, "periodLabel");
			this.periodLabel.Name = "periodLabel";
			// 
			// periodComboBox
			// 
			resources.ApplyResources(this.periodComboBox, "periodComboBox");
			this.periodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.periodComboBox.FormattingEnabled = true;
			this.periodComboBox.Name = "periodComboBox";
			this.periodComboBox.SelectedIndexChanged += new System.EventHandler(this.periodComboBox_SelectedIndexChanged);
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Image = null;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Style = Dalritor.UI.SlButtonStyle.Default;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// acceptButton
			// 
			resources.ApplyResources(this.acceptButton, "acceptButton");
			this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.acceptButton.Image = null;
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Style = Dalritor.UI.SlButtonStyle.Primary;
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			// 
			// methodGroupBox
			// 
			resources.ApplyResources(this.methodGroupBox, "methodGroupBox");
			this.methodGroupBox.Controls.Add(this.smsTemplateButton);
			this.methodGroupBox.Controls.Add(this.emailTemplateButton);
			this.methodGroupBox.Controls.Add(this.emailTemplateLabel);
			this.methodGroupBox.Controls.Add(this.emailTemplateNameTextBox);
			this.methodGroupBox.Controls.Add(this.smsTemplateLabel);
			this.methodGroupBox.Controls.Add(this.smsTemplateNameTextBox);
			this.methodGroupBox.Controls.Add(this.emailCheckBox);
			this.methodGroupBox.Controls.Add(this.smsCheckBox);
			this.methodGroupBox.Name = "methodGroupBox";
			this.methodGroupBox.TabStop = false;
			// 
			// smsTemplateButton
			// 
			resources.ApplyResources(this.smsTemplateButton, "smsTemplateButton");
			this.smsTemplateButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.smsTemplateButton.Image = null;
			this.smsTemplateButton.Name = "smsTemplateButton";
			this.smsTemplateButton.Style = Dalritor.UI.SlButtonStyle.Default;
			this.smsTemplateButton.Click += new System.EventHandler(this.smsTemplateButton_Click);
			// 
			// emailTemplateButton
			// 
			resources.ApplyResources(this.emailTemplateButton, "emailTemplateButton");
			this.emailTemplateButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.emailTemplateButton.Image = null;
			this.emailTemplateButton.Name = "emailTemplateButton";
			this.emailTemplateButton.Style = Dalritor.UI.SlButtonStyle.Default;
			this.emailTemplateButton.Click += new System.EventHandler(this.emailTemplateButton_Click);
			// 
			// emailTemplateLabel
			// 
			resources.ApplyResources(this.emailTemplateLabel, "emailTemplateLabel");
			this.emailTemplateLabel.Name = "emailTemplateLabel";
			// 
			// emailTemplateNameTextBox
			// 
			resources.ApplyResources(this.emailTemplateNameTextBox, "emailTemplateNameTextBox");
			this.emailTemplateNameTextBox.Name = "emailTemplateNameTextBox";
			this.emailTemplateNameTextBox.ReadOnly = true;
			// 
			// smsTemplateLabel
			// 
			resources.ApplyResources(this.smsTemplateLabel, "smsTemplateLabel");
			this.smsTemplateLabel.Name = "smsTemplateLabel";
			// 
			// smsTemplateNameTextBox
			// 
			resources.ApplyResources(this.smsTemplateNameTextBox, "smsTemplateNameTextBox");
			this.smsTemplateNameTextBox.Name = "smsTemplateNameTextBox";
			this.smsTemplateNameTextBox.ReadOnly = true;
			// 
			// emailCheckBox
			// 
			resources.ApplyResources(this.emailCheckBox, "emailCheckBox");
			this.emailCheckBox.Name = "emailCheckBox";
			this.emailCheckBox.UseVisualStyleBackColor = true;
			this.emailCheckBox.CheckedChanged += new System.EventHandler(this.emailCheckBox_CheckedChanged);
			// 
			// smsCheckBox
			// 
			resources.ApplyResources(this.smsCheckBox, "smsCheckBox");
			this.smsCheckBox.Name = "smsCheckBox";
			this.smsCheckBox.UseVisualStyleBackColor = true;
			this.smsCheckBox.CheckedChanged += new System.EventHandler(this.smsCheckBox_CheckedChanged);
			// 
			// patientsDataGridView
			// 
			resources.ApplyResources(this.patientsDataGridView, "patientsDataGridView");
			this.patientsDataGridView.AllowUserToAddRows = false;
			this.patientsDataGridView.AllowUserToDeleteRows = false;
			this.patientsDataGridView.AllowUserToOrderColumns = true;
			this.patientsDataGridView.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.patientsDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.patientsDataGridView.AutoGenerateColumns = false;
			this.patientsDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
			this.patientsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.patientsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.appointmentDateTextBoxColumn,
            this.appointmentCategoryTextBoxColumn,
            this.userTextBoxColumn,
            this.patientGenderTextBoxColumn,
            this.patientNameTextBoxColumn,
            this.patientBirthDateTextBoxColumn,
            this.phoneMobileTextBoxColumn,
            this.emailTextBoxColumn});
			this.patientsDataGridView.DataSource = this.patientsBindingSource;
			this.patientsDataGridView.MultiSelect = false;
			this.patientsDataGridView.Name = "patientsDataGridView";
			this.patientsDataGridView.RowHeadersVisible = false;
			this.patientsDataGridView.RowTemplate.Height = 25;
			this.patientsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.patientsDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.patientsDataGridView_CellFormatting);
			this.patientsDataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.patientsDataGridView_CellMouseClick);
			// 
			// appointmentDateTextBoxColumn
			// 
			this.appointmentDateTextBoxColumn.DataPropertyName = "date";
			resources.ApplyResources(this.appointmentDateTextBoxColumn, "appointmentDateTextBoxColumn");
			this.appointmentDateTextBoxColumn.Name = "appointmentDateTextBoxColumn";
			// 
			// appointmentCategoryTextBoxColumn
			// 
			this.appointmentCategoryTextBoxColumn.DataPropertyName = "category";
			resources.ApplyResources(this.appointmentCategoryTextBoxColumn, "appointmentCategoryTextBoxColumn");
			this.appointmentCategoryTextBoxColumn.Name = "appointmentCategoryTextBoxColumn";
			// 
			// userTextBoxColumn
			// 
			this.userTextBoxColumn.DataPropertyName = "user";
			resources.ApplyResources(this.userTextBoxColumn, "userTextBoxColumn");
			this.userTextBoxColumn.Name = "userTextBoxColumn";
			// 
			// patientGenderTextBoxColumn
			// 
			this.patientGenderTextBoxColumn.DataPropertyName = "gender";
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.patientGenderTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(this.patientGenderTextBoxColumn, "patientGenderTextBoxColumn");
			this.patientGenderTextBoxColumn.Name = "patientGenderTextBoxColumn";
			// 
			// patientNameTextBoxColumn
			// 
			this.patientNameTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.patientNameTextBoxColumn.DataPropertyName = "display_name";
			resources.ApplyResources(this.patientNameTextBoxColumn, "patientNameTextBoxColumn");
			this.patientNameTextBoxColumn.Name = "patientNameTextBoxColumn";
			// 
			// patientBirthDateTextBoxColumn
			// 
			this.patientBirthDateTextBoxColumn.DataPropertyName = "date_of_birth";
			resources.ApplyResources(this.patientBirthDateTextBoxColumn, "patientBirthDateTextBoxColumn");
			this.patientBirthDateTextBoxColumn.Name = "patientBirthDateTextBoxColumn";
			// 
			// phoneMobileTextBoxColumn
			// 
			this.phoneMobileTextBoxColumn.DataPropertyName = "mobile_number";
			resources.ApplyResources(this.phoneMobileTextBoxColumn, "phoneMobileTextBoxColumn");
			this.phoneMobileTextBoxColumn.Name = "phoneMobileTextBoxColumn";
			// 
			// emailTextBoxColumn
			// 
			this.emailTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.emailTextBoxColumn.DataPropertyName = "email";
			resources.ApplyResources(this.emailTextBoxColumn, "emailTextBoxColumn");
			this.emailTextBoxColumn.Name = "emailTextBoxColumn";
			// 
			// warningLabel
			// 
			resources.ApplyResources(this.warningLabel, "warningLabel");
			this.warningLabel.ForeColor = System.Drawing.Color.OrangeRed;
			this.warningLabel.Name = "warningLabel";
			// 
			// reminderContextMenuStrip
			// 
			resources.ApplyResources(this.reminderContextMenuStrip, "reminderContextMenuStrip");
			this.reminderContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.patientDetailsToolStripMenuItem});
			this.reminderContextMenuStrip.Name = "reminderContextMenuStrip";
			// 
			// patientDetailsToolStripMenuItem
			// 
			resources.ApplyResources(this.patientDetailsToolStripMenuItem, "patientDetailsToolStripMenuItem");
			this.patientDetailsToolStripMenuItem.Name = "patientDetailsToolStripMenuItem";
			this.patientDetailsToolStripMenuItem.Click += new System.EventHandler(this.patientDetailsToolStripMenuItem_Click);
			// 
			// statusProgressBar
			// 
			resources.ApplyResources(this.statusProgressBar, "statusProgressBar");
			this.statusProgressBar.Name = "statusProgressBar";
			this.statusProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			// 
			// statusLabel
			// 
			resources.ApplyResources(this.statusLabel, "statusLabel");
			this.statusLabel.Name = "statusLabel";
			// 
			// DialogAppointmentReminders
			// 
			this.AcceptButton = this.acceptButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.statusProgressBar);
			this.Controls.Add(this.warningLabel);
			this.Controls.Add(this.patientsDataGridView);
			this.Controls.Add(this.methodGroupBox);
			this.Controls.Add(this.acceptButton);
			this.Controls.Add(this.searchCriteriaGroupBox);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogAppointmentReminders";
			this.ShowIcon = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DialogAppointmentReminders_FormClosing);
			this.searchCriteriaGroupBox.ResumeLayout(false);
			this.searchCriteriaGroupBox.PerformLayout();
			this.methodGroupBox.ResumeLayout(false);
			this.methodGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.patientsDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.patientsBindingSource)).EndInit();
			this.reminderContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
