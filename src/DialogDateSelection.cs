/*
 * Asks for a single day, with a caller-set description shown above the date picker.
 */
using System;
using System.Windows.Forms;

namespace Dalritor
{
	/// <summary>Asks for one day, under a description of what it is for.</summary>
	public class DialogDateSelection : FormBase
	{
		private readonly Label descriptionLabel = new Label();
		private readonly DateTimePicker datePicker = new DateTimePicker { Format = DateTimePickerFormat.Long };

		public string Description
		{
			set { descriptionLabel.Text = value; }
		}

		/// <summary>
		/// Only the day is returned: the picker's time of day is cut off.
		/// </summary>
		public DateTime Date => datePicker.Value.Date;

		public DialogDateSelection()
		{
			Text = Strings.date;
			ClientSize = new System.Drawing.Size(340, 100);
			int y = 20;
			AgendaDialogs.Row(this, ref y, null, descriptionLabel, 36);
			AgendaDialogs.Row(this, ref y, null, datePicker);
			AgendaDialogs.Buttons(this, y);
		}
	}
}
