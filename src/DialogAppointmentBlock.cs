/*
 * Collects the fields of a block in the book through plain properties and writes nothing itself.
 * The caller sets them before showing the dialog and reads them back after OK. Layout comes from
 * AgendaDialogs, and no input is checked when OK closes it.
 */
using System;
using System.Windows.Forms;

namespace Dalritor
{
	/// <summary>
	/// A block in the book (time kept free of patients): day, start, duration, remarks and whether
	/// online booking may fill it.
	/// </summary>
	public class DialogAppointmentBlock : FormBase
	{
		private readonly DateTimePicker datePicker = new DateTimePicker { Format = DateTimePickerFormat.Short };
		private readonly DateTimePicker timePicker = AgendaDialogs.TimePicker();
		private readonly NumericUpDown durationBox = AgendaDialogs.MinutesBox();
		private readonly TextBox remarksTextBox = new TextBox { Multiline = true };
		private readonly CheckBox onlineBookableCheckBox = new CheckBox { Text = "Online bookable" };

		public DateTime Date
		{
			get { return datePicker.Value.Date; }
			set { datePicker.Value = value.Date; }
		}

		/// <summary>Minutes after midnight.</summary>
		public int Start
		{
			// Minutes after midnight, so 09:30 reads as 570; seconds are ignored.
			get { return timePicker.Value.Hour * 60 + timePicker.Value.Minute; }
			// Laid on today because the picker needs a full date.
			set { timePicker.Value = DateTime.Today.AddMinutes(value); }
		}

		public int Duration
		{
			get { return (int)durationBox.Value; }
			// Clamped to 1 through 1440 because the box throws on values outside its range.
			set { durationBox.Value = Math.Max(durationBox.Minimum, Math.Min(durationBox.Maximum, value)); }
		}

		public string Remarks
		{
			get { return remarksTextBox.Text; }
			set { remarksTextBox.Text = value ?? ""; }
		}

		public bool OnlineBookable
		{
			get { return onlineBookableCheckBox.Checked; }
			set { onlineBookableCheckBox.Checked = value; }
		}

		public DialogAppointmentBlock()
		{
			Text = "Block";
			ClientSize = new System.Drawing.Size(420, 100);
			int y = 20;
			AgendaDialogs.Row(this, ref y, Strings.date, datePicker);
			AgendaDialogs.Row(this, ref y, Strings.time, timePicker);
			AgendaDialogs.Row(this, ref y, Strings.duration, durationBox);
			AgendaDialogs.Row(this, ref y, "Remarks", remarksTextBox, 60);
			// The empty label indents the check box to line up with the other fields.
			AgendaDialogs.Row(this, ref y, "", onlineBookableCheckBox);
			AgendaDialogs.Buttons(this, y);
		}
	}
}
