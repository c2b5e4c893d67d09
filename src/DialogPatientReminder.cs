/*
 * Edits one patient reminder: its date, its trimmed text, a color picked from a fixed list of
 * four, and whether it shows as a popup. The caller reads the results through the properties once
 * the dialog has closed. The constructor fills the owner-drawn color list, and the DrawItem
 * handler paints each entry as a swatch followed by its name. Accept closes with OK only when the
 * trimmed text is not empty, while Cancel closes through the designer's Cancel result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dalritor.Theme;
using Dalritor.UI;

namespace Dalritor
{
	public partial class DialogPatientReminder : FormBase
    {
		public DateTime Date { get { return dateDateTimePicker.Value; } set { dateDateTimePicker.Value = value; } }
		/// <summary>
		/// The getter trims, so text made only of spaces reads as empty and blocks acceptance in
		/// acceptButton_Click.
		/// </summary>
		public string Reminder { get { return reminderTextBox.Text.Trim(); } set { reminderTextBox.Text = value; } }
		public System.Drawing.Color Color
		{
			get
			{
				ReminderColor reminderColor = colorComboBox.SelectedItem as ReminderColor;
                if (reminderColor != null)
                {
                    return reminderColor.Color;
				}

				// White is returned when nothing is selected, and it is not one of the four listed
				// colors.
				return Color.White;
			}
			set
			{
				// A value that equals none of the listed colors leaves the current selection
				// unchanged.
				foreach (ReminderColor reminderColor in colorComboBox.Items)
				{
					if (reminderColor.Color == value)
					{
						colorComboBox.SelectedItem = reminderColor;
						break;
					}
				}
			}
        }
		public bool ShowReminder { get { return showPopupCheckBox.Checked; } set { showPopupCheckBox.Checked = value; } }

		public DialogPatientReminder()
        {
            InitializeComponent();

			// These override the designer's fixed border and disabled maximize box so the dialog
			// can be resized, limited by the minimum size below.
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.MaximizeBox = true;
			this.MinimumSize = new Size(579, 338);  // Imposta la dimensione minima in C#

			colorComboBox.Items.Add(new ReminderColor(Color.Green, Strings.color_green));
			colorComboBox.Items.Add(new ReminderColor(Color.Orange, Strings.color_orange));
			colorComboBox.Items.Add(new ReminderColor(Color.Red, Strings.color_red));
			colorComboBox.Items.Add(new ReminderColor(Color.Blue, Strings.color_blue));
			// Selecting Green at the start means the Color getter returns a listed color from the
			// first read.
			colorComboBox.SelectedIndex = 0;
		}

		private void colorComboBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			// An index of -1 means there is no item to paint, so nothing is drawn.
			if (e.Index == -1)
			{
				return;
			}

			e.DrawBackground();
			ReminderColor reminderColor = colorComboBox.Items[e.Index] as ReminderColor;
			if (reminderColor == null)
			{
				return;
			}

			// Selected rows use the highlight text color and other rows use the theme ink, so the
			// text stays readable over the background that DrawBackground painted.
			using (SolidBrush brush = new SolidBrush((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemColors.HighlightText : ThemeManager.Ink))
			using (SolidBrush colorBrush = new SolidBrush(reminderColor.Color))
			using (Pen borderPen = new Pen(ThemeManager.Line))
			{
				// The swatch is 12 by 12 pixels, 3 px from the left and centered vertically; in a
				// 20 px row its top offset is (20 - 12) / 2 = 4. The text starts at 22, leaving a
				// gap after the swatch ends at 15.
				Rectangle circleRectangle = new Rectangle(e.Bounds.X + 3, e.Bounds.Y + (e.Bounds.Height - 12) / 2, 12, 12);
				e.Graphics.FillRectangle(colorBrush, circleRectangle);
				e.Graphics.DrawRectangle(borderPen, circleRectangle);
				e.Graphics.DrawString(reminderColor.Description, colorComboBox.Font, brush, new PointF(e.Bounds.X + 22, e.Bounds.Y + (e.Bounds.Height - e.Graphics.MeasureString(reminderColor.Description, colorComboBox.Font).Height) / 2));
			}
		}

		private void acceptButton_Click(object sender, EventArgs e)
		{
			// With an empty reminder, DialogResult stays None as set in the designer, so the
			// dialog stays open.
			if (this.Reminder.Length > 0)
			{
				this.DialogResult = DialogResult.OK;
			}
        }

        private class ReminderColor
		{
			public Color Color { get; }
			public string Description { get; }
			public ReminderColor(Color color, string description)
			{
				this.Color = color;
				this.Description = description;
			}
		}
	}
}
