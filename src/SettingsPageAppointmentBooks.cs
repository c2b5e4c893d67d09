/*
 * Lists the active appointment books in a bound grid, lets the user add, edit or soft-delete them
 * through one shared dialog, and picks a procedure to use as the cancellation fee. Initialize must
 * run before any handler, because it creates the dialog and the DataTable that the create, update
 * and delete methods write into. Each change to a book is written to the database first and then
 * copied into the in-memory table, so the grid refreshes without a reload, and then the
 * "appointment_books_changed" plugin action is raised. The chosen fee procedure id lives in
 * cancellationFeeId and is stored in preferences, with both checkbox states, by OnSave.
 */
using MySql.Data.MySqlClient;
using Dalritor.Data;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

namespace Dalritor
{
	[ToolboxItem(false)]
	public partial class SettingsPageAppointmentBooks : SettingsPage
	{
		/// <summary>
		/// In-memory copy of the active books; its "name" column feeds the grid column whose
		/// DataPropertyName is "name".
		/// </summary>
		private DataTable appointmentBooksTable;
		/// <summary>
		/// A single dialog reused for both add and edit, so its properties are reset or filled
		/// before each ShowDialog.
		/// </summary>
		private DialogAppointmentBook appointmentBookDialog;
		/// <summary>
		/// Id of the procedure found by the last LoadCancellationProcedure call; it is set to 0
		/// when that lookup finds no row.
		/// </summary>
		private int cancellationFeeId;

		public SettingsPageAppointmentBooks()
		{
			InitializeComponent();

			SetIcon(Resources.text_list_bullets);
			SetTitle(Strings.settings_appointment_books);
		}

		public override void Initialize()
		{
			int value;

			appointmentBookDialog = new DialogAppointmentBook();

			appointmentBooksTable = new DataTable();
			appointmentBooksTable.Columns.Add("id", typeof(int));
			appointmentBooksTable.Columns.Add("user_id", typeof(int));
			appointmentBooksTable.Columns.Add("name", typeof(string));
			appointmentBooksTable.Columns.Add("time_scale", typeof(int));
			appointmentBooksTable.Columns.Add("visible", typeof(bool));

			// BeginLoadData suspends notifications and constraint checks until EndLoadData, so the
			// bulk Load does not raise per-row events.
			appointmentBooksTable.BeginLoadData();

			using (MySqlConnection connection = Database.Connection) {
				using (MySqlCommand command = connection.CreateCommand()) {
					command.CommandText = "SELECT `id`, `user_id`, `name`, `time_scale`, `visible` FROM `appointment_books` WHERE `active` = 1 ORDER BY `name`";

					using (MySqlDataReader reader = command.ExecuteReader()) {
						appointmentBooksTable.Load(reader);
					}
				}
			}

			appointmentBooksTable.EndLoadData();

			appointmentBooksBindingSource.DataSource = appointmentBooksTable;

			// A stored id of 0 or less skips the lookup, so the fee checkbox keeps its designer
			// state and cancellationFeeId stays 0.
			value = Preferences.GetInt("appointments.cancellation.fee.procedure", 0);

			if (value > 0) {
				LoadCancellationProcedure(value);

				// If the saved procedure no longer exists, the lookup resets cancellationFeeId to
				// 0 and the fee shows as off, whatever the enabled preference says.
				if (cancellationFeeId > 0) {
					feeCheckBox.Checked = Preferences.GetBool("appointments.cancellation.fee.enabled", false);
				}
				else {
					feeCheckBox.Checked = false;
				}
			}

			// The preference holds the inverse of the checkbox: "fixed" true, the default, leaves
			// the box unchecked, and OnSave inverts it back.
			feeFixedCheckBox.Checked = !Preferences.GetBool("appointments.cancellation.fee.fixed", true);
		}

		private void appointmentBooksDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Clicks on the column header report RowIndex -1 and are ignored, so only a row
			// double-click opens the edit dialog.
			if (e.RowIndex != -1) {
				editButton_Click(sender, e);
			}
		}

