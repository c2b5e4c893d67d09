/*
 * Edits an appointment book's settings through properties the caller sets before showing the
 * dialog and reads after OK. The owner combo starts with a blank entry of id 0 followed by the
 * active users. The time scale combo lists every TimeScales value with fifteen minutes
 * preselected. Closing with OK is refused while the name is blank.
 */
using System.Windows.Forms;
using System.Windows.Forms.Calendar;

namespace Dalritor
{
	/// <summary>An appointment book: name, owner (0 for none), time scale and whether it is shown.</summary>
	public class DialogAppointmentBook : FormBase
	{
		private readonly TextBox nameTextBox = new TextBox();
		private readonly ComboBox userComboBox = new ComboBox();
		private readonly ComboBox timeScaleComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly CheckBox visibleCheckBox = new CheckBox { Text = "Visible", Checked = true };

		public string Description
		{
			get { return nameTextBox.Text; }
			set { nameTextBox.Text = value; }
		}

		public int UserId
		{
			get { return AgendaDialogs.SelectedId(userComboBox); }
			set { AgendaDialogs.Select(userComboBox, value); }
		}

		public TimeScales TimeScale
		{
			// Cast back from the selected item; the constructor preselects a value so one is
			// there.
			get { return (TimeScales)timeScaleComboBox.SelectedItem; }
			set { timeScaleComboBox.SelectedItem = value; }
		}

		public bool IsVisible
		{
			get { return visibleCheckBox.Checked; }
			set { visibleCheckBox.Checked = value; }
		}

		public DialogAppointmentBook()
		{
			Text = Strings.appointment_book;
			ClientSize = new System.Drawing.Size(400, 100);
			int y = 20;
			AgendaDialogs.Row(this, ref y, "Name", nameTextBox);
			AgendaDialogs.Row(this, ref y, Strings.provider, userComboBox);
			AgendaDialogs.Row(this, ref y, "Time scale", timeScaleComboBox);
			AgendaDialogs.Row(this, ref y, "", visibleCheckBox);
			AgendaDialogs.Buttons(this, y);

			// Id 0 with empty text is the no-owner choice; added before FillUsers, which appends
			// after it.
			userComboBox.Items.Add(new AgendaDialogs.Entry { Id = 0, Text = "" });
			AgendaDialogs.FillUsers(userComboBox);
			foreach (TimeScales timeScale in System.Enum.GetValues(typeof(TimeScales)))
			{
				timeScaleComboBox.Items.Add(timeScale);
			}
			TimeScale = TimeScales.FifteenMinutes;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// a book needs a name
			e.Cancel = DialogResult == DialogResult.OK && string.IsNullOrWhiteSpace(Description);
		}
	}
}
