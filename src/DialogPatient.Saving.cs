/*
 * Saves the patient dialog's edits to MySQL and handles its field-level events. Save runs the
 * `patients` UPDATE, removes that patient from Patient.cache, then writes medical controls,
 * identity, emergency data and messenger and recall properties. acceptButton_Click checks the
 * provider, country and referrer choices before calling Save. Other handlers write to the database
 * straight away: a picked photo is stored at once, and parodontal charts are saved by their own
 * button. The field patientParodontalId carries state between the parodontal handlers: zero makes
 * the next save insert a record, and any other value makes it update that record.
 */
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using Dalritor.Data.Dental;
using Dalritor.Theme;
using Dalritor.UI;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace Dalritor
{
	public partial class DialogPatient : FormBase, IPatient
	{
		/// <summary>
		/// The UPDATE and each follow-up write run as separate statements in order. An exception at
		/// any step skips the remaining steps, while the earlier writes stay stored.
		/// </summary>
		private void Save()
		{
			using (MySqlConnection connection = Data.Database.Connection)
			{
				using (MySqlCommand command = connection.CreateCommand())
				{
					// Every listed column is overwritten from the dialog's properties. The row is
					// matched by id only, so if no row has that id, nothing changes and no error
					// is raised.
					command.CommandText = "UPDATE `patients` SET `patient_type_id` = ?patientTypeId, `user_id` = ?userId, `country_id` = ?countryId, `referrer_id` = ?referrerId, `display_name` = ?displayName, `ssn` = ?ssn, `first_name` = ?firstName, `last_name_prefix` = ?lastNamePrefix, `last_name` = ?lastName, `initials` = ?initials, `date_of_birth` = ?dateOfBirth, `gender` = ?gender, `deceased` = ?deceased, `address_line1` = ?addressLine1, `postal_code` = ?postalCode, `house_number` = ?houseNumber, `house_number_extra` = ?houseNumberExtra, `street` = ?street, `city` = ?city, `remarks` = ?remarks, `phone_number` = ?phoneNumber, `work_number` = ?workNumber, `mobile_number` = ?mobileNumber, `email` = ?email, `email_cc` = ?emailCc, `insurance_policy` = ?insurancePolicy, `active` = ?active, `uzovi` = ?uzovi, `cov_check` = ?covCheck WHERE `id` = ?patientId";
					command.Parameters.Add("?patientTypeId", MySqlDbType.Int32).Value = this.PatientTypeId;
					command.Parameters.Add("?userId", MySqlDbType.Int32).Value = this.UserId;
					command.Parameters.Add("?countryId", MySqlDbType.Int32).Value = this.CountryId;
					command.Parameters.Add("?referrerId", MySqlDbType.Int32).Value = this.ReferrerId;
					command.Parameters.Add("?displayName", MySqlDbType.VarChar).Value = this.DisplayName;
					command.Parameters.Add("?ssn", MySqlDbType.VarChar).Value = this.SSN;
					command.Parameters.Add("?firstName", MySqlDbType.VarChar).Value = this.FirstName;
					command.Parameters.Add("?lastNamePrefix", MySqlDbType.VarChar).Value = this.LastNamePrefix;
					command.Parameters.Add("?lastName", MySqlDbType.VarChar).Value = this.LastName;
					command.Parameters.Add("?initials", MySqlDbType.VarChar).Value = this.Initials;
					command.Parameters.Add("?dateOfBirth", MySqlDbType.Date).Value = this.BirthDate;
					command.Parameters.Add("?gender", MySqlDbType.Int32).Value = this.Gender;
					command.Parameters.Add("?deceased", MySqlDbType.Bit).Value = this.Deceased;
					command.Parameters.Add("?addressLine1", MySqlDbType.VarChar).Value = this.AddressLine1;
					command.Parameters.Add("?postalCode", MySqlDbType.VarChar).Value = this.PostalCode;
					command.Parameters.Add("?houseNumber", MySqlDbType.VarChar).Value = this.HouseNumber;
					command.Parameters.Add("?houseNumberExtra", MySqlDbType.VarChar).Value = this.HouseNumberExtra;
					command.Parameters.Add("?street", MySqlDbType.VarChar).Value = this.StreetName;
					command.Parameters.Add("?city", MySqlDbType.VarChar).Value = this.City;
					command.Parameters.Add("?remarks", MySqlDbType.Text).Value = this.Remarks;
					command.Parameters.Add("?phoneNumber", MySqlDbType.VarChar).Value = this.PhoneNumber;
					command.Parameters.Add("?workNumber", MySqlDbType.VarChar).Value = this.WorkNumber;
					command.Parameters.Add("?mobileNumber", MySqlDbType.VarChar).Value = this.MobileNumber;
					command.Parameters.Add("?email", MySqlDbType.VarChar).Value = this.Email;
					command.Parameters.Add("?emailCc", MySqlDbType.VarChar).Value = this.EmailCc;
					command.Parameters.Add("?insurancePolicy", MySqlDbType.VarChar).Value = this.InsurancePolicy;
					command.Parameters.Add("?active", MySqlDbType.Bit).Value = this.Active;
					command.Parameters.Add("?uzovi", MySqlDbType.Int32).Value = this.UZOVI;
					// A null covCheck has to go out as DBNull.Value for the column to become NULL.
					// The value is cast to object because the two branches of the conditional have
					// different types.
					command.Parameters.Add("?covCheck", MySqlDbType.Date).Value = (this.covCheck.HasValue ? (object)this.covCheck.Value : DBNull.Value);
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = this.PatientId;
					command.ExecuteNonQuery();
				}
				// The cache entry is removed only after the UPDATE has run, so the entry is not
				// dropped before the new values are written.
				Patient.cache.Remove(this.PatientId);
				SaveMedical();
				// The identity, photo and emergency steps reuse the connection opened for the
				// UPDATE. SaveMedical and SaveProperties are called without it.
				SavePatientIdentity(connection);
				SavePatientPhoto(connection);
				SavePatientEmergency(connection);
				SaveProperties();
			}
		}

		/// <summary>
		/// Delegates to each entry of medicalControlsList in list order. An empty list writes
		/// nothing.
		/// </summary>
		private void SaveMedical()
		{
			foreach (MedicalControl item in this.medicalControlsList)
			{
				item.Save();
			}
		}

		private void SavePatientIdentity(MySqlConnection connection)
		{
			using (MySqlCommand command = connection.CreateCommand())
			{
				// If the insert hits an existing unique key, that row's type, number and serial
				// are overwritten instead, so repeated saves don't add rows.
				command.CommandText = "INSERT INTO `patient_identity` (`patient_id`, `type`, `number`, `serial`) VALUES (?patientId, ?type, ?number, ?serial) ON DUPLICATE KEY UPDATE `type` = ?type, `number` = ?number, `serial` = ?serial";
				command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = this.PatientId;
				command.Parameters.Add("?type", MySqlDbType.VarChar).Value = this.IdentityType;
				command.Parameters.Add("?number", MySqlDbType.VarChar).Value = this.IdentityNumber;
				command.Parameters.Add("?serial", MySqlDbType.VarChar).Value = this.IdentitySerial;
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Takes the shared connection but runs no statement, so Save itself writes no photo data.
		/// </summary>
		private void SavePatientPhoto(MySqlConnection connection)
		{
			// Photos are saved immediately via selectImageButton_Click
		}

		private void SavePatientEmergency(MySqlConnection connection)
		{
			using (MySqlCommand command = connection.CreateCommand())
			{
				// A checked box upserts the emergency details. An unchecked box deletes any stored
				// row for this patient, so clearing the box on a later save removes data saved
				// before. The DELETE is harmless when no row exists.
				if (this.emergencyCheckBox.Checked)
				{
					command.CommandText = "INSERT INTO patient_emergency (`patient_id`, `accident`, `dentist`, `address`, `email`) VALUES (?patientId, ?accident, ?dentist, ?address, ?email) ON DUPLICATE KEY UPDATE `accident` = ?accident, `dentist` = ?dentist, `address` = ?address, `email` = ?email";
					// The dentist text fields are trimmed before storing, so "  Smith " is saved
					// as "Smith".
					command.Parameters.Add("?accident", MySqlDbType.Bit).Value = this.accidentCheckBox.Checked;
					command.Parameters.Add("?dentist", MySqlDbType.VarChar).Value = this.dentistNameTextBox.Text.Trim();
					command.Parameters.Add("?address", MySqlDbType.VarChar).Value = this.dentistAddressTextBox.Text.Trim();
					command.Parameters.Add("?email", MySqlDbType.VarChar).Value = this.dentistEmailTextBox.Text.Trim();
				}
				else
				{
					command.CommandText = "DELETE FROM `patient_emergency` WHERE `patient_id` = ?patientId";
				}
				// Added after the branch because both the upsert and the DELETE reference
				// ?patientId.
				command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = this.patientId;
				command.ExecuteNonQuery();
			}
		}

		private void SaveProperties()
		{
			// All thirteen settings are written on every save, whether or not they changed. The
			// messenger flags and the seven recall days go in as booleans, and the from/to values
			// go in as typed, without trimming.
			PatientProperties.Set(this.patientId, "messenger.email.appointments", this.emailAppointmentCheckBox.Checked);
			PatientProperties.Set(this.patientId, "messenger.email.reminders", this.emailAppointmentReminderCheckBox.Checked);
			PatientProperties.Set(this.patientId, "messenger.sms.appointments", this.smsAppointmentCheckBox.Checked);
			PatientProperties.Set(this.patientId, "messenger.sms.reminders", this.smsAppointmentReminderCheckBox.Checked);
			PatientProperties.Set(this.patientId, "recalls.preferences.monday", this.mondayCheckBox.Checked);
			PatientProperties.Set(this.patientId, "recalls.preferences.tuesday", this.tuesdayCheckBox.Checked);
			PatientProperties.Set(this.patientId, "recalls.preferences.wednesday", this.wednesdayCheckBox.Checked);
			PatientProperties.Set(this.patientId, "recalls.preferences.thursday", this.thursdayCheckBox.Checked);
			PatientProperties.Set(this.patientId, "recalls.preferences.friday", this.fridayCheckBox.Checked);
			PatientProperties.Set(this.patientId, "recalls.preferences.saturday", this.saturdayCheckBox.Checked);
			PatientProperties.Set(this.patientId, "recalls.preferences.sunday", this.sundayCheckBox.Checked);
			PatientProperties.Set(this.patientId, "recalls.preferences.from", this.appointmentFromTextBox.Text);
			PatientProperties.Set(this.patientId, "recalls.preferences.to", this.appointmentToTextBox.Text);
		}

		private void dialogPatient_Load(object sender, EventArgs e)
		{
			// Passes this dialog to the "dialog_patient_open" action before the UZI button's
			// visibility is set.
			Plugin.DoAction("dialog_patient_open", this);
			// The UZI button shows when SBV-Z is enabled in its settings.
			this.buttonUzi.Visible = Preferences.GetBool("svbz.enabled", false);
		}

		private void acceptButton_Click(object sender, EventArgs e)
		{
			// The checks run in order: provider, then country, then referrer. The first failure
			// shows an error on that combo box and returns, so nothing is saved.
			if (!(this.userComboBox.SelectedItem is User))
			{
				Error(Strings.patient_no_provider_selected, this.userComboBox);
				return;
			}
			if (!(this.countryComboBox.SelectedItem is Country))
			{
				Error(Strings.no_country_selected, this.countryComboBox);
				return;
			}
			// A missing referrer is filled in with the first list item when one exists. For
			// example, with items ["(None)", "Dr A"] and nothing selected, "(None)" is chosen and
			// saving continues.
			if (!(this.referrerComboBox.SelectedItem is Referrer))
			{
				if (this.referrerComboBox.Items.Count > 0)
				{
					this.referrerComboBox.SelectedIndex = 0;
				}
			}
			// Checked again because the list may be empty, or its first item may not be a
			// Referrer.
			if (!(this.referrerComboBox.SelectedItem is Referrer))
			{
				Error("No referrer is configured. Add at least one referrer (e.g. \"(None)\") under Settings.", this.referrerComboBox);
				return;
			}
			// Save runs before DialogResult is set. If Save throws, the result stays unset and the
			// dialog stays open.
			Save();
			this.DialogResult = DialogResult.OK;
		}

		private void selectImageButton_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Image Files (*.png;*.jpg;*.bmp)|*.png;*.jpg;*.bmp";
				dialog.Multiselect = false;
				if (dialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				// The file is read outside the try block, so a read failure is not caught here.
				// The bytes are stored exactly as they are on disk, without re-encoding.
				byte[] data = File.ReadAllBytes(dialog.FileName);
				try
				{
					// The picture box shows the new image before the database write is attempted.
					this.photoPictureBox.Image = Image.FromFile(dialog.FileName);
					using (MySqlConnection connection = Data.Database.Connection)
					{
						using (MySqlCommand command = connection.CreateCommand())
						{
							// Upserts the photo keyed on the unique key, so picking a second image
							// replaces the first.
							command.CommandText = "INSERT INTO `patient_photos` (`patient_id`, `data`) VALUES (?patientId, ?data) ON DUPLICATE KEY UPDATE `data` = ?data";
							command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = this.patientId;
							command.Parameters.Add("?data", MySqlDbType.MediumBlob).Value = data;
							command.ExecuteNonQuery();
						}
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Only the first character is uppercased; the rest is kept, so "  jAN " becomes "JAN". If
		/// the box holds only spaces, the trimmed value is empty and the text is left untouched.
		/// </summary>
		private void firstNameTextBox_Validating(object sender, CancelEventArgs e)
		{
			string value = this.firstNameTextBox.Text.Trim();
			if (value.Length > 0)
			{
				value = char.ToUpper(value[0]) + value.Substring(1);
				this.firstNameTextBox.Text = value;
			}
		}

		private void lastNameTextBox_Validating(object sender, CancelEventArgs e)
		{
			string value = this.lastNameTextBox.Text.Trim();
			if (value.Length > 0)
			{
				// "van dijk" becomes "Van dijk". Only the first letter changes.
				value = char.ToUpper(value[0]) + value.Substring(1);
				this.lastNameTextBox.Text = value;
			}
		}

		private void initialsTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Letters are uppercased as they are typed. Other keys pass through unchanged, and the
			// Validating handler later drops them.
			if (char.IsLetter(e.KeyChar))
			{
				e.KeyChar = char.ToUpper(e.KeyChar);
			}
		}

		private void initialsTextBox_Validating(object sender, CancelEventArgs e)
		{
			string value = this.initialsTextBox.Text.Trim();
			string initials = "";
			// Keeps letters only and puts a period after each one, so "j.p k" becomes "J.P.K.".
			// Input with no letters becomes an empty string.
			for (int i = 0; i < value.Length; i++)
			{
				if (char.IsLetter(value[i]))
				{
					initials += char.ToUpper(value[i]);
					initials += ".";
				}
			}
			this.initialsTextBox.Text = initials;
		}

		private void birthDateTimePicker_ValueChanged(object sender, EventArgs e)
		{
			// The age is the number of whole 365-day spans between birth and today. For example,
			// 3,660 days gives 3660 / 365 ≈ 10.03, which floors to 10.
			int age = (int)Math.Floor((DateTime.Today - this.dateOfBirthDateTimePicker.Value).TotalDays / 365.0);
			this.ageLabel.Text = string.Format(Strings.age, age);
		}

		private void genderComboBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			// An index of -1 is drawn when there is no item to show, and nothing is painted then.
			if (e.Index >= 0)
			{
				e.DrawBackground();
				// The text is inset 4 pixels from the left edge.
				Rectangle bounds = Rectangle.FromLTRB(e.Bounds.Left + 4, e.Bounds.Top, e.Bounds.Right, e.Bounds.Bottom);
				// Index 0 shows the male label, and every other index shows the female label.
				string text = e.Index == 0 ? Strings.male : Strings.female;
				// A selected item uses the system highlight text color; any other item uses the
				// theme ink color.
				Color color = (e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemColors.HighlightText : ThemeManager.Ink;
				TextRenderer.DrawText(e.Graphics, text, this.genderComboBox.Font, bounds, color, TextFormatFlags.VerticalCenter);
				e.DrawFocusRectangle();
			}
		}

		private void cityTextBox_Validating(object sender, CancelEventArgs e)
		{
			// "amsterdam " is stored as "AMSTERDAM".
			this.cityTextBox.Text = this.cityTextBox.Text.Trim().ToUpper();
		}

		private void insurerUzoviTextBox_Validating(object sender, CancelEventArgs e)
		{
			// Accepts only a positive integer that matches an insurer's Uzovi code. For example,
			// "42" selects the insurer with code 42 and is rewritten as "0042".
			if (int.TryParse(this.uzoviTextBox.Text, out var uzovi) && uzovi > 0)
			{
				foreach (Insurer insurer in this.insurerComboBox.Items)
				{
					if (insurer.Uzovi == uzovi)
					{
						this.insurerComboBox.SelectedItem = insurer;
						this.uzoviTextBox.Text = insurer.Uzovi.ToString().PadLeft(4, '0');
						return;
					}
				}
			}
			// Any other input, including text, zero or an unknown code, clears both the insurer
			// selection and the code box.
			this.insurerComboBox.SelectedItem = null;
			this.uzoviTextBox.Text = "";
		}

		private void insurerComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Keeps the code box in step with the combo box, using the same four-digit zero
			// padding as the Validating handler.
			if (this.insurerComboBox.SelectedItem is Insurer insurer)
			{
				this.uzoviTextBox.Text = insurer.Uzovi.ToString().PadLeft(4, '0');
			}
			else
			{
				this.uzoviTextBox.Text = "";
			}
		}

		private void newPatientNoteButton_Click(object sender, EventArgs e)
		{
			using (DialogPatientNote dialog = new DialogPatientNote())
			{
				dialog.PatientId = PatientId;
				// Only an OK result copies the note content, and it replaces the notes box text
				// rather than appending to it.
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					this.notesTextBox.Text = dialog.Content;
				}
			}
		}

		private void AddParodontalToTable(int patientParodontalId)
		{
			using (MySqlConnection connection = Data.Database.Connection)
			{
				using (MySqlCommand command = connection.CreateCommand())
				{
					// The join is an inner join, so a record whose user_id matches no user returns
					// no row and adds nothing to the table.
					command.CommandText = "SELECT p.`id`, p.`date`, u.`name` FROM `patient_parodontal` p JOIN `users` u ON u.`id` = p.`user_id` WHERE p.`id` = ?patientParodontalId";
					command.Parameters.Add("?patientParodontalId", MySqlDbType.Int32).Value = patientParodontalId;
					using (MySqlDataReader reader = command.ExecuteReader())
					{
						if (reader.Read())
						{
							// Column order is id, date, user name, and the values are appended as
							// a new row of patientParodontalTable.
							this.patientParodontalTable.Rows.Add(new object[] { (int)reader[0], (DateTime)reader[1], (string)reader[2] });
						}
					}
				}
			}
		}

		private void ShowParodontalStatus(int patientParodontalId)
		{
			using (MySqlConnection connection = Data.Database.Connection)
			{
				using (MySqlCommand command = connection.CreateCommand())
				{
					command.CommandText = "SELECT `result`, `description`, `bleeding`, `plaque` FROM `patient_parodontal` WHERE `id` = ?patientParodontalId";
					command.Parameters.Add("?patientParodontalId", MySqlDbType.Int32).Value = patientParodontalId;
					using (MySqlDataReader reader = command.ExecuteReader())
					{
						if (reader.Read())
						{
							// The chart is rebuilt from the serialized `result` text written by
							// parodontalSaveButton_Click.
							this.parodontalControl.Deserialize((string)reader[0]);
							this.parodontalNotesTextBox.Text = (string)reader[1];
							// The stored index is rounded to two decimals and given a percent
							// sign, so 33.3333 shows as "33.33%". The decimal separator follows
							// the current culture.
							this.bleedingIndexLabel.Text = Math.Round((double)reader[2], 2).ToString() + "%";
							this.plaqueIndexLabel.Text = Math.Round((double)reader[3], 2).ToString() + "%";
						}
					}
				}
			}
			// The id is set even when no row was read, so the next parodontal save updates that
			// id.
			this.patientParodontalId = patientParodontalId;
		}

		private void parodontalControl_PlaqueChanged(object sender, EventArgs e)
		{
			// Refreshes the label on every plaque change, so it matches what would be saved.
			this.plaqueIndexLabel.Text = Math.Round(this.parodontalControl.Plaque, 2).ToString() + "%";
		}

		private void parodontalControl_BleedingChanged(object sender, EventArgs e)
		{
			this.bleedingIndexLabel.Text = Math.Round(this.parodontalControl.Bleeding, 2).ToString() + "%";
		}

		private void parodontalDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// A row index of -1 is the header row, so a double-click there does nothing.
			if (e.RowIndex == -1)
			{
				return;
			}
			DataRowView viewRow = this.patientParodontalDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;
			if (viewRow != null)
			{
				this.ShowParodontalStatus((int)viewRow["id"]);
			}
		}

		private void parodontalNewButton_Click(object sender, EventArgs e)
		{
			// Zero makes the next parodontal save insert a new record instead of overwriting the
			// one shown.
			this.patientParodontalId = 0;
			this.parodontalControl.Clear();
			this.parodontalNotesTextBox.Text = "";
			this.bleedingIndexLabel.Text = "0%";
			this.plaqueIndexLabel.Text = "0%";
		}

		private void parodontalSaveButton_Click(object sender, EventArgs e)
		{
			using (MySqlConnection connection = Data.Database.Connection)
			{
				using (MySqlCommand command = connection.CreateCommand())
				{
					// Zero means a new chart: it is inserted with the server's NOW() as its date
					// and the logged-in user as its author.
					if (this.patientParodontalId == 0)
					{
						command.CommandText = "INSERT INTO patient_parodontal (`patient_id`, `user_id`, `date`, `description`, `result`, `bleeding`, `plaque`) VALUES (?patientId, ?userId, NOW(), ?description, ?result, ?bleeding, ?plaque)";
						command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = this.patientId;
						command.Parameters.Add("?userId", MySqlDbType.Int32).Value = Program.User.Id;
						command.Parameters.Add("?description", MySqlDbType.Text).Value = this.parodontalNotesTextBox.Text.Trim();
						command.Parameters.Add("?result", MySqlDbType.Text).Value = this.parodontalControl.Serialize();
						command.Parameters.Add("?bleeding", MySqlDbType.Double).Value = this.parodontalControl.Bleeding;
						command.Parameters.Add("?plaque", MySqlDbType.Double).Value = this.parodontalControl.Plaque;
						command.ExecuteNonQuery();
						// Storing the new id turns later saves of this chart into updates. The row
						// is added to the table only when a positive id comes back.
						this.patientParodontalId = Convert.ToInt32(command.LastInsertedId);
						if (this.patientParodontalId > 0)
						{
							this.AddParodontalToTable(this.patientParodontalId);
						}
					}
					else
					{
						// An update rewrites the notes, chart and indexes only. The patient,
						// author and date of the record stay as they were.
						command.CommandText = "UPDATE `patient_parodontal` SET `description` = ?description, `result` = ?result, `bleeding` = ?bleeding, `plaque` = ?plaque WHERE `id` = ?patientParodontalId";
						command.Parameters.Add("?description", MySqlDbType.Text).Value = this.parodontalNotesTextBox.Text.Trim();
						command.Parameters.Add("?result", MySqlDbType.Text).Value = this.parodontalControl.Serialize();
						command.Parameters.Add("?bleeding", MySqlDbType.Double).Value = this.parodontalControl.Bleeding;
						command.Parameters.Add("?plaque", MySqlDbType.Double).Value = this.parodontalControl.Plaque;
						command.Parameters.Add("?patientParodontalId", MySqlDbType.Int32).Value = this.patientParodontalId;
						command.ExecuteNonQuery();
					}
				}
			}
		}

		private void OpenInvoice(int invoiceId)
		{
			using (DialogInvoice dialog = new DialogInvoice(invoiceId))
			{
				dialog.ShowDialog(this);
			}
		}

		private void invoicesDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Skips the header row, and opens only rows whose id is positive.
			if (e.RowIndex == -1)
			{
				return;
			}
			DataRowView viewRow = this.patientInvoicesDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;
			if (viewRow != null)
			{
				int invoiceId = (int)viewRow["id"];
				if (invoiceId > 0)
				{
					this.OpenInvoice(invoiceId);
				}
			}
		}

		private void invoicesDataGridView_SelectionChanged(object sender, EventArgs e)
		{
			DataRowView viewRow;
			// The print button is enabled whenever a bound row is selected. The credit button is
			// enabled only when that row's status is 0; for example, status 1 disables it.
			if (this.patientInvoicesDataGridView.SelectedRows.Count > 0 && (viewRow = this.patientInvoicesDataGridView.SelectedRows[0].DataBoundItem as DataRowView) != null)
			{
				SlButton obj = this.invoicePrintButton;
				obj.Enabled = true;
				if ((int)viewRow["status"] == 0)
				{
					this.invoiceCreditButton.Enabled = true;
				}
				else
				{
					this.invoiceCreditButton.Enabled = false;
				}
			}
			else
			{
				// With no bound row selected, both buttons are disabled.
				this.invoiceCreditButton.Enabled = this.invoicePrintButton.Enabled = false;
			}
		}

		private void invoicePaymentButton_Click(object sender, EventArgs e)
		{
			using (DialogTreatmentSaldo dialog = new DialogTreatmentSaldo(this.patientId))
			{
				// The refresh runs however the payment dialog was closed.
				dialog.ShowDialog(this);
				// Refresh invoices data
				using (MySqlConnection connection = Data.Database.Connection)
				{
					using (MySqlCommand command = connection.CreateCommand())
					{
						command.CommandText = "SELECT `id`, `amount_paid`, `status` FROM `invoices` WHERE `patient_id` = ?patientId";
						command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = this.patientId;
						using (MySqlDataReader reader = command.ExecuteReader())
						{
							while (reader.Read())
							{
								// Rows.Find looks up by the table's primary key. Invoices missing
								// from the table are skipped, so this only updates amounts and
								// statuses and never adds rows.
								DataRow row = this.invoicesTable.Rows.Find((int)reader["id"]);
								if (row != null)
								{
									row["amount_paid"] = (decimal)reader["amount_paid"];
									row["status"] = (int)reader["status"];
								}
							}
						}
						// Forces a repaint so the changed cell values show.
						this.patientInvoicesDataGridView.Invalidate();
					}
				}
			}
		}

		private void invoicePrintButton_Click(object sender, EventArgs e)
		{
			// Prints only the first selected row, and only when its id is positive.
			if (this.patientInvoicesDataGridView.SelectedRows.Count > 0)
			{
				DataRowView viewRow = this.patientInvoicesDataGridView.SelectedRows[0].DataBoundItem as DataRowView;
				if (viewRow != null)
				{
					int invoiceId = (int)viewRow["id"];
					if (invoiceId > 0)
					{
						PrintHelper.PrintInvoice(invoiceId);
					}
				}
			}
		}

		/// <summary>
		/// Inserts one document row, then mirrors it into the matching grid table so it appears
		/// without a reload.
		/// </summary>
		private void CreatePatientDocument(int userId, string description, PatientDocumentType type, string content, byte[] data)
		{
			using (MySqlConnection connection = Data.Database.Connection)
			{
				using (MySqlCommand command = connection.CreateCommand())
				{
					command.CommandText = "INSERT INTO `patient_documents` (patient_id, user_id, description, content, date_added, type, data, created_by_user, include_in_patient_files) VALUES (?patientId, ?userId, ?description, ?content, ?dateAdded, ?type, ?data, ?created_by_user, ?include_in_patient_files)";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = this.patientId;
					command.Parameters.Add("?userId", MySqlDbType.Int32).Value = userId;
					command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
					command.Parameters.Add("?content", MySqlDbType.Text).Value = content;
					command.Parameters.Add("?dateAdded", MySqlDbType.DateTime).Value = DateTime.Now;
					command.Parameters.Add("?type", MySqlDbType.Int32).Value = (int)type;
					command.Parameters.Add("?data", MySqlDbType.LongBlob).Value = data;
					command.Parameters.Add("?created_by_user", MySqlDbType.VarChar).Value = Program.User.Username;
					// New documents are always stored with include_in_patient_files set to 0, and
					// the grid row gets the matching false value.
					command.Parameters.Add("?include_in_patient_files", MySqlDbType.Bit).Value = 0;
					command.ExecuteNonQuery();
					// A positive id is required before any grid row is added.
					int documentId = Convert.ToInt32(command.LastInsertedId);
					if (documentId > 0)
					{
						// X-ray documents go to xRayPhotosTable, which is skipped when it is null.
						// Every other type goes to patientDocumentsTable.
						if (type == PatientDocumentType.XRay)
						{
							DataTable dataTable = this.xRayPhotosTable;
							if (dataTable != null)
							{
								// DateTime.Now is read again here, so the grid's timestamp can
								// differ slightly from the stored date_added.
								dataTable.Rows.Add(new object[]
								{
									documentId,
									description,
									DateTime.Now,
									Program.User.Username,
									false
								});
							}
						}
						else
						{
							this.patientDocumentsTable.Rows.Add(new object[]
							{
								documentId,
								description,
								DateTime.Now,
								Program.User.Username,
								false
							});
						}
					}
				}
			}
		}
	}
}