		private void appointmentBooksDataGridView_SelectionChanged(object sender, EventArgs e)
		{
			editButton.Enabled = deleteButton.Enabled = (appointmentBooksDataGridView.SelectedRows.Count > 0);
		}

		private void CreateAppointmentBook(int userId, string name, System.Windows.Forms.Calendar.TimeScales timeScale, bool isVisible)
		{
			using (MySqlConnection connection = Database.Connection) {
				using (MySqlCommand command = connection.CreateCommand()) {
					command.CommandText = "INSERT INTO `appointment_books` (`user_id`, `name`, `time_scale`, `active`, `visible`) VALUES (?userId, ?name, ?timeScale, 1, ?isVisible)";
					command.Parameters.Add("?userId", MySqlDbType.Int32).Value = userId;
					command.Parameters.Add("?name", MySqlDbType.VarChar).Value = name;
					command.Parameters.Add("?timeScale", MySqlDbType.Int32).Value = (int)timeScale;
					command.Parameters.Add("?isVisible", MySqlDbType.Bit).Value = isVisible;
					command.ExecuteNonQuery();

					int newID = Convert.ToInt32(command.LastInsertedId);

					if (newID > 0) {
						appointmentBooksTable.Rows.Add(new object[] { newID, userId, name, (int)timeScale, isVisible });
					}
				}
			}

			Plugin.DoAction("appointment_books_changed");
		}

		private void addButton_Click(object sender, EventArgs e)
		{
			// Clears the values left over from the last edit; TimeScale and IsVisible are not
			// reset, so they carry over from the previous use of the dialog.
			appointmentBookDialog.Description = "";
			appointmentBookDialog.UserId = 0;

			if (appointmentBookDialog.ShowDialog(this) == DialogResult.OK) {
				CreateAppointmentBook(appointmentBookDialog.UserId, appointmentBookDialog.Description, appointmentBookDialog.TimeScale, appointmentBookDialog.IsVisible);
			}
		}

		private void UpdateAppointmentBook(DataRowView dataRowView, int userId, string name, System.Windows.Forms.Calendar.TimeScales timeScale, bool isVisible)
		{
			int id = (int)dataRowView["id"];

			// When the id is 0 or less, no database write happens, but the local row below is
			// still updated.
			if (id > 0) {
				using (MySqlConnection connection = Database.Connection) {
					using (MySqlCommand command = connection.CreateCommand()) {
						command.CommandText = "UPDATE `appointment_books` SET `user_id` = ?userId, `name` = ?name, `time_scale` = ?timeScale, `visible` = ?isVisible WHERE `id` = ?appointmentBookId";
						command.Parameters.Add("?userId", MySqlDbType.Int32).Value = userId;
						command.Parameters.Add("?name", MySqlDbType.VarChar).Value = name;
						command.Parameters.Add("?timeScale", MySqlDbType.Int32).Value = (int)timeScale;
						command.Parameters.Add("?isVisible", MySqlDbType.Bit).Value = isVisible;
						command.Parameters.Add("?appointmentBookId", MySqlDbType.Int32).Value = id;
						command.ExecuteNonQuery();
					}
				}
			}

			dataRowView["user_id"] = userId;
			dataRowView["name"] = name;
			dataRowView["time_scale"] = (int)timeScale;
			dataRowView["visible"] = isVisible;

			Plugin.DoAction("appointment_books_changed");
		}

		private void editButton_Click(object sender, EventArgs e)
		{
			if (appointmentBooksDataGridView.SelectedRows.Count > 0) {
				if (appointmentBooksDataGridView.SelectedRows[0].DataBoundItem is DataRowView dataRowView) {
					appointmentBookDialog.Description = (string)dataRowView["name"];

					// user_id can be NULL in the table, and the dialog then gets 0.
					if (dataRowView["user_id"] != DBNull.Value) {
						appointmentBookDialog.UserId = (int)dataRowView["user_id"];
					}
					else {
						appointmentBookDialog.UserId = 0;
					}

					appointmentBookDialog.TimeScale = (System.Windows.Forms.Calendar.TimeScales)dataRowView["time_scale"];
					appointmentBookDialog.IsVisible = (bool)dataRowView["visible"];

					if (appointmentBookDialog.ShowDialog(this) == DialogResult.OK) {
						UpdateAppointmentBook(dataRowView, appointmentBookDialog.UserId, appointmentBookDialog.Description, appointmentBookDialog.TimeScale, appointmentBookDialog.IsVisible);
					}
				}
			}
		}

