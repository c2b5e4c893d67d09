/*
 * Edits a recall: a category chosen from the appointment_categories table, an interval in months,
 * a next-recall date and email/SMS reminder flags. The constructor loads the categories into the
 * combo box and preselects the row flagged default. Callers then push values through the
 * properties, show the dialog and read the properties back after OK. OK is set only after
 * acceptButton_Click passes its checks, because the button's own DialogResult is None.
 */
using Dalritor.Data;
using Dalritor.UI;
using System;
using System.Windows.Forms;

namespace Dalritor;

/// <summary>
/// Dialog for editing an appointment's recall settings.
/// </summary>
public class DialogRecall : FormBase
{
	private System.ComponentModel.IContainer components;
	private SlButton acceptButton;
	private SlButton cancelButton;
	private ComboBox appointmentCategoryComboBox;
	private Label appointmentCategoryLabel;
	private Label recallDateLabel;
	private TextBox intervalTextBox;
	private Label intervalLabel;
	private Label monthLabel;
	private Label reminderLabel;
	private CheckBox reminderEmailCheckBox;
	private CheckBox reminderSmsCheckBox;
	private DateTimePicker nextRecallDateTimePicker;

	/// <summary>
	/// Gets or sets appointment category id.
	/// </summary>
	public int AppointmentCategoryId
	{
		get
		{
			// Returns 0 when nothing is selected, for example if loading the categories failed.
			if (appointmentCategoryComboBox.SelectedItem is AppointmentCategory selectedCategory)
				return (selectedCategory.Id);
			else
				return (0);
		}
		set
		{
			// An id with no matching category leaves the current selection unchanged. Set it after
			// the constructor has filled the list.
			foreach (AppointmentCategory category in appointmentCategoryComboBox.Items)
			{
				if (category.Id == value)
				{
					appointmentCategoryComboBox.SelectedItem = category;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether appointment category is read-only.
	/// </summary>
	public bool AppointmentCategoryReadOnly
	{
		get => !appointmentCategoryComboBox.Enabled;
		set => appointmentCategoryComboBox.Enabled = !value;
	}

	/// <summary>
	/// Gets or sets recall interval.
	/// </summary>
	public int Interval
	{
		get
		{
			// Falls back to 6 when the text is empty, not a number or not positive.
			if (int.TryParse(intervalTextBox.Text, out int interval) && interval > 0)
				return (interval);
			else
				return (6);
		}
		set
		{
			// Zero or negative values are ignored, and the previous text stays.
			if (value > 0)
				intervalTextBox.Text = value.ToString();
		}
	}

	/// <summary>
	/// Gets or sets next recall date.
	/// </summary>
	public DateTime NextRecallDate
	{
		// Drops the time part so that acceptButton_Click can compare the date with DateTime.Today.
		get => nextRecallDateTimePicker.Value.Date;
		set => nextRecallDateTimePicker.Value = value;
	}

	/// <summary>
	/// Gets or sets a value indicating whether email reminders are enabled.
	/// </summary>
	public bool EmailReminders
	{
		get => reminderEmailCheckBox.Checked;
		set => reminderEmailCheckBox.Checked = value;
	}

	/// <summary>
	/// Gets or sets a value indicating whether sms reminders are enabled.
	/// </summary>
	public bool SmsReminders
	{
		get => reminderSmsCheckBox.Checked;
		set => reminderSmsCheckBox.Checked = value;
	}

	/// <summary>
	/// Creates new instance.
	/// </summary>
	public DialogRecall()
	{
		InitializeComponent();
		// Overrides the FixedDialog border set in InitializeComponent.
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimumSize = new System.Drawing.Size(480, 250);
		try
		{
			// The using block disposes the connection from Database.Connection once loading ends.
			using (var connection = Database.Connection)
			{
				using (var command = connection.CreateCommand())
				{
					command.CommandText = "SELECT `id`, `description`, `default` FROM `appointment_categories` ORDER BY `description`";
					using (var reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// The casts expect int, string and bool columns. Any failure ends
							// loading through the empty catch, keeping the categories already
							// added.
							var category = new AppointmentCategory((int)reader["id"], (string)reader["description"]);
							appointmentCategoryComboBox.Items.Add(category);
							// If several rows are flagged default, the last one read stays
							// selected.
							if ((bool)reader["default"])
								appointmentCategoryComboBox.SelectedItem = category;
						}
					}
				}
			}
		}
		catch (Exception) {}
	}

	/// <summary>
	/// Validates input.
	/// </summary>
	private void intervalTextBox_KeyPress(object sender, KeyPressEventArgs e)
	{
		if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
			e.Handled = true;
	}

	private void intervalTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// Cancelling keeps focus in the box. cancelButton has CausesValidation false, so Cancel
		// still closes the dialog.
		if (!int.TryParse(intervalTextBox.Text, out int interval) || interval <= 0)
			e.Cancel = true;
	}

	/// <summary>
	/// Submits data.
	/// </summary>
	private void acceptButton_Click(object sender, EventArgs e)
	{
		// Only the first failing check is reported, and the dialog stays open.
		if (!(appointmentCategoryComboBox.SelectedItem is AppointmentCategory))
		{
			Error(Strings.no_category_selected);
		}
		else if (!int.TryParse(intervalTextBox.Text, out int interval) || interval <= 0)
		{
			Error(Strings.invalid_recall_interval);
		}
		else if (NextRecallDate < DateTime.Today)
		{
			Error(Strings.date_must_be_in_the_future);
		}
		else
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogRecall));
		acceptButton = new SlButton();
		cancelButton = new SlButton();
		appointmentCategoryComboBox = new ComboBox();
		appointmentCategoryLabel = new Label();
		recallDateLabel = new Label();
		intervalTextBox = new TextBox();
		intervalLabel = new Label();
		monthLabel = new Label();
		reminderLabel = new Label();
		reminderEmailCheckBox = new CheckBox();
		reminderSmsCheckBox = new CheckBox();
		nextRecallDateTimePicker = new DateTimePicker();
		SuspendLayout();
		resources.ApplyResources(acceptButton, "acceptButton");
		acceptButton.DialogResult = System.Windows.Forms.DialogResult.None;
		acceptButton.Image = null;
		acceptButton.Name = "acceptButton";
		acceptButton.Style = SlButtonStyle.Primary;
		acceptButton.Click += acceptButton_Click;
		resources.ApplyResources(cancelButton, "cancelButton");
		cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cancelButton.CausesValidation = false;
		cancelButton.Image = null;
		cancelButton.Name = "cancelButton";
		cancelButton.Style = SlButtonStyle.Default;
		resources.ApplyResources(appointmentCategoryComboBox, "appointmentCategoryComboBox");
		appointmentCategoryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		appointmentCategoryComboBox.FormattingEnabled = true;
		appointmentCategoryComboBox.Name = "appointmentCategoryComboBox";
		resources.ApplyResources(appointmentCategoryLabel, "appointmentCategoryLabel");
		appointmentCategoryLabel.Name = "appointmentCategoryLabel";
		resources.ApplyResources(recallDateLabel, "recallDateLabel");
		recallDateLabel.Name = "recallDateLabel";
		resources.ApplyResources(intervalTextBox, "intervalTextBox");
		intervalTextBox.Name = "intervalTextBox";
		intervalTextBox.KeyPress += intervalTextBox_KeyPress;
		intervalTextBox.Validating += intervalTextBox_Validating;
		resources.ApplyResources(intervalLabel, "intervalLabel");
		intervalLabel.Name = "intervalLabel";
		resources.ApplyResources(monthLabel, "monthLabel");
		monthLabel.Name = "monthLabel";
		resources.ApplyResources(reminderLabel, "reminderLabel");
		reminderLabel.Name = "reminderLabel";
		resources.ApplyResources(reminderEmailCheckBox, "reminderEmailCheckBox");
		reminderEmailCheckBox.Checked = true;
		reminderEmailCheckBox.CheckState = CheckState.Checked;
		reminderEmailCheckBox.Name = "reminderEmailCheckBox";
		reminderEmailCheckBox.UseVisualStyleBackColor = true;
		resources.ApplyResources(reminderSmsCheckBox, "reminderSmsCheckBox");
		reminderSmsCheckBox.Checked = true;
		reminderSmsCheckBox.CheckState = CheckState.Checked;
		reminderSmsCheckBox.Name = "reminderSmsCheckBox";
		reminderSmsCheckBox.UseVisualStyleBackColor = true;
		resources.ApplyResources(nextRecallDateTimePicker, "nextRecallDateTimePicker");
		nextRecallDateTimePicker.Format = DateTimePickerFormat.Short;
		nextRecallDateTimePicker.Name = "nextRecallDateTimePicker";
		AcceptButton = acceptButton;
		resources.ApplyResources(this, "$this");
		AutoScaleMode = AutoScaleMode.None;
		CancelButton = cancelButton;
		Controls.Add(reminderEmailCheckBox);
		Controls.Add(reminderSmsCheckBox);
		Controls.Add(nextRecallDateTimePicker);
		Controls.Add(reminderLabel);
		Controls.Add(monthLabel);
		Controls.Add(intervalLabel);
		Controls.Add(intervalTextBox);
		Controls.Add(recallDateLabel);
		Controls.Add(appointmentCategoryLabel);
		Controls.Add(appointmentCategoryComboBox);
		Controls.Add(cancelButton);
		Controls.Add(acceptButton);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "DialogRecall";
		ShowIcon = false;
		ShowInTaskbar = false;
		ResumeLayout(false);
		PerformLayout();
	}

	/// <summary>
	/// Represents an appointment category.
	/// </summary>
	private class AppointmentCategory
	{
		/// <summary>
		/// The combo box shows each item through ToString, that is Description.
		/// </summary>
		public int Id { get; }
		public string Description { get; }

		public AppointmentCategory(int id, string description)
		{
			Id = id;
			Description = description;
		}

		public override string ToString()
		{
			return (Description);
		}
	}
}
