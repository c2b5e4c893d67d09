/*
 * A modal patient picker backed by MySQL. The search criteria in the upper box go to Search, which
 * rebuilds the shared patientsTable that the grid shows through patientsBindingSource. Selecting a
 * row loads that patient's details, photo and nearest appointments into the right-hand panel.
 * Enter in the grid, a double-click or the accept button closes the dialog with OK, and the caller
 * then reads PatientId. The context menu, the new-patient button and the e-mail and SMS links open
 * other dialogs; afterwards the affected row is refreshed or added in place, so the search does
 * not have to run again.
 */
using MySql.Data.MySqlClient;
using Dalritor.Communication;
using Dalritor.Data;
using Dalritor.Theme;
using Dalritor.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Dalritor
{
  public class DialogPatientSearch : FormBase
  {
    /// <summary>
    /// Owns the designer components created with it (image list, context menu, binding source);
    /// Dispose releases them.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private ImageList iconsImageList;

    private TextBox nameTextBox;
    private ContextMenuStrip patientContextMenuStrip;
    private ToolStripMenuItem patientDetailsToolStripMenuItem;
    private DataGridView patientsDataGridView;
    private Label patientCountLabel;
    private CheckBox activeCheckBox;
    private SlButton newPatientButton;
    private SlButton acceptButton;
    private SlButton cancelButton;
    private GroupBox searchCriteriaGroupBox;
    private PictureBox searchPictureBox;
    private DateTimePicker birthDateTimePicker;
    private Label ssnLabel;
    private TextBox ssnTextBox;
    private SlButton resetButton;
    private SlButton searchButton;
    private Label addressLabel;
    private TextBox addressTextBox;
    private Label birthDateLabel;
    private Label nameLabel;
    private GroupBox patientInfoGroupBox;
    private Label phoneLabel;
    private LinkLabel phoneMobileLabel;
    private Label phoneMobileCaptionLabel;
    private Label phoneCaptionLabel;
    private LinkLabel emailLabel;
    private Label emailCaptionLabel;
    private Label nextAppointmentLabel;
    private Label lastAppointmentLabel;
    private Label userLabel;
    private Label patientNameLabel;
    private Label userCaptionLabel;
    private Label nameCaptionLabel;
    private Label nextAppointmentCaptionLabel;
    private Label lastAppointmentCaptionLabel;
    private PictureBox photoPictureBox;
    /// <summary>
    /// The one table the grid ever shows. It is created lazily by CreatePatientsTable and then
    /// cleared and refilled, never replaced, so the binding source keeps pointing at the same
    /// object.
    /// </summary>
    private DataTable patientsTable = null;
    private DataGridViewTextBoxColumn idTextBoxColumn;
    private DataGridViewCheckBoxColumn activeTextBoxColumn;
    private DataGridViewTextBoxColumn userTextBoxColumn;
    private BindingSource patientsBindingSource;
    private DataGridViewTextBoxColumn lastNameTextBoxColumn;
    private DataGridViewTextBoxColumn nameTextBoxColumn;
    private DataGridViewTextBoxColumn genderTextBoxColumn;
    private DataGridViewTextBoxColumn addressTextBoxColumn;
    private DataGridViewTextBoxColumn postalCodeTextBoxColumn;
    private DataGridViewTextBoxColumn locationTextBoxColumn;
    private DataGridViewTextBoxColumn phoneTextBoxColumn;
    private DataGridViewTextBoxColumn ssnTextBoxColumn;
    private DataGridViewTextBoxColumn birthDateTextBoxColumn;
    /// <summary>
    /// Holds the linked emergency patient id, or -1 when there is none. The column is hidden in the
    /// constructor; CellFormatting reads the value from the row to colour the id cell.
    /// </summary>
    private DataGridViewTextBoxColumn em_patient_id;
    /// <summary>
    /// The designer makes the form a fixed, non-maximizable dialog, so these settings have to come
    /// after InitializeComponent to allow resizing down to 940×540.
    /// </summary>
    public DialogPatientSearch()
    {
      this.InitializeComponent();
            FormBorderStyle = FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimumSize = new System.Drawing.Size(940, 540);
            this.searchPictureBox.Visible = false;
            this.patientCountLabel.Location = new System.Drawing.Point(584, 93);
            // With these anchors the criteria box and the count label widen as the form grows,
            // while the search and reset buttons keep their place at the left.
            this.searchCriteriaGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.patientCountLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.patientCountLabel.AutoEllipsis = true;
            this.searchButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.resetButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
      // The column only carries data for formatting; it is never shown to the user.
      this.em_patient_id.Visible = false;
      this.photoPictureBox.Image = null;
      this.photoPictureBox.BackColor = ThemeManager.PaperHigh;
      // The grid is bound to the (empty) table before it is shown: Mono's DataGridView does not
      // bind its columns to a data source that first arrives after the grid has a handle.
      this.CreatePatientsTable();
      this.patientsBindingSource.DataSource = this.patientsTable;
    }

    /// <summary>
    /// Id of the first selected row, or 0 when no row is selected or the row is not bound to a
    /// DataRowView. MultiSelect is off, so at most one row counts.
    /// </summary>
    public int PatientId
    {
      get
      {
        if (this.patientsDataGridView.SelectedRows.Count > 0)
        {
          DataRowView dataRowView = this.patientsDataGridView.SelectedRows[0].DataBoundItem as DataRowView;
          if (dataRowView != null)
            return (int) dataRowView["id"];
        }
        return 0;
      }
    }

    /// <summary>
    /// Counts every patient row, active or not, on a worker thread. The label is set after the
    /// await, back on the UI thread. For example, a total of 0 shows no_patients_registered, 1
    /// shows one_patient_registered, and 42 is formatted into multiple_patients_registered.
    /// </summary>
    private async Task GetTotalPatients()
    {
      long total = await Task.Run<long>((Func<long>) (() =>
      {
        using (MySqlConnection connection = Database.Connection)
        {
          using (MySqlCommand command = connection.CreateCommand())
          {
            command.CommandText = "SELECT COUNT(`id`) FROM `patients`";
            return Convert.ToInt64(command.ExecuteScalar());
          }
        }
      }));
      this.patientCountLabel.Text = total != 0L ? (total != 1L ? string.Format(Strings.multiple_patients_registered, total) : Strings.one_patient_registered) : Strings.no_patients_registered;
    }

    /// <summary>
    /// The form's AcceptButton is the search button, so Enter would normally run a search. Inside
    /// the grid, Enter instead accepts the selected patient. The key is consumed even when no bound
    /// row is selected, so a search never starts from the grid.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (this.ActiveControl == this.patientsDataGridView && keyData == Keys.Return)
      {
        if (this.patientsDataGridView.SelectedRows.Count > 0 && this.patientsDataGridView.SelectedRows[0].DataBoundItem is DataRowView)
          this.acceptButton_Click(this, EventArgs.Empty);
        return true;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Puts every detail label back to "-" and disables the two link labels, so a stale e-mail or
    /// mobile link can't be clicked for the newly selected patient.
    /// </summary>
    private void ClearPatientInformation()
    {
      this.patientNameLabel.Text = "-";
      this.userLabel.Text = "-";
      this.lastAppointmentLabel.Text = "-";
      this.nextAppointmentLabel.Text = "-";
      this.emailLabel.Text = "-";
      this.emailLabel.Enabled = false;
      this.phoneLabel.Text = "-";
      this.phoneMobileLabel.Text = "-";
      this.phoneMobileLabel.Enabled = false;
      this.photoPictureBox.Image = null;
    }

    /// <summary>
    /// Fire-and-forget wrapper for the selection handler. Any exception from the core is caught and
    /// dropped, so the panel keeps whatever was cleared or filled before the failure.
    /// </summary>
    private async void ShowPatientInformation(int patientId)
    {
      try
      {
        await this.ShowPatientInformationCore(patientId);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Runs three queries on one connection in turn: patient fields, photo, then appointments. The
    /// labels are cleared first, and a missing patient row leaves them at "-".
    /// </summary>
    private async Task ShowPatientInformationCore(int patientId)
    {
      this.ClearPatientInformation();
      MySqlConnection connection = Database.Connection;
      try
      {
        MySqlCommand patientCommand = connection.CreateCommand();
        try
        {
          patientCommand.CommandText = "SELECT pat.*, u.`name` AS `user` FROM `patients` pat JOIN `users` u ON u.`id` = pat.`user_id` WHERE pat.`id` = ?patientId";
          patientCommand.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
          using (DbDataReader reader = await patientCommand.ExecuteReaderAsync())
          {
            if (reader.Read())
            {
              // The JOIN on users means a patient whose user_id matches no user returns no row, so
              // the panel stays cleared.
              this.patientNameLabel.Text = (string) reader["display_name"];
              this.userLabel.Text = (string) reader["user"];
              string email = (string) reader["email"];
              if (!string.IsNullOrWhiteSpace(email))
              {
                this.emailLabel.Text = email;
                this.emailLabel.Enabled = true;
              }
              // Unlike e-mail and mobile, the landline is plain text, not a link, so it needs no
              // Enabled toggle.
              this.phoneLabel.Text = (string) reader["phone_number"];
              if (this.phoneLabel.Text.Trim().Length == 0)
                this.phoneLabel.Text = "-";
              string mobile = (string) reader["mobile_number"];
              if (!string.IsNullOrWhiteSpace(mobile))
              {
                this.phoneMobileLabel.Text = mobile;
                this.phoneMobileLabel.Enabled = true;
              }
            }
          }
        }
        finally
        {
          patientCommand.Dispose();
        }
        MySqlCommand photoCommand = connection.CreateCommand();
        try
        {
          photoCommand.CommandText = "SELECT data FROM patient_photos WHERE patient_id = ?patientId";
          photoCommand.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
          // ExecuteScalar gives null when the patient has no photo row. Bytes that are not a valid
          // image fail in Image.FromStream, and the empty catch leaves the picture blank.
          object photo = await photoCommand.ExecuteScalarAsync();
          if (photo != null)
          {
            try
            {
              using (MemoryStream memoryStream = new MemoryStream((byte[]) photo))
                this.photoPictureBox.Image = Image.FromStream((Stream) memoryStream);
            }
            catch
            {
            }
          }
        }
        finally
        {
          photoCommand.Dispose();
        }
        MySqlCommand command = connection.CreateCommand();
        try
        {
          // An appointment starts at its date plus start minutes; start 540 means 09:00 on that
          // date. prev_date is the date of the latest appointment that started before now.
          // next_date is the earliest future start; because of MIN the query returns a single row,
          // with NULL when no appointment qualifies.
          command.CommandText = "SELECT display_name, (SELECT `date` FROM `appointments` WHERE `patient_id` = ?patientId AND (`date` + INTERVAL `start` MINUTE) < NOW() ORDER BY (`date` + INTERVAL `start` MINUTE) DESC LIMIT 1) AS `prev_date`, MIN(DATE_ADD(appt.`date`, INTERVAL appt.`start` MINUTE)) AS `next_date`, ac.`description` AS `category`, u.`name` AS `user` FROM `patients` p LEFT JOIN `appointments` appt ON appt.`patient_id` = p.`id` AND (DATE_ADD(appt.`date`, INTERVAL appt.`start` MINUTE) > NOW()) LEFT JOIN `appointment_categories` ac ON ac.`id` = appt.`appointment_category_id` LEFT JOIN `users` u ON u.`id` = appt.`user_id` WHERE p.`id` = ?patientId";
          command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
          using (MySqlDataReader reader = command.ExecuteReader())
          {
            if (reader.Read())
            {
              // The "as DateTime?" cast turns DBNull into an empty nullable, so NULL from the
              // query shows "-".
              DateTime? nullable = reader["prev_date"] as DateTime?;
              if (nullable.HasValue)
                this.lastAppointmentLabel.Text = nullable.Value.ToShortDateString();
              else
                this.lastAppointmentLabel.Text = "-";
              nullable = reader["next_date"] as DateTime?;
              if (nullable.HasValue)
                this.nextAppointmentLabel.Text = nullable.Value.ToShortDateString() + " " + nullable.Value.ToShortTimeString();
              else
                this.nextAppointmentLabel.Text = "-";
            }
          }
        }
        finally
        {
          command.Dispose();
        }
      }
      finally
      {
        connection.Dispose();
      }
    }

    /// <summary>
    /// Builds the schema only once. Column names match both the query aliases that DataTable.Load
    /// maps by name and the grid's DataPropertyName values. The column order matters as well:
    /// AddPatientToTable fills rows by position in this order.
    /// </summary>
    private void CreatePatientsTable()
    {
      if (this.patientsTable != null)
        return;
      this.patientsTable = new DataTable();
      this.patientsTable.Columns.Add("id", typeof (int));
      this.patientsTable.Columns.Add("active", typeof (bool));
      this.patientsTable.Columns.Add("user", typeof (string));
      this.patientsTable.Columns.Add("last_name", typeof (string));
      this.patientsTable.Columns.Add("name", typeof (string));
      this.patientsTable.Columns.Add("gender", typeof (int));
      this.patientsTable.Columns.Add("address_line1", typeof (string));
      this.patientsTable.Columns.Add("postal_code", typeof (string));
      this.patientsTable.Columns.Add("city", typeof (string));
      this.patientsTable.Columns.Add("phone", typeof (string));
      this.patientsTable.Columns.Add("ssn", typeof (string));
      this.patientsTable.Columns.Add("date_of_birth", typeof (DateTime));
      this.patientsTable.Columns.Add("cov_check", typeof (DateTime));
      this.patientsTable.Columns.Add("em_patient_id", typeof (int));
    }

    /// <summary>
    /// Filters that are given combine with AND. With none at all, every patient is returned, sorted
    /// by id. BeginLoadData pauses notifications and constraint checks while Load fills the table,
    /// and EndLoadData turns them back on once the reader is closed.
    /// </summary>
    private void Search(
      string name,
      string ssn,
      DateTime? dateOfBirth,
      string address,
      bool active)
    {
      this.UseWaitCursor = true;
      this.CreatePatientsTable();
      this.patientsTable.Rows.Clear();
      this.patientsTable.BeginLoadData();
      using (MySqlConnection connection = Database.Connection)
      {
        using (MySqlCommand command = connection.CreateCommand())
        {
          command.CommandText = "SELECT pat.`id`, pat.`active`, u.`name` AS `user`, `last_name`, IF(`first_name` = '', `initials`, `first_name`) AS `name`, `gender`, `address_line1`, `postal_code`, `city`, IF(`phone_number` = '', `mobile_number`, `phone_number`) AS `phone`, `ssn`, `date_of_birth`, `cov_check`, CASE WHEN ISNULL( pe.`patient_id`) THEN -1 ELSE pe.`patient_id` END AS `em_patient_id` FROM `patients` pat JOIN `users` u ON u.`id` = pat.`user_id` LEFT JOIN `patient_emergency` pe ON pat.`id` = pe.`patient_id` ";
          List<string> values = new List<string>();
          if (!string.IsNullOrWhiteSpace(name))
          {
            // The name box also matches phone numbers, but by prefix only. "06" matches numbers
            // starting with 06, while "jan" matches any display name containing it (see the "%"
            // placement below).
            values.Add("((pat.`display_name` LIKE ?name) OR (pat.`phone_number` LIKE ?phoneNumber OR pat.`work_number` LIKE ?phoneNumber OR pat.`mobile_number` LIKE ?phoneNumber))");
            command.Parameters.Add("?name", MySqlDbType.VarChar).Value = "%" + name + "%";
            command.Parameters.Add("?phoneNumber", MySqlDbType.VarChar).Value = (name + "%");
          }
          if (!string.IsNullOrWhiteSpace(ssn))
          {
            values.Add("pat.`ssn` LIKE ?ssn");
            command.Parameters.Add("?ssn", MySqlDbType.VarChar).Value = "%" + ssn + "%";
          }
          if (dateOfBirth.HasValue)
          {
            values.Add("pat.`date_of_birth` = ?dateOfBirth");
            command.Parameters.Add("?dateOfBirth", MySqlDbType.Date).Value = dateOfBirth.Value;
          }
          if (!string.IsNullOrWhiteSpace(address))
          {
            values.Add("(pat.`address_line1` LIKE ?address OR pat.`city` LIKE ?address OR pat.`postal_code` LIKE ?address)");
            command.Parameters.Add("?address", MySqlDbType.VarChar).Value = "%" + address + "%";
          }
          // When the checkbox is unchecked, no active filter is added, so active and inactive
          // patients are both listed.
          if (active)
            values.Add("pat.`active` = 1");
          if (values.Count > 0)
            command.CommandText = command.CommandText + " WHERE " + string.Join(" AND ", (IEnumerable<string>) values);
          command.CommandText += " ORDER BY pat.`id`";
          using (MySqlDataReader reader = command.ExecuteReader())
            this.patientsTable.Load((IDataReader) reader);
        }
      }
      this.patientsTable.EndLoadData();
      // Setting DataSource again makes the binding source reset the grid after the bulk load.
      this.patientsBindingSource.DataSource = this.patientsTable;
      this.UseWaitCursor = false;
    }

    /// <summary>
    /// A date typed into the name box, such as a birth date, is moved into the birth date picker,
    /// and the name box is cleared so the text is not also searched as a name.
    /// </summary>
    private void searchButton_Click(object sender, EventArgs e)
    {
      DateTime result;
      if (DateTime.TryParse(this.nameTextBox.Text, out result))
      {
        this.nameTextBox.Text = "";
        try
        {
          // Setting Value outside MinDate..MaxDate throws, so out-of-range dates are skipped and
          // the name box is simply left empty.
          if (result >= this.birthDateTimePicker.MinDate && result <= this.birthDateTimePicker.MaxDate)
          {
            this.birthDateTimePicker.Value = result;
            this.birthDateTimePicker.Checked = true;
            this.birthDateTimePicker.Focus();
          }
        }
        catch
        {
        }
      }
      DateTime? nullable = new DateTime?();
      if (this.birthDateTimePicker.Checked)
        nullable = new DateTime?(this.birthDateTimePicker.Value.Date);
      this.Search(this.nameTextBox.Text.Trim(), this.ssnTextBox.Text.Trim(), nullable, this.addressTextBox.Text.Trim(), this.activeCheckBox.Checked);
    }

    /// <summary>
    /// Restores the criteria to the designer defaults (active only, no birth date) and empties the
    /// grid without querying.
    /// </summary>
    private void resetButton_Click(object sender, EventArgs e)
    {
      this.nameTextBox.Text = "";
      this.ssnTextBox.Text = "";
      this.birthDateTimePicker.Checked = false;
      this.addressTextBox.Text = "";
      this.activeCheckBox.Checked = true;
      this.patientsTable?.Rows.Clear();
    }

    /// <summary>
    /// Only the id cell of a bound row is reformatted: 42 becomes "000042". The id turns red when
    /// the patient has an emergency-table record, because em_patient_id is -1 only when the LEFT
    /// JOIN found none.
    /// </summary>
    private void patientsDataGridView_CellFormatting(
      object sender,
      DataGridViewCellFormattingEventArgs e)
    {
      if (e.RowIndex < 0)
        return;
      DataRowView dataRowView = this.patientsDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;
      if (dataRowView == null || e.ColumnIndex != this.idTextBoxColumn.Index)
        return;
      e.Value = ((int) dataRowView["id"]).ToString().PadLeft(6, '0');
      if ((int) dataRowView["em_patient_id"] == -1)
        return;
      e.CellStyle.ForeColor = Color.Red;
    }

    /// <summary>
    /// Selecting the row under the pointer first makes the context menu, and PatientId, act on the
    /// clicked row and not on the earlier selection. Header clicks (row -1) are ignored.
    /// </summary>
    private void patientsDataGridView_CellMouseClick(
      object sender,
      DataGridViewCellMouseEventArgs e)
    {
      if (e.RowIndex == -1)
        return;
      this.patientsDataGridView.Rows[e.RowIndex].Selected = true;
      if (!(this.patientsDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView) || e.Button != MouseButtons.Right)
        return;
      this.patientContextMenuStrip.Show(Cursor.Position);
    }

    /// <summary>
    /// Goes through acceptButton_Click, so the dialog only closes when a row is selected.
    /// </summary>
    private void patientsDataGridView_CellMouseDoubleClick(
      object sender,
      DataGridViewCellMouseEventArgs e)
    {
      this.acceptButton_Click(sender, (EventArgs) e);
    }

    /// <summary>
    /// Owner-draws two columns and marks them Handled so the grid skips its default painting. The
    /// gender int becomes "M" for 1, "F" for 2, and blank for anything else.
    /// </summary>
    private void patientsDataGridView_CellPainting(
      object sender,
      DataGridViewCellPaintingEventArgs e)
    {
      if (e.RowIndex == -1)
        return;
      DataRowView dataRowView = this.patientsDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;
      if (dataRowView == null)
        return;
      if (e.ColumnIndex == this.genderTextBoxColumn.Index)
      {
        int gender = (int) dataRowView["gender"];
        e.PaintBackground(e.ClipBounds, (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected);
        string text;
        switch (gender)
        {
          case 1:
            text = "M";
            break;
          case 2:
            text = "F";
            break;
          default:
            text = "";
            break;
        }
        if (text.Length > 0)
          TextRenderer.DrawText(e.Graphics, text, this.patientsDataGridView.Font, e.CellBounds, ThemeManager.InkSoft, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        e.Handled = true;
      }
      // A gender cell never matches this index, so after the block above it returns here.
      if (e.ColumnIndex != this.ssnTextBoxColumn.Index)
        return;
      e.PaintBackground(e.ClipBounds, (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected);
      // A 10×10 dot at the left of the SSN cell is Petrol when cov_check has a value and Ember
      // when it is NULL. With the 26-pixel row height, its top is at Top + 13 − 5 = Top + 8, which
      // centres it.
      using (SolidBrush brush = new SolidBrush(dataRowView["cov_check"] != DBNull.Value ? ThemeManager.Petrol : ThemeManager.Ember))
      {
        // The Graphics object is shared with the rest of the grid's painting, so the smoothing
        // mode is restored after the anti-aliased dot.
        SmoothingMode smoothingMode = e.Graphics.SmoothingMode;
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        e.Graphics.FillEllipse((Brush) brush, new Rectangle(e.CellBounds.Left + 4, e.CellBounds.Top + e.CellBounds.Height / 2 - 5, 10, 10));
        e.Graphics.SmoothingMode = smoothingMode;
      }
      Color color = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected ? SystemColors.HighlightText : ThemeManager.Ink;
      // The text starts 20 pixels in, past the 4-pixel margin and the 10-pixel dot.
      TextRenderer.DrawText(e.Graphics, (string) dataRowView["ssn"], this.patientsDataGridView.Font, Rectangle.FromLTRB(e.CellBounds.Left + 20, e.CellBounds.Top, e.CellBounds.Right, e.CellBounds.Bottom), color, TextFormatFlags.VerticalCenter);
      e.Handled = true;
    }

    /// <summary>
    /// Each selection change starts a new detail load without waiting for it. The accept button is
    /// enabled only while a row is selected.
    /// </summary>
    private void patientsDataGridView_SelectionChanged(object sender, EventArgs e)
    {
      if (this.patientsDataGridView.SelectedRows.Count > 0)
      {
        DataRowView dataRowView = this.patientsDataGridView.SelectedRows[0].DataBoundItem as DataRowView;
        if (dataRowView != null)
        {
          int patientId = (int) dataRowView["id"];
          this.ShowPatientInformation(patientId);
        }
      }
      this.acceptButton.Enabled = this.patientsDataGridView.SelectedRows.Count > 0;
    }

    /// <summary>
    /// Writes one communication log row for the logged-in user. The description is cut to at most
    /// byte.MaxValue characters, so a 300-character text keeps its first 255. The full text still
    /// goes into content.
    /// </summary>
    private void CreateCommunicationForPatient(
      int patientId,
      string type,
      string description,
      string content)
    {
      description = description.Length > byte.MaxValue ? description.Substring(0, byte.MaxValue) : description;
      using (MySqlConnection connection = Database.Connection)
      {
        using (MySqlCommand command = connection.CreateCommand())
        {
          command.CommandText = "INSERT INTO communication (user_id, patient_id, type, description, content, meta, date_added) VALUES (?userId, ?patientId, ?type, ?description, ?content, '', NOW())";
          command.Parameters.Add("?userId", MySqlDbType.Int32).Value = Program.User.Id;
          command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
          command.Parameters.Add("?type", MySqlDbType.VarChar).Value = type;
          command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
          command.Parameters.Add("?content", MySqlDbType.Text).Value = content;
          command.ExecuteNonQuery();
        }
      }
    }

    /// <summary>
    /// Re-reads the mobile number from the database and not from the panel label. With no number
    /// (null or DBNull) no dialog opens.
    /// </summary>
    private void SendSms(int patientId)
    {
      using (MySqlConnection connection = Database.Connection)
      {
        using (MySqlCommand command = connection.CreateCommand())
        {
          command.CommandText = "SELECT `mobile_number` FROM `patients` WHERE `id` = ?patientId";
          command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
          object mobileNumber = command.ExecuteScalar();
          if (mobileNumber == null || mobileNumber == DBNull.Value)
            return;
          using (DialogSms dialogSms = new DialogSms())
          {
            dialogSms.Number = (string) mobileNumber;
            // The text is sent and logged only when the dialog is confirmed and the message is not
            // blank. The entry is recorded after Send returns true.
            if (dialogSms.ShowDialog(this) == DialogResult.OK && !string.IsNullOrWhiteSpace(dialogSms.Message))
            {
              // The message is stored both as the description, truncated, and as the full content.
              if (Communication.Sms.Send(dialogSms.Number, dialogSms.Message))
                this.CreateCommunicationForPatient(patientId, "sms", dialogSms.Message, dialogSms.Message);
            }
          }
        }
      }
    }

    /// <summary>
    /// The e-mail dialog gets only the patient id; nothing is logged from here.
    /// </summary>
    private void SendEmail(int patientId)
    {
      using (FormEmail formEmail = new FormEmail())
      {
        formEmail.PatientId = patientId;
        formEmail.ShowDialog(this);
      }
    }

    /// <summary>
    /// Refreshes one grid row in place after the details dialog may have changed the patient. A row
    /// with id 0 is skipped. The phone uses phone_number and falls back to mobile_number when it is
    /// blank, as the search query does. em_patient_id is not re-read, so the red id marking stays
    /// as it was.
    /// </summary>
    private void ReloadPatientDataRow(DataRowView dataRowView)
    {
      int id = (int) dataRowView["id"];
      if (id == 0)
        return;
      using (MySqlConnection connection = Database.Connection)
      {
        using (MySqlCommand command = connection.CreateCommand())
        {
          command.CommandText = "SELECT p.`active`, u.`name` AS `user`, p.`last_name`, p.`first_name`, p.`gender`, p.`address_line1`, p.`postal_code`, p.`city`, p.`phone_number`, p.`mobile_number`, p.`ssn`, p.`date_of_birth`, p.`cov_check` FROM `patients` p JOIN `users` u ON u.`id` = p.`user_id` WHERE p.`id` = ?patientId";
          command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = id;
          using (MySqlDataReader reader = command.ExecuteReader())
          {
            if (reader.Read())
            {
              string phone = (string) reader["phone_number"];
              if (string.IsNullOrWhiteSpace(phone))
                phone = (string) reader["mobile_number"];
              // BeginEdit/EndEdit commit the field changes as one edit, so the grid gets a single
              // update and not one per field.
              dataRowView.BeginEdit();
              dataRowView["active"] = (bool) reader["active"];
              dataRowView["user"] = (string) reader["user"];
              dataRowView["last_name"] = (string) reader["last_name"];
              dataRowView["name"] = (string) reader["first_name"];
              dataRowView["gender"] = (int) reader["gender"];
              dataRowView["address_line1"] = (string) reader["address_line1"];
              dataRowView["postal_code"] = (string) reader["postal_code"];
              dataRowView["city"] = (string) reader["city"];
              dataRowView["phone"] = phone;
              dataRowView["ssn"] = (string) reader["ssn"];
              dataRowView["date_of_birth"] = (DateTime) reader["date_of_birth"];
              // Assigned without a cast so that a NULL coverage check stays DBNull and
              // CellPainting keeps drawing the Ember dot.
              dataRowView["cov_check"] = reader["cov_check"];
              dataRowView.EndEdit();
            }
          }
        }
      }
    }

    /// <summary>
    /// The row is reloaded whatever the details dialog returns. InvalidateRow then repaints the
    /// owner-drawn gender and SSN cells with the new values.
    /// </summary>
    private void patientDetailsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this.patientsDataGridView.SelectedRows.Count <= 0)
        return;
      DataRowView dataRowView = this.patientsDataGridView.SelectedRows[0].DataBoundItem as DataRowView;
      if (dataRowView == null)
        return;
      using (DialogPatient dialogPatient = new DialogPatient())
      {
        dialogPatient.PatientId = (int) dataRowView["id"];
        dialogPatient.ShowDialog(this);
        this.ReloadPatientDataRow(dataRowView);
        this.patientsDataGridView.InvalidateRow(this.patientsDataGridView.SelectedRows[0].Index);
      }
    }

    private void patientEmailLabel_LinkClicked(
      object sender,
      LinkLabelLinkClickedEventArgs e)
    {
      this.SendEmail(this.PatientId);
    }

    private void patientMobileLabel_LinkClicked(
      object sender,
      LinkLabelLinkClickedEventArgs e)
    {
      this.SendSms(this.PatientId);
    }

    /// <summary>
    /// Adds a just-created patient to the current grid without running a new search. The values are
    /// given in CreatePatientsTable column order, and em_patient_id is -1, so the new row is not
    /// marked red.
    /// </summary>
    private void AddPatientToTable(int patientId)
    {
      this.CreatePatientsTable();
      using (MySqlConnection connection = Database.Connection)
      {
        using (MySqlCommand command = connection.CreateCommand())
        {
          command.CommandText = "SELECT p.`active`, u.`name` AS `user`, p.`last_name`, p.`first_name`, p.`gender`, p.`address_line1`, p.`postal_code`, p.`city`, p.`phone_number`, p.`mobile_number`, p.`ssn`, p.`date_of_birth`, p.`cov_check` FROM `patients` p JOIN `users` u ON u.`id` = p.`user_id` WHERE p.`id` = ?patientId";
          command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
          using (MySqlDataReader reader = command.ExecuteReader())
          {
            if (reader.Read())
            {
              string phone = (string) reader["phone_number"];
              if (string.IsNullOrWhiteSpace(phone))
                phone = (string) reader["mobile_number"];
              this.patientsTable.Rows.Add(patientId, (bool) reader["active"], (string) reader["user"], (string) reader["last_name"], (string) reader["first_name"], (int) reader["gender"], (string) reader["address_line1"], (string) reader["postal_code"], (string) reader["city"], phone, (string) reader["ssn"], (DateTime) reader["date_of_birth"], reader["cov_check"], -1);
            }
          }
        }
      }
      // The binding source is reattached only if it points elsewhere. Reassigning the same table
      // would reset the grid's position.
      if (this.patientsBindingSource.DataSource == this.patientsTable)
        return;
      this.patientsBindingSource.DataSource = this.patientsTable;
    }

    /// <summary>
    /// Only a dialog closed with OK adds a row. Cancel leaves the grid unchanged.
    /// </summary>
    private void newPatientButton_Click(object sender, EventArgs e)
    {
      using (DialogPatientNew dialogPatientNew = new DialogPatientNew())
      {
        if (dialogPatientNew.ShowDialog(this) != DialogResult.OK)
          return;
        this.AddPatientToTable(dialogPatientNew.PatientId);
      }
    }

    /// <summary>
    /// Setting DialogResult closes the modal dialog; the caller then reads PatientId. It does
    /// nothing without a selection.
    /// </summary>
    private void acceptButton_Click(object sender, EventArgs e)
    {
      if (this.patientsDataGridView.SelectedRows.Count <= 0)
        return;
      this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// The patient count loads asynchronously once the form is loaded. If the query fails, the
    /// label is blanked and no error is shown.
    /// </summary>
    private async void DialogPatientSearch_Load(object sender, EventArgs e)
    {
      try
      {
        await this.GetTotalPatients();
      }
      catch (Exception)
      {
        this.patientCountLabel.Text = "";
      }
    }

    /// <summary>
    /// Releases the designer container and its components, then lets the base form dispose the
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: it builds the controls, binds the grid to patientsBindingSource with
    /// generated columns off, and wires every event handler in this class. It sets FixedDialog and
    /// MaximizeBox false, which the constructor then overrides.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (DialogPatientSearch));
      DataGridViewCellStyle gridViewCellStyle1 = new DataGridViewCellStyle();
      DataGridViewCellStyle gridViewCellStyle2 = new DataGridViewCellStyle();
      DataGridViewCellStyle gridViewCellStyle3 = new DataGridViewCellStyle();
      DataGridViewCellStyle gridViewCellStyle4 = new DataGridViewCellStyle();
      DataGridViewCellStyle gridViewCellStyle5 = new DataGridViewCellStyle();
      this.iconsImageList = new ImageList(this.components);
      this.nameTextBox = new TextBox();
      this.patientContextMenuStrip = new ContextMenuStrip(this.components);
      this.patientDetailsToolStripMenuItem = new ToolStripMenuItem();
      this.patientsDataGridView = new DataGridView();
      this.idTextBoxColumn = new DataGridViewTextBoxColumn();
      this.activeTextBoxColumn = new DataGridViewCheckBoxColumn();
      this.userTextBoxColumn = new DataGridViewTextBoxColumn();
      this.lastNameTextBoxColumn = new DataGridViewTextBoxColumn();
      this.nameTextBoxColumn = new DataGridViewTextBoxColumn();
      this.genderTextBoxColumn = new DataGridViewTextBoxColumn();
      this.addressTextBoxColumn = new DataGridViewTextBoxColumn();
      this.postalCodeTextBoxColumn = new DataGridViewTextBoxColumn();
      this.locationTextBoxColumn = new DataGridViewTextBoxColumn();
      this.phoneTextBoxColumn = new DataGridViewTextBoxColumn();
      this.ssnTextBoxColumn = new DataGridViewTextBoxColumn();
      this.birthDateTextBoxColumn = new DataGridViewTextBoxColumn();
      this.em_patient_id = new DataGridViewTextBoxColumn();
      this.patientsBindingSource = new BindingSource(this.components);
      this.patientCountLabel = new Label();
      this.activeCheckBox = new CheckBox();
      this.newPatientButton = new SlButton();
      this.acceptButton = new SlButton();
      this.cancelButton = new SlButton();
      this.searchCriteriaGroupBox = new GroupBox();
      this.searchPictureBox = new PictureBox();
      this.birthDateTimePicker = new DateTimePicker();
      this.ssnLabel = new Label();
      this.ssnTextBox = new TextBox();
      this.resetButton = new SlButton();
      this.searchButton = new SlButton();
      this.addressLabel = new Label();
      this.addressTextBox = new TextBox();
      this.birthDateLabel = new Label();
      this.nameLabel = new Label();
      this.patientInfoGroupBox = new GroupBox();
      this.phoneLabel = new Label();
      this.phoneMobileLabel = new LinkLabel();
      this.phoneMobileCaptionLabel = new Label();
      this.phoneCaptionLabel = new Label();
      this.emailLabel = new LinkLabel();
      this.emailCaptionLabel = new Label();
      this.nextAppointmentLabel = new Label();
      this.lastAppointmentLabel = new Label();
      this.userLabel = new Label();
      this.patientNameLabel = new Label();
      this.userCaptionLabel = new Label();
      this.nameCaptionLabel = new Label();
      this.nextAppointmentCaptionLabel = new Label();
      this.lastAppointmentCaptionLabel = new Label();
      this.photoPictureBox = new PictureBox();
      this.patientContextMenuStrip.SuspendLayout();
      ((ISupportInitialize) this.patientsDataGridView).BeginInit();
      ((ISupportInitialize) this.patientsBindingSource).BeginInit();
      this.searchCriteriaGroupBox.SuspendLayout();
      ((ISupportInitialize) this.searchPictureBox).BeginInit();
      this.patientInfoGroupBox.SuspendLayout();
      ((ISupportInitialize) this.photoPictureBox).BeginInit();
      this.SuspendLayout();
      this.iconsImageList.ImageStream = (ImageListStreamer) componentResourceManager.GetObject("iconsImageList.ImageStream");
      this.iconsImageList.TransparentColor = Color.Transparent;
      this.iconsImageList.Images.SetKeyName(0, "user.png");
      this.iconsImageList.Images.SetKeyName(1, "gender_male.png");
      this.iconsImageList.Images.SetKeyName(2, "gender_female.png");
      componentResourceManager.ApplyResources(this.nameTextBox, "nameTextBox");
      this.nameTextBox.Name = "nameTextBox";
      componentResourceManager.ApplyResources(this.patientContextMenuStrip, "patientContextMenuStrip");
      this.patientContextMenuStrip.ImageScalingSize = new Size(20, 20);
      this.patientContextMenuStrip.Items.AddRange(new ToolStripItem[1]{ (ToolStripItem) this.patientDetailsToolStripMenuItem });
      this.patientContextMenuStrip.Name = "mnuPatient";
      componentResourceManager.ApplyResources(this.patientDetailsToolStripMenuItem, "patientDetailsToolStripMenuItem");
      this.patientDetailsToolStripMenuItem.Name = "patientDetailsToolStripMenuItem";
      this.patientDetailsToolStripMenuItem.Click += new EventHandler(this.patientDetailsToolStripMenuItem_Click);
      componentResourceManager.ApplyResources(this.patientsDataGridView, "patientsDataGridView");
      this.patientsDataGridView.AllowUserToAddRows = false;
      this.patientsDataGridView.AllowUserToResizeRows = false;
      gridViewCellStyle1.BackColor = Color.FromArgb(240, 240, 240);
      this.patientsDataGridView.AlternatingRowsDefaultCellStyle = gridViewCellStyle1;
      this.patientsDataGridView.AutoGenerateColumns = false;
      this.patientsDataGridView.BorderStyle = BorderStyle.Fixed3D;
      this.patientsDataGridView.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
      this.patientsDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      this.patientsDataGridView.Columns.AddRange((DataGridViewColumn) this.idTextBoxColumn, (DataGridViewColumn) this.activeTextBoxColumn, (DataGridViewColumn) this.userTextBoxColumn, (DataGridViewColumn) this.lastNameTextBoxColumn, (DataGridViewColumn) this.nameTextBoxColumn, (DataGridViewColumn) this.genderTextBoxColumn, (DataGridViewColumn) this.addressTextBoxColumn, (DataGridViewColumn) this.postalCodeTextBoxColumn, (DataGridViewColumn) this.locationTextBoxColumn, (DataGridViewColumn) this.phoneTextBoxColumn, (DataGridViewColumn) this.ssnTextBoxColumn, (DataGridViewColumn) this.birthDateTextBoxColumn, (DataGridViewColumn) this.em_patient_id);
      this.patientsDataGridView.DataSource = this.patientsBindingSource;
      this.patientsDataGridView.EnableHeadersVisualStyles = false;
      this.patientsDataGridView.MultiSelect = false;
      this.patientsDataGridView.Name = "patientsDataGridView";
      this.patientsDataGridView.ReadOnly = true;
      this.patientsDataGridView.RowHeadersVisible = false;
      this.patientsDataGridView.RowTemplate.DefaultCellStyle.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.patientsDataGridView.RowTemplate.Height = 26;
      this.patientsDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      this.patientsDataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.patientsDataGridView_CellFormatting);
      this.patientsDataGridView.CellMouseClick += new DataGridViewCellMouseEventHandler(this.patientsDataGridView_CellMouseClick);
      this.patientsDataGridView.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.patientsDataGridView_CellMouseDoubleClick);
      this.patientsDataGridView.CellPainting += new DataGridViewCellPaintingEventHandler(this.patientsDataGridView_CellPainting);
      this.patientsDataGridView.SelectionChanged += new EventHandler(this.patientsDataGridView_SelectionChanged);
      this.idTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
      this.idTextBoxColumn.DataPropertyName = "id";
      gridViewCellStyle2.Font = new Font("Consolas", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.idTextBoxColumn.DefaultCellStyle = gridViewCellStyle2;
      componentResourceManager.ApplyResources(this.idTextBoxColumn, "idTextBoxColumn");
      this.idTextBoxColumn.Name = "idTextBoxColumn";
      this.idTextBoxColumn.ReadOnly = true;
      this.idTextBoxColumn.Resizable = DataGridViewTriState.False;
      this.activeTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
      this.activeTextBoxColumn.DataPropertyName = "active";
      componentResourceManager.ApplyResources(this.activeTextBoxColumn, "activeTextBoxColumn");
      this.activeTextBoxColumn.Name = "activeTextBoxColumn";
      this.activeTextBoxColumn.ReadOnly = true;
      this.activeTextBoxColumn.Resizable = DataGridViewTriState.False;
      this.userTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      this.userTextBoxColumn.DataPropertyName = "user";
      componentResourceManager.ApplyResources(this.userTextBoxColumn, "userTextBoxColumn");
      this.userTextBoxColumn.Name = "userTextBoxColumn";
      this.userTextBoxColumn.ReadOnly = true;
      this.lastNameTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      this.lastNameTextBoxColumn.DataPropertyName = "last_name";
      componentResourceManager.ApplyResources(this.lastNameTextBoxColumn, "lastNameTextBoxColumn");
      this.lastNameTextBoxColumn.Name = "lastNameTextBoxColumn";
      this.lastNameTextBoxColumn.ReadOnly = true;
      this.nameTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      this.nameTextBoxColumn.DataPropertyName = "name";
      this.nameTextBoxColumn.FillWeight = 140f;
      componentResourceManager.ApplyResources(this.nameTextBoxColumn, "nameTextBoxColumn");
      this.nameTextBoxColumn.Name = "nameTextBoxColumn";
      this.nameTextBoxColumn.ReadOnly = true;
      this.genderTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
      this.genderTextBoxColumn.DataPropertyName = "gender";
      gridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
      this.genderTextBoxColumn.DefaultCellStyle = gridViewCellStyle3;
      componentResourceManager.ApplyResources(this.genderTextBoxColumn, "genderTextBoxColumn");
      this.genderTextBoxColumn.Name = "genderTextBoxColumn";
      this.genderTextBoxColumn.ReadOnly = true;
      this.genderTextBoxColumn.Resizable = DataGridViewTriState.False;
      this.addressTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      this.addressTextBoxColumn.DataPropertyName = "address_line1";
      componentResourceManager.ApplyResources(this.addressTextBoxColumn, "addressTextBoxColumn");
      this.addressTextBoxColumn.Name = "addressTextBoxColumn";
      this.addressTextBoxColumn.ReadOnly = true;
      this.postalCodeTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      this.postalCodeTextBoxColumn.DataPropertyName = "postal_code";
      gridViewCellStyle4.Font = new Font("Consolas", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.postalCodeTextBoxColumn.DefaultCellStyle = gridViewCellStyle4;
      this.postalCodeTextBoxColumn.FillWeight = 90f;
      componentResourceManager.ApplyResources(this.postalCodeTextBoxColumn, "postalCodeTextBoxColumn");
      this.postalCodeTextBoxColumn.Name = "postalCodeTextBoxColumn";
      this.postalCodeTextBoxColumn.ReadOnly = true;
      this.locationTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      this.locationTextBoxColumn.DataPropertyName = "city";
      this.locationTextBoxColumn.FillWeight = 140f;
      componentResourceManager.ApplyResources(this.locationTextBoxColumn, "locationTextBoxColumn");
      this.locationTextBoxColumn.Name = "locationTextBoxColumn";
      this.locationTextBoxColumn.ReadOnly = true;
      this.phoneTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      this.phoneTextBoxColumn.DataPropertyName = "phone";
      componentResourceManager.ApplyResources(this.phoneTextBoxColumn, "phoneTextBoxColumn");
      this.phoneTextBoxColumn.Name = "phoneTextBoxColumn";
      this.phoneTextBoxColumn.ReadOnly = true;
      this.ssnTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      this.ssnTextBoxColumn.DataPropertyName = "ssn";
      gridViewCellStyle5.Font = new Font("Consolas", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.ssnTextBoxColumn.DefaultCellStyle = gridViewCellStyle5;
      componentResourceManager.ApplyResources(this.ssnTextBoxColumn, "ssnTextBoxColumn");
      this.ssnTextBoxColumn.Name = "ssnTextBoxColumn";
      this.ssnTextBoxColumn.ReadOnly = true;
      this.birthDateTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      this.birthDateTextBoxColumn.DataPropertyName = "date_of_birth";
      this.birthDateTextBoxColumn.FillWeight = 90f;
      componentResourceManager.ApplyResources(this.birthDateTextBoxColumn, "birthDateTextBoxColumn");
      this.birthDateTextBoxColumn.Name = "birthDateTextBoxColumn";
      this.birthDateTextBoxColumn.ReadOnly = true;
      this.em_patient_id.DataPropertyName = "em_patient_id";
      componentResourceManager.ApplyResources(this.em_patient_id, "em_patient_id");
      this.em_patient_id.Name = "em_patient_id";
      this.em_patient_id.ReadOnly = true;
      componentResourceManager.ApplyResources(this.patientCountLabel, "patientCountLabel");
      this.patientCountLabel.ForeColor = SystemColors.ControlDarkDark;
      this.patientCountLabel.Name = "patientCountLabel";
      componentResourceManager.ApplyResources(this.activeCheckBox, "activeCheckBox");
      this.activeCheckBox.Checked = true;
      this.activeCheckBox.CheckState = CheckState.Checked;
      this.activeCheckBox.Name = "activeCheckBox";
      this.activeCheckBox.UseVisualStyleBackColor = true;
      componentResourceManager.ApplyResources(this.newPatientButton, "newPatientButton");
      this.newPatientButton.DialogResult = DialogResult.None;
      this.newPatientButton.Image = (Image) null;
      this.newPatientButton.Name = "newPatientButton";
      this.newPatientButton.Style = SlButtonStyle.Default;
      this.newPatientButton.Click += new EventHandler(this.newPatientButton_Click);
      componentResourceManager.ApplyResources(this.acceptButton, "acceptButton");
      this.acceptButton.DialogResult = DialogResult.None;
      this.acceptButton.Image = (Image) null;
      this.acceptButton.Name = "acceptButton";
      this.acceptButton.Style = SlButtonStyle.Primary;
      this.acceptButton.Click += new EventHandler(this.acceptButton_Click);
      componentResourceManager.ApplyResources(this.cancelButton, "cancelButton");
      this.cancelButton.DialogResult = DialogResult.Cancel;
      this.cancelButton.Image = (Image) null;
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Style = SlButtonStyle.Default;
      componentResourceManager.ApplyResources(this.searchCriteriaGroupBox, "searchCriteriaGroupBox");
      this.searchCriteriaGroupBox.Controls.Add((Control) this.searchPictureBox);
      this.searchCriteriaGroupBox.Controls.Add((Control) this.birthDateTimePicker);
      this.searchCriteriaGroupBox.Controls.Add((Control) this.ssnLabel);
      this.searchCriteriaGroupBox.Controls.Add((Control) this.ssnTextBox);
      this.searchCriteriaGroupBox.Controls.Add((Control) this.resetButton);
      this.searchCriteriaGroupBox.Controls.Add((Control) this.searchButton);
      this.searchCriteriaGroupBox.Controls.Add((Control) this.addressLabel);
      this.searchCriteriaGroupBox.Controls.Add((Control) this.addressTextBox);
      this.searchCriteriaGroupBox.Controls.Add((Control) this.birthDateLabel);
      this.searchCriteriaGroupBox.Controls.Add((Control) this.activeCheckBox);
      this.searchCriteriaGroupBox.Controls.Add((Control) this.nameLabel);
      this.searchCriteriaGroupBox.Controls.Add((Control) this.nameTextBox);
      this.searchCriteriaGroupBox.Controls.Add((Control) this.patientCountLabel);
      this.searchCriteriaGroupBox.Name = "searchCriteriaGroupBox";
      this.searchCriteriaGroupBox.TabStop = false;
      componentResourceManager.ApplyResources(this.searchPictureBox, "searchPictureBox");
      this.searchPictureBox.Name = "searchPictureBox";
      this.searchPictureBox.TabStop = false;
      componentResourceManager.ApplyResources(this.birthDateTimePicker, "birthDateTimePicker");
      this.birthDateTimePicker.Checked = false;
      this.birthDateTimePicker.Format = DateTimePickerFormat.Short;
      this.birthDateTimePicker.Name = "birthDateTimePicker";
      this.birthDateTimePicker.ShowCheckBox = true;
      componentResourceManager.ApplyResources(this.ssnLabel, "ssnLabel");
      this.ssnLabel.Name = "ssnLabel";
      componentResourceManager.ApplyResources(this.ssnTextBox, "ssnTextBox");
      this.ssnTextBox.Name = "ssnTextBox";
      componentResourceManager.ApplyResources(this.resetButton, "resetButton");
      this.resetButton.DialogResult = DialogResult.None;
      this.resetButton.Image = (Image) null;
      this.resetButton.Name = "resetButton";
      this.resetButton.Style = SlButtonStyle.Default;
      this.resetButton.Click += new EventHandler(this.resetButton_Click);
      componentResourceManager.ApplyResources(this.searchButton, "searchButton");
      this.searchButton.DialogResult = DialogResult.None;
      this.searchButton.Image = (Image) null;
      this.searchButton.Name = "searchButton";
      this.searchButton.Style = SlButtonStyle.Primary;
      this.searchButton.Click += new EventHandler(this.searchButton_Click);
      componentResourceManager.ApplyResources(this.addressLabel, "addressLabel");
      this.addressLabel.Name = "addressLabel";
      componentResourceManager.ApplyResources(this.addressTextBox, "addressTextBox");
      this.addressTextBox.Name = "addressTextBox";
      componentResourceManager.ApplyResources(this.birthDateLabel, "birthDateLabel");
      this.birthDateLabel.Name = "birthDateLabel";
      componentResourceManager.ApplyResources(this.nameLabel, "nameLabel");
      this.nameLabel.Name = "nameLabel";
      componentResourceManager.ApplyResources(this.patientInfoGroupBox, "patientInfoGroupBox");
      this.patientInfoGroupBox.Controls.Add((Control) this.phoneLabel);
      this.patientInfoGroupBox.Controls.Add((Control) this.phoneMobileLabel);
      this.patientInfoGroupBox.Controls.Add((Control) this.phoneMobileCaptionLabel);
      this.patientInfoGroupBox.Controls.Add((Control) this.phoneCaptionLabel);
      this.patientInfoGroupBox.Controls.Add((Control) this.emailLabel);
      this.patientInfoGroupBox.Controls.Add((Control) this.emailCaptionLabel);
      this.patientInfoGroupBox.Controls.Add((Control) this.nextAppointmentLabel);
      this.patientInfoGroupBox.Controls.Add((Control) this.lastAppointmentLabel);
      this.patientInfoGroupBox.Controls.Add((Control) this.userLabel);
      this.patientInfoGroupBox.Controls.Add((Control) this.patientNameLabel);
      this.patientInfoGroupBox.Controls.Add((Control) this.userCaptionLabel);
      this.patientInfoGroupBox.Controls.Add((Control) this.nameCaptionLabel);
      this.patientInfoGroupBox.Controls.Add((Control) this.nextAppointmentCaptionLabel);
      this.patientInfoGroupBox.Controls.Add((Control) this.lastAppointmentCaptionLabel);
      this.patientInfoGroupBox.Controls.Add((Control) this.photoPictureBox);
      this.patientInfoGroupBox.Name = "patientInfoGroupBox";
      this.patientInfoGroupBox.TabStop = false;
      componentResourceManager.ApplyResources(this.phoneLabel, "phoneLabel");
      this.phoneLabel.Name = "phoneLabel";
      componentResourceManager.ApplyResources(this.phoneMobileLabel, "phoneMobileLabel");
      this.phoneMobileLabel.Name = "phoneMobileLabel";
      this.phoneMobileLabel.TabStop = true;
      this.phoneMobileLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.patientMobileLabel_LinkClicked);
      componentResourceManager.ApplyResources(this.phoneMobileCaptionLabel, "phoneMobileCaptionLabel");
      this.phoneMobileCaptionLabel.Name = "phoneMobileCaptionLabel";
      componentResourceManager.ApplyResources(this.phoneCaptionLabel, "phoneCaptionLabel");
      this.phoneCaptionLabel.Name = "phoneCaptionLabel";
      componentResourceManager.ApplyResources(this.emailLabel, "emailLabel");
      this.emailLabel.Name = "emailLabel";
      this.emailLabel.TabStop = true;
      this.emailLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.patientEmailLabel_LinkClicked);
      componentResourceManager.ApplyResources(this.emailCaptionLabel, "emailCaptionLabel");
      this.emailCaptionLabel.Name = "emailCaptionLabel";
      componentResourceManager.ApplyResources(this.nextAppointmentLabel, "nextAppointmentLabel");
      this.nextAppointmentLabel.Name = "nextAppointmentLabel";
      componentResourceManager.ApplyResources(this.lastAppointmentLabel, "lastAppointmentLabel");
      this.lastAppointmentLabel.Name = "lastAppointmentLabel";
      componentResourceManager.ApplyResources(this.userLabel, "userLabel");
      this.userLabel.Name = "userLabel";
      componentResourceManager.ApplyResources(this.patientNameLabel, "patientNameLabel");
      this.patientNameLabel.Name = "patientNameLabel";
      componentResourceManager.ApplyResources(this.userCaptionLabel, "userCaptionLabel");
      this.userCaptionLabel.Name = "userCaptionLabel";
      componentResourceManager.ApplyResources(this.nameCaptionLabel, "nameCaptionLabel");
      this.nameCaptionLabel.Name = "nameCaptionLabel";
      componentResourceManager.ApplyResources(this.nextAppointmentCaptionLabel, "nextAppointmentCaptionLabel");
      this.nextAppointmentCaptionLabel.Name = "nextAppointmentCaptionLabel";
      componentResourceManager.ApplyResources(this.lastAppointmentCaptionLabel, "lastAppointmentCaptionLabel");
      this.lastAppointmentCaptionLabel.Name = "lastAppointmentCaptionLabel";
      componentResourceManager.ApplyResources(this.photoPictureBox, "photoPictureBox");
      this.photoPictureBox.BackColor = SystemColors.ControlDark;
      this.photoPictureBox.BorderStyle = BorderStyle.FixedSingle;
      this.photoPictureBox.Name = "photoPictureBox";
      this.photoPictureBox.TabStop = false;
      this.AcceptButton = (IButtonControl) this.searchButton;
      componentResourceManager.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.None;
      this.Controls.Add((Control) this.patientInfoGroupBox);
      this.Controls.Add((Control) this.searchCriteriaGroupBox);
      this.Controls.Add((Control) this.cancelButton);
      this.Controls.Add((Control) this.acceptButton);
      this.Controls.Add((Control) this.newPatientButton);
      this.Controls.Add((Control) this.patientsDataGridView);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DialogPatientSearch";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Load += new EventHandler(this.DialogPatientSearch_Load);
      this.patientContextMenuStrip.ResumeLayout(false);
      ((ISupportInitialize) this.patientsDataGridView).EndInit();
      ((ISupportInitialize) this.patientsBindingSource).EndInit();
      this.searchCriteriaGroupBox.ResumeLayout(false);
      this.searchCriteriaGroupBox.PerformLayout();
      ((ISupportInitialize) this.searchPictureBox).EndInit();
      this.patientInfoGroupBox.ResumeLayout(false);
      ((ISupportInitialize) this.photoPictureBox).EndInit();
      this.ResumeLayout(false);
    }
  }
}