		private void DeleteAppointmentBook(DataRowView dataRowView)
		{
			int id = (int)dataRowView["id"];

			if (id > 0) {
				using (MySqlConnection connection = Database.Connection) {
					using (MySqlCommand command = connection.CreateCommand()) {
						// Deletion is soft: setting active to 0 hides the book from the query in
						// Initialize, but the record stays in the database.
						command.CommandText = "UPDATE `appointment_books` SET `active` = 0 WHERE `id` = ?appointmentBookId";
						command.Parameters.Add("?appointmentBookId", MySqlDbType.Int32).Value = id;
						command.ExecuteNonQuery();
					}
				}
			}

			// Removing the row from the bound table also removes it from the grid through the
			// binding source.
			appointmentBooksTable.Rows.Remove(dataRowView.Row);

			Plugin.DoAction("appointment_books_changed");
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			if (appointmentBooksDataGridView.SelectedRows.Count > 0) {
				if (appointmentBooksDataGridView.SelectedRows[0].DataBoundItem is DataRowView dataRowView) {
					if (MessageBox.Show(string.Format(Strings.confirm_delete_appointment_book, (string)dataRowView["name"]), Strings.appointment_book, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
						DeleteAppointmentBook(dataRowView);
					}
				}
			}
		}

		private void feeCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The browse button and the fixed option only make sense while the fee is enabled, so
			// they follow this checkbox.
			feeBrowseButton.Enabled = feeCheckBox.Checked;
			feeFixedCheckBox.Enabled = feeCheckBox.Checked;
		}

		protected override void OnSave()
		{
			// The procedure id is saved even when the fee is disabled, so turning the fee back on
			// later brings back the same procedure.
			Preferences.Set("appointments.cancellation.fee.procedure", cancellationFeeId);
			Preferences.Set("appointments.cancellation.fee.enabled", feeCheckBox.Checked);
			Preferences.Set("appointments.cancellation.fee.fixed", !feeFixedCheckBox.Checked);
		}

		private void LoadCancellationProcedure(int procedureId)
		{
			// Clearing the fields first means that a procedure id with no matching row leaves them
			// blank instead of showing the previous procedure.
			feeCodeTextBox.Text = "";
			feeDescriptionTextBox.Text = "";
			feePriceTextBox.Text = "";

			using (MySqlConnection connection = Database.Connection) {
				using (MySqlCommand command = connection.CreateCommand()) {
					command.CommandText = "SELECT `code`, `description`, `price` FROM `procedures` WHERE `id` = ?procedureId";
					command.Parameters.Add("?procedureId", MySqlDbType.Int32).Value = procedureId;

					using (MySqlDataReader reader = command.ExecuteReader()) {
						if (reader.Read()) {
							feeCodeTextBox.Text = (string)reader["code"];
							feeDescriptionTextBox.Text = (string)reader["description"];
							// The price is formatted with two decimals in the current culture, so
							// 12.5 becomes "12.50".
							feePriceTextBox.Text = (Convert.ToDecimal(reader["price"])).ToString("N2");
							cancellationFeeId = procedureId;
						}
						else {
							cancellationFeeId = 0;
						}
					}
				}
			}
		}

		private void feeBrowseButton_Click(object sender, EventArgs e)
		{
			using (DialogProcedureList dialog = new DialogProcedureList()) {
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					// If the list dialog is cancelled, the current fee procedure and its fields
					// stay as they are.
					LoadCancellationProcedure(dialog.ProcedureId);
				}
			}
		}
	}
}
