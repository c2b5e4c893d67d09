/*
 * Edits an appointment category's description, its colour in the agenda and its duration in
 * minutes, in three rows laid out by AgendaDialogs. Each property reads and writes its control
 * directly, so the dialog holds no copy of its own. The colour is the colour button's background,
 * changed through a colour picker. Closing with OK is refused while the description is blank.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
	/// <summary>An appointment category: description, colour in the agenda and default duration.</summary>
	public class DialogAppointmentCategory : FormBase
	{
		private readonly TextBox descriptionTextBox = new TextBox();
		private readonly Button colorButton = new Button { FlatStyle = FlatStyle.Flat, BackColor = Color.White };
		private readonly NumericUpDown durationBox = AgendaDialogs.MinutesBox();

		public string Description
		{
			get { return descriptionTextBox.Text; }
			set { descriptionTextBox.Text = value; }
		}

		public Color Color
		{
			get { return colorButton.BackColor; }
			set { colorButton.BackColor = value; }
		}

		public int Duration
		{
			get { return (int)durationBox.Value; }
			// NumericUpDown.Value throws outside Minimum..Maximum, so the value is clamped first:
			// below Minimum it becomes Minimum, above Maximum it becomes Maximum.
			set { durationBox.Value = System.Math.Max(durationBox.Minimum, System.Math.Min(durationBox.Maximum, value)); }
		}

		public DialogAppointmentCategory()
		{
			Text = Strings.appointment_category;
			ClientSize = new Size(400, 100);
			int y = 20;
			AgendaDialogs.Row(this, ref y, "Description", descriptionTextBox);
			AgendaDialogs.Row(this, ref y, "Color", colorButton);
			AgendaDialogs.Row(this, ref y, Strings.duration, durationBox);
			AgendaDialogs.Buttons(this, y);
			Duration = 15;
			colorButton.Click += (s, e) =>
			{
				// The picker opens on the current colour, and Cancel leaves that colour as it was.
				using (ColorDialog dialog = new ColorDialog { Color = Color })
				{
					if (dialog.ShowDialog(this) == DialogResult.OK) Color = dialog.Color;
				}
			};
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// Cancel and other results close freely. Only OK with an empty or whitespace
			// description keeps the form open.
			e.Cancel = DialogResult == DialogResult.OK && string.IsNullOrWhiteSpace(Description);
		}
	}
}
