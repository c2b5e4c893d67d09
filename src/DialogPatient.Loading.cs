/*
 * Fills the patient dialog from the MySQL database. The insurer, referrer, bridge and patient-type
 * loaders use a connection the caller passes in. LoadPatient stores the id and fills the personal
 * fields from `patients`, `patient_identity` and `patient_photos` over its own connection. It then
 * calls the medical, parodontal, financial, documents and communication loaders in turn, each of
 * which opens its own connection. Most of these loaders rebuild a DataTable field with typed
 * columns, load it from a reader between BeginLoadData and EndLoadData, and bind it to the form's
 * binding source or grid. Bridge buttons added here open external programs through
 * OpenBridgeProgram.
 */
using MySql.Data.MySqlClient;
using Dalritor.Bridges;
using Dalritor.Data;
using Dalritor.Data.Dental;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Dalritor
{
	public partial class DialogPatient : FormBase, IPatient
	{
		/// <summary>
		/// Rebuilds the insurer list from active rows, sorted by name; each item keeps id, uzovi
		/// code and name so the selection carries all three.
		/// </summary>
		private void LoadInsurers(MySqlConnection connection)
		{
			insurerComboBox.Items.Clear();
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "SELECT `id`, `uzovi`, `name` FROM `insurers` WHERE `active` = 1 ORDER BY `name`";
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						insurerComboBox.Items.Add(new Insurer((int)reader["id"], (int)reader["uzovi"], (string)reader["name"]));
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the referrer list from active rows only, sorted by name.
		/// </summary>
		private void LoadReferrers(MySqlConnection connection)
		{
			referrerComboBox.Items.Clear();
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "SELECT `id`, `name` FROM `referrers` WHERE `active` = 1 ORDER BY `name`";
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						referrerComboBox.Items.Add(new Referrer((int)reader["id"], (string)reader["name"]));
					}
				}
			}
			// The first referrer is preselected only when nothing was selected before.
			if (referrerComboBox.SelectedItem == null && referrerComboBox.Items.Count > 0)
			{
				referrerComboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Adds one button per bridge row whose `type` string resolves to a loadable .NET type;
		/// rows with unknown types are skipped and leave no gap in the column.
		/// </summary>
		private void LoadBridges(MySqlConnection connection)
		{
			// Buttons stack in a column under covButton, starting 30 px below it; with a bottom
			// margin of 3 the tops land at +30, +68, +106 and so on.
			int y = covButton.Bottom + 30;
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "SELECT `name`, `type`, `settings` FROM `bridges` ORDER BY `name`";
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						ProgramBridge programBridge = new ProgramBridge(
							(string)reader["name"],
							(string)reader["type"],
							(string)reader["settings"]);
						// Type.GetType returns null for names it cannot resolve, so this filters
						// out bridges whose assembly or class is absent.
						if (Type.GetType(programBridge.Type) != null)
						{
							Button button = new Button();
							button.Size = new Size(160, 35);
							button.Location = new Point(covButton.Left, y);
							// The bridge is kept in Tag so the shared click handler can tell which
							// program to open.
							button.Tag = programBridge;
							button.Text = programBridge.Name;
							button.Click += OpenBridgeProgram;
							this.Controls.Add(button);
							y += 35 + covButton.Margin.Bottom;
						}
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the patient-type list sorted by description and selects the row flagged as
		/// default. If several rows are default, the last one in description order wins; if none
		/// is, this method selects nothing.
		/// </summary>
		private void LoadPatientTypes(MySqlConnection connection)
		{
			patientTypeComboBox.Items.Clear();
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "SELECT `id`, `description`, `default` FROM `patient_types` ORDER BY `description`";
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						PatientType patientType = new PatientType((int)reader["id"], (string)reader["description"], (bool)reader["default"]);
						patientTypeComboBox.Items.Add(patientType);
						if (patientType.Default)
						{
							patientTypeComboBox.SelectedItem = patientType;
						}
					}
				}
			}
		}

		/// <summary>
		/// Click handler for every bridge button. It needs a Button whose Tag is a ProgramBridge,
		/// otherwise it returns silently. The patient is read fresh by PatientId, so an id with no
		/// record does nothing.
		/// </summary>
		private void OpenBridgeProgram(object sender, EventArgs e)
		{
			if ((!(sender is Button button)) || (!(button.Tag is ProgramBridge bridge)))
			{
				return;
			}
			var patient = Patient.GetByID(PatientId);
			if (patient == null)
			{
				return;
			}
			// Creates the bridge through the type's parameterless constructor, using the type name
			// stored in the database.
			var connection = Activator.CreateInstance(Type.GetType(bridge.Type)) as IBridge;
			if (bridge != null)
			{
				BridgeSettings settings = new BridgeSettings();
				// The stored settings string is turned into a BridgeSettings object before it is
				// handed to the bridge with the patient.
				settings.Unserialize(bridge.Settings);
				try
				{
					connection.Open(settings, patient);
				}
				catch (Exception ex)
				{
					// Any exception from the external program is shown to the user as its message
					// instead of closing the dialog.
					Error(ex.Message);
				}
			}
		}

		private void LoadPatient(int patientId)
		{
			// The id is stored before any query so later handlers see the patient being loaded.
			this.patientId = patientId;
			using (var connection = Database.Connection)
			{
				using (var command = connection.CreateCommand())
				{
					command.CommandText = "SELECT * FROM `patients` WHERE `id` = ?patientId";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					using (var reader = command.ExecuteReader())
					{
						// Only the first matching row is read; if no row exists, every field keeps
						// its current value.
						if (reader.Read())
						{
							PatientTypeId = (int)reader["patient_type_id"];
							UserId = (int)reader["user_id"];
							CountryId = (int)reader["country_id"];
							ReferrerId = (int)reader["referrer_id"];
							Text = (string)reader["display_name"];
							ssnTextBox.Text = (string)reader["ssn"];
							firstNameTextBox.Text = (string)reader["first_name"];
							lastNamePrefixTextBox.Text = (string)reader["last_name_prefix"];
							lastNameTextBox.Text = (string)reader["last_name"];
							if (modernAvatar != null)
							{
								// Runs after the first-name, prefix and last-name boxes are
								// filled, so the avatar is built from the values just loaded.
								modernAvatar.NameSource = BuildDisplayName();
							}
							initialsTextBox.Text = (string)reader["initials"];
							dateOfBirthDateTimePicker.Value = (DateTime)reader["date_of_birth"];
							// A stored gender of 1 selects the first entry; any other value
							// selects the second.
							genderComboBox.SelectedIndex = ((int)reader["gender"] == 1) ? 0 : 1;
							deceasedCheckBox.Checked = (bool)reader["deceased"];
							postalCodeTextBox.Text = (string)reader["postal_code"];
							streetHouseNrTextBox.Text = (string)reader["house_number"];
							streetHouseNrExtTextBox.Text = (string)reader["house_number_extra"];
							streetNameTextBox.Text = (string)reader["street"];
							cityTextBox.Text = (string)reader["city"];
							remarksTextBox.Text = (string)reader["remarks"];
							phonePrivateTextBox.Text = (string)reader["phone_number"];
							phoneWorkTextBox.Text = (string)reader["work_number"];
							phoneMobileTextBox.Text = (string)reader["mobile_number"];
							emailPrivateTextBox.Text = (string)reader["email"];
							emailCCTextBox.Text = (string)reader["email_cc"];
							insurancePolicyNumberTextBox.Text = (string)reader["insurance_policy"];
							// The database stores `active`, while the form shows the opposite as
							// an "inactive" box.
							inactiveCheckBox.Checked = !(bool)reader["active"];
							uzoviTextBox.Text = ((int)reader["uzovi"]).ToString();
							notesTextBox.Text = (string)reader["notes"];
							// Runs the uzovi validation handler on the value just loaded, the same
							// as when the user leaves the box. It has to come after
							// uzoviTextBox.Text is set.
							insurerUzoviTextBox_Validating(this, new CancelEventArgs());
							// The `as` cast yields null for a database NULL, so a patient never
							// checked leaves covButton's colour unchanged.
							covCheck = reader["cov_check"] as DateTime?;
							if (covCheck.HasValue)
							{
								// A check within the last year shows green and an older one
								// orange; for example, a check made 300 days ago is green and one
								// made 400 days ago is orange.
								if (covCheck > DateTime.Today.AddYears(-1))
								{
									covButton.Color = Color.FromArgb(0, 192, 0);
								}
								else
								{
									covButton.Color = Color.Orange;
								}
							}
						}
					}
				}
				using (var command = connection.CreateCommand())
				{
					// Identity data lives in its own table; only the first row is used, and
					// without one the identity fields stay as they were.
					command.CommandText = "SELECT * FROM `patient_identity` WHERE `patient_id` = ?patientId";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					using (var reader = command.ExecuteReader())
					{
						if (reader.Read())
						{
							identificationComboBox.Text = (string)reader["type"];
							identityNumberTextBox.Text = (string)reader["number"];
							identitySerialTextBox.Text = (string)reader["serial"];
						}
					}
				}
				using (var command = connection.CreateCommand())
				{
					command.CommandText = "SELECT `data` FROM `patient_photos` WHERE `patient_id` = ?patientId";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					// ExecuteScalar returns the first column of the first row, or null when the
					// patient has no photo row; empty blobs are skipped as well.
					var data = command.ExecuteScalar();
					if ((data != null) && (((byte[])data).Length > 0))
					{
						try
						{
							Image image;
							using (MemoryStream ms = new MemoryStream((byte[])data))
							{
								// Image.FromStream() needs its stream for the image's lifetime, so the
								// image is copied into a bitmap that owns its own data.
								using (Image original = Image.FromStream(ms))
								{
									image = new Bitmap(original);
								}
							}
							photoPictureBox.Image = image;
						}
						catch
						{
						}
					}
				}
			}
			// Tab contents load after the personal data, each over its own connection.
			LoadMedical(patientId);
			LoadParodontal(patientId);
			LoadFinancial(patientId);
			LoadDocuments(patientId);
			LoadCommunication(patientId);
		}

		/// <summary>
		/// Builds one tab per medical control in the list returned by Plugin.ApplyFilters for
		/// "get_patient_medical". An empty list leaves the tab control with no pages.
		/// </summary>
		private void LoadMedical(int patientId)
		{
			medicalControlsList = new List<MedicalControl>();
			medicalControlsList = Plugin.ApplyFilters("get_patient_medical", medicalControlsList, patientId);
			// Layout is suspended while pages are cleared and added, so the control lays out once
			// at ResumeLayout instead of once per page.
			medicalTabControl.SuspendLayout();
			medicalTabControl.TabPages.Clear();
			foreach (var medicalControl in medicalControlsList)
			{
				TabPage medicalControlTab = new TabPage();
				medicalControlTab.Controls.Add(medicalControl);
				// Initialize is called after the control is placed on its tab page, and before its
				// Title is read for the tab caption.
				medicalControl.Initialize(patientId);
				medicalControl.Dock = DockStyle.Fill;
				medicalControl.Tag = medicalControlTab;
				medicalControlTab.Text = medicalControl.Title;
				medicalControlTab.UseVisualStyleBackColor = true;
				// Tab icons map OK to 0, Warning to 1 and Unspecified to 2; index 2 is also the
				// starting value, so a state outside these three keeps it.
				medicalControlTab.ImageIndex = 2;
				// Each foreach iteration captures its own control and tab, so a state change
				// updates only that control's tab icon.
				medicalControl.StateChanged += new EventHandler((object a, EventArgs b) =>
				{
					switch (medicalControl.State)
					{
						case MedicalControlState.OK: medicalControlTab.ImageIndex = 0; break;
						case MedicalControlState.Unspecified: medicalControlTab.ImageIndex = 2; break;
						case MedicalControlState.Warning: medicalControlTab.ImageIndex = 1; break;
					}
				});
				// Sets the icon for the state the control already has, because the handler above
				// fires only on later changes.
				switch (medicalControl.State)
				{
					case MedicalControlState.OK: medicalControlTab.ImageIndex = 0; break;
					case MedicalControlState.Unspecified: medicalControlTab.ImageIndex = 2; break;
					case MedicalControlState.Warning: medicalControlTab.ImageIndex = 1; break;
				}
				medicalTabControl.TabPages.Add(medicalControlTab);
			}
			medicalTabControl.ResumeLayout();
		}

		/// <summary>
		/// Loads the patient's parodontal charts with the examining user's name, oldest first. The
		/// inner join drops charts whose user row no longer exists.
		/// </summary>
		private void LoadParodontal(int patientId)
		{
			patientParodontalTable = new DataTable();
			patientParodontalTable.Columns.Add("id", typeof(int));
			patientParodontalTable.Columns.Add("date", typeof(DateTime));
			patientParodontalTable.Columns.Add("name", typeof(string));
			patientParodontalTable.BeginLoadData();
			using (var connection = Database.Connection)
			{
				using (var command = connection.CreateCommand())
				{
					command.CommandText = "SELECT paro.`id`, paro.`date`, u.`name` FROM `patient_parodontal` paro JOIN `users` u ON u.`id` = paro.`user_id` WHERE paro.`patient_id` = ?patientId ORDER BY paro.`date`";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					using (var reader = command.ExecuteReader())
					{
						patientParodontalTable.Load(reader);
					}
				}
			}
			patientParodontalTable.EndLoadData();
			patientParodontalBindingSource.DataSource = patientParodontalTable;
		}

		/// <summary>
		/// Loads all of the patient's invoices into a table keyed on id, binds it, then refreshes
		/// the yearly billing figure.
		/// </summary>
		private void LoadFinancial(int patientId)
		{
			invoicesTable = new DataTable();
			invoicesTable.Columns.Add("id", typeof(int));
			invoicesTable.Columns.Add("date", typeof(DateTime));
			invoicesTable.Columns.Add("due_date", typeof(DateTime));
			invoicesTable.Columns.Add("description", typeof(string));
			invoicesTable.Columns.Add("amount", typeof(decimal));
			invoicesTable.Columns.Add("amount_paid", typeof(decimal));
			invoicesTable.Columns.Add("paid", typeof(int));
			invoicesTable.Columns.Add("reminder_date", typeof(DateTime));
			invoicesTable.Columns.Add("status", typeof(int));
			// With id as primary key, Load merges rows sharing an id into one row instead of
			// adding duplicates.
			invoicesTable.PrimaryKey = new DataColumn[] { invoicesTable.Columns[0] };
			invoicesTable.BeginLoadData();
			using (var connection = Database.Connection)
			{
				using (var command = connection.CreateCommand())
				{
				command.CommandText = "SELECT `id`, `date`, `due_date`, `description`, `amount`, `amount_paid`, `paid`, `reminder_date`, `status` FROM `invoices` WHERE `patient_id` = ?patientId";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					using (var reader = command.ExecuteReader())
					{
						invoicesTable.Load(reader);
					}
				}
			}
			invoicesTable.EndLoadData();
			invoicesBindingSource.DataSource = invoicesTable;
			ShowBilledThisYear(patientId);
		}

		/// <summary>
		/// KPI "Billed this year": the sum of the patient's non-free, non-history
		/// procedures with status 2 added this calendar year, read from
		/// patient_procedures rather than the `invoices` table.
		/// Best-effort: must never fail patient loading.
		/// </summary>
		private void ShowBilledThisYear(int patientId)
		{
			try
			{
				// Without a financial tab there is nowhere to show the figure, so nothing is
				// queried.
				if (financialTabPage == null) return;

				decimal billed = 0;
				DateTime yearStart = new DateTime(DateTime.Now.Year, 1, 1);
				// The window runs from 1 January 00:00:00 to 31 December 23:59:59 of the current
				// local year, both ends inclusive in the query.
				DateTime yearEnd = new DateTime(DateTime.Now.Year, 12, 31, 23, 59, 59);
				using (var connection = Database.Connection)
				using (var command = connection.CreateCommand())
				{
					command.CommandText =
						"SELECT SUM(`total_price`) FROM `patient_procedures` " +
						"WHERE `patient_id` = ?patientId AND `free` = 0 AND `history` = 0 " +
						"AND `date_added` >= ?fromDate AND `date_added` <= ?toDate AND `status` = 2";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					command.Parameters.Add("?fromDate", MySqlDbType.DateTime).Value = yearStart;
					command.Parameters.Add("?toDate", MySqlDbType.DateTime).Value = yearEnd;
					object result = command.ExecuteScalar();
					// SUM returns NULL when no procedure matches, so the figure stays 0 in that
					// case.
					if ((result != null) && (result != DBNull.Value))
					{
						billed = Convert.ToDecimal(result);
					}
				}

				// The label is created once per dialog and reused on later loads, so repeated
				// calls do not stack labels.
				if (billedThisYearKpiLabel == null)
				{
					int left = 8;
					int top = 6;
					if (invoicePrintButton != null)
					{
						// When the print button exists, the label sits at its left edge and 16 px
						// below it; otherwise it goes at (8, 6).
						left = invoicePrintButton.Left;
						top = invoicePrintButton.Bottom + 16;
					}
					billedThisYearKpiLabel = new Label()
					{
						AutoSize = true,
						Location = new Point(left, top),
						MaximumSize = new Size(160, 0),
						Font = new Font("Segoe UI", 9.75F, FontStyle.Regular),
						ForeColor = Theme.ThemeManager.InkSoft,
						BackColor = Color.Transparent
					};
					financialTabPage.Controls.Add(billedThisYearKpiLabel);
				}
				billedThisYearKpiLabel.Text = "Billed this year" + Environment.NewLine + Currency.ToString(billed);
				// Font and colour are set again on every call, replacing the regular InkSoft look
				// given at creation with bold Petrol text.
				billedThisYearKpiLabel.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold);
				billedThisYearKpiLabel.ForeColor = Theme.ThemeManager.Petrol;
				// Brought to the front so other controls on the tab cannot cover it.
				billedThisYearKpiLabel.BringToFront();
			}
			catch
			{
				// Best-effort only: never let a KPI failure break patient loading.
			}
		}

		/// <summary>
		/// Loads every document except type 2, which LoadXRayPhotos loads, so each document shows
		/// in exactly one of the two grids.
		/// </summary>
		private void LoadDocuments(int patientId)
		{
			patientDocumentsTable = new DataTable();
			patientDocumentsTable.Columns.Add("id", typeof(int));
			patientDocumentsTable.Columns.Add("description", typeof(string));
			patientDocumentsTable.Columns.Add("date_added", typeof(DateTime));
			patientDocumentsTable.Columns.Add("created_by_user", typeof(string));
			patientDocumentsTable.Columns.Add("include_in_patient_files", typeof(bool));
			patientDocumentsTable.BeginLoadData();
			using (var connection = Database.Connection)
			{
				using (var command = connection.CreateCommand())
				{
					command.CommandText = "SELECT id, description, date_added, created_by_user, include_in_patient_files FROM patient_documents WHERE patient_id = ?patientId AND `type` <> 2 ORDER BY date_added";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					using (var reader = command.ExecuteReader())
					{
						patientDocumentsTable.Load(reader);
					}
				}
			}
			patientDocumentsTable.EndLoadData();
			patientDocumentsBindingSource.DataSource = patientDocumentsTable;
			LoadXRayPhotos(patientId);
		}

		/// <summary>
		/// Loads the patient's imaging — patient_documents rows of type
		/// XRay (2) — into the dedicated Radiology grid.
		/// </summary>
		private void LoadXRayPhotos(int patientId)
		{
			xRayPhotosTable = new DataTable();
			xRayPhotosTable.Columns.Add("id", typeof(int));
			xRayPhotosTable.Columns.Add("description", typeof(string));
			xRayPhotosTable.Columns.Add("date_added", typeof(DateTime));
			xRayPhotosTable.Columns.Add("created_by_user", typeof(string));
			xRayPhotosTable.Columns.Add("include_in_patient_files", typeof(bool));
			xRayPhotosTable.BeginLoadData();
			using (var connection = Database.Connection)
			{
				using (var command = connection.CreateCommand())
				{
					command.CommandText = "SELECT id, description, date_added, created_by_user, include_in_patient_files FROM patient_documents WHERE patient_id = ?patientId AND `type` = 2 ORDER BY date_added";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					using (var reader = command.ExecuteReader())
					{
						xRayPhotosTable.Load(reader);
					}
				}
			}
			xRayPhotosTable.EndLoadData();
			// With column generation off, the grid shows only the columns defined on it; other
			// table columns stay hidden but remain readable from the rows.
			xRayPhotoGrid.AutoGenerateColumns = false;
			xRayPhotoGrid.DataSource = xRayPhotosTable;
		}

		/// <summary>
		/// Imports a file from disk as an X-ray document of the patient.
		/// Gated on the X-ray imaging plugin.
		/// </summary>
		private void ImportXRayPhoto_Click(object sender, EventArgs e)
		{
			// Stops here when the X-ray plugin gate does not allow the import.
			if (!Theme.Controls.PluginGate.Ensure(this, "xray", "X-ray imaging")) return;
			using (var dialog = new OpenFileDialog())
			{
				dialog.Filter = "Images (*.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff)|*.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff|" + Strings.files + " (*.*)|*.*";
				dialog.Multiselect = false;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					// The whole file is read into memory and stored under its file name without
					// the folder, with an empty fourth argument, for the current user.
					CreatePatientDocument(Program.User.Id, Path.GetFileName(dialog.FileName), PatientDocumentType.XRay, "", File.ReadAllBytes(dialog.FileName));
				}
			}
		}

		private void XRayPhotoGrid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Row index -1 is the column header, which has no document behind it.
			if (e.RowIndex != -1)
			{
				DataRowView dataRow = xRayPhotoGrid.Rows[e.RowIndex].DataBoundItem as DataRowView;
				if (dataRow != null)
				{
					int documentId = (int)dataRow["id"];
					// Only positive ids are opened, which skips rows that do not carry a stored
					// document id.
					if (documentId > 0)
					{
						OpenPatientDocument(documentId);
					}
				}
			}
		}

		/// <summary>
		/// Values must be passed in the table's column order: id, date, user id, user name, type,
		/// description.
		/// </summary>
		private void AddCommunicationToTable(int id, DateTime date, int userId, string userName, string type, string description)
		{
			// Before LoadCommunication has built the table, the call does nothing.
			communicationTable?.Rows.Add(new object[] { id, date, userId, userName, type, description });
		}

		private void LoadCommunication(int patientId)
		{
			// One connection serves all four queries below: communication, emergency, appointments
			// and recalls.
			using (var connection = Database.Connection)
			{
				// Communication.
				communicationTable = new DataTable();
				communicationTable.Columns.Add("id", typeof(int));
				communicationTable.Columns.Add("date", typeof(DateTime));
				communicationTable.Columns.Add("user_id", typeof(int));
				communicationTable.Columns.Add("user_name", typeof(string));
				communicationTable.Columns.Add("type", typeof(string));
				communicationTable.Columns.Add("description", typeof(string));
				communicationTable.BeginLoadData();
				using (var command = connection.CreateCommand())
				{
					// The aliases rename date_added and the user name to match the table's `date`
					// and `user_name` columns; the inner join drops entries without a user row.
					command.CommandText = "SELECT c.`id`, c.`date_added` AS `date`, c.`user_id`, u.`name` AS `user_name`, c.`type`, c.`description` FROM `communication` c JOIN `users` u ON u.`id` = c.`user_id` WHERE c.`patient_id` = ?patientId ORDER BY c.`date_added`";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					using (var reader = command.ExecuteReader())
					{
						communicationTable.Load(reader);
					}
				}
				communicationTable.EndLoadData();
				communicationBindingSource.DataSource = communicationTable;
				// Emergency.
				using (var command = connection.CreateCommand())
				{
					command.CommandText = "SELECT * FROM `patient_emergency` WHERE `patient_id` = ?patientId";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					using (var reader = command.ExecuteReader())
					{
						// The emergency box is only ever ticked here; a patient with no emergency
						// row leaves the boxes and fields as they were.
						if (reader.Read())
						{
							emergencyCheckBox.Checked = true;
							accidentCheckBox.Checked = (bool)reader["accident"];
							dentistNameTextBox.Text = (string)reader["dentist"];
							dentistAddressTextBox.Text = (string)reader["address"];
							dentistEmailTextBox.Text = (string)reader["email"];
						}
					}
				}
				// Appointments.
				appointmentsTable = new DataTable();
				appointmentsTable.Columns.Add("id", typeof(int));
				appointmentsTable.Columns.Add("user_id", typeof(int));
				appointmentsTable.Columns.Add("name", typeof(string));
				appointmentsTable.Columns.Add("date", typeof(DateTime));
				appointmentsTable.Columns.Add("description", typeof(string));
				appointmentsTable.Columns.Add("color", typeof(string));
				appointmentsTable.Columns.Add("status", typeof(int));
				appointmentsTable.BeginLoadData();
				using (var command = connection.CreateCommand())
				{
					// Select the date (which time is `start` minutes from the date).
					command.CommandText = "SELECT a.`id`, a.`user_id`, u.`name`, DATE_ADD(a.`date`, INTERVAL `start` MINUTE) AS `date`, c.`description`, c.`color`, a.`status` FROM `appointments` a JOIN `users` u ON u.`id` = a.`user_id` JOIN `appointment_categories` c ON c.`id` = a.`appointment_category_id` WHERE a.`patient_id` = ?patientId ORDER BY a.`date` DESC, a.`start`";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					using (var reader = command.ExecuteReader())
					{
						appointmentsTable.Load(reader);
					}
				}
				appointmentsTable.EndLoadData();
				appointmentsBindingSource.DataSource = appointmentsTable;
				// Recalls.
				patientRecallsTable = new DataTable();
				patientRecallsTable.Columns.Add("appointment_category_id", typeof(int));
				patientRecallsTable.Columns.Add("recall_date", typeof(DateTime));
				patientRecallsTable.Columns.Add("category", typeof(string));
				// Keyed on category, so the table holds at most one recall per appointment
				// category; rows with the same category are merged.
				patientRecallsTable.PrimaryKey = new DataColumn[] { patientRecallsTable.Columns[0] };
				patientRecallsTable.BeginLoadData();
				using (var command = connection.CreateCommand())
				{
					command.CommandText = "SELECT `appointment_category_id`, `recall_date`, c.`description` AS `category` FROM `patient_recalls` r JOIN `appointment_categories` c ON c.`id` = r.`appointment_category_id` WHERE r.`patient_id` = ?patientId";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					using (var reader = command.ExecuteReader())
					{
						patientRecallsTable.Load(reader);
					}
				}
				patientRecallsTable.EndLoadData();
				patientRecallsBindingSource.DataSource = patientRecallsTable;
			}
			// Now we have patient properties.
			emailAppointmentCheckBox.Checked = PatientProperties.GetBoolean(patientId, "messenger.email.appointments", true);
			emailAppointmentReminderCheckBox.Checked = PatientProperties.GetBoolean(patientId, "messenger.email.reminders", true);
			smsAppointmentCheckBox.Checked = PatientProperties.GetBoolean(patientId, "messenger.sms.appointments", true);
			smsAppointmentReminderCheckBox.Checked = PatientProperties.GetBoolean(patientId, "messenger.sms.reminders", true);
			mondayCheckBox.Checked = PatientProperties.GetBoolean(patientId, "recalls.preferences.monday", true);
			tuesdayCheckBox.Checked = PatientProperties.GetBoolean(patientId, "recalls.preferences.tuesday", true);
			wednesdayCheckBox.Checked = PatientProperties.GetBoolean(patientId, "recalls.preferences.wednesday", true);
			thursdayCheckBox.Checked = PatientProperties.GetBoolean(patientId, "recalls.preferences.thursday", true);
			fridayCheckBox.Checked = PatientProperties.GetBoolean(patientId, "recalls.preferences.friday", true);
			saturdayCheckBox.Checked = PatientProperties.GetBoolean(patientId, "recalls.preferences.saturday", true);
			sundayCheckBox.Checked = PatientProperties.GetBoolean(patientId, "recalls.preferences.sunday", true);
			// The time window is kept as text, with 8:00 to 17:00 used when nothing is stored.
			appointmentFromTextBox.Text = PatientProperties.GetString(patientId, "recalls.preferences.from", "8:00");
			appointmentToTextBox.Text = PatientProperties.GetString(patientId, "recalls.preferences.to", "17:00");
		}
	}
}
