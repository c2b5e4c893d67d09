/*
 * Shared layout and lookup helpers for the agenda dialogs. A dialog sets a provisional ClientSize,
 * then calls Row for each field with a running y so controls stack downward. It ends with Buttons,
 * which adds OK/Cancel at that y and fixes the dialog's height to fit. Fill loads query rows into
 * a combo as Entry objects, and SelectedId and Select translate between those entries and database
 * ids.
 */
using MySql.Data.MySqlClient;
using Dalritor.Data;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
	/// <summary>
	/// Lays out the agenda's small dialogs as labelled rows with OK/Cancel below, and fills their
	/// lookup lists (users, appointment categories) from the database.
	/// </summary>
	internal static class AgendaDialogs
	{
		/// <summary>An id with its text, shown in combo boxes.</summary>
		internal class Entry
		{
			public int Id;
			public string Text;
			/// <summary>
			/// From the third query column when present, otherwise 0.
			/// </summary>
			public int Duration;
			/// <summary>
			/// From the fourth query column when present, otherwise false.
			/// </summary>
			public bool Default;

			/// <summary>
			/// Combo boxes and list boxes display this text.
			/// </summary>
			public override string ToString()
			{
				return Text;
			}
		}

		/// <summary>
		/// With a label the control starts at x 136 and stops 12 short of the right edge; without
		/// one (null, not empty) it spans from 12 to 12 short. An empty label still indents, which
		/// lines check boxes up with the other fields. y then moves past the row plus an 8-pixel
		/// gap: a 24-high row at y 20 leaves y at 52.
		/// </summary>
		public static Control Row(Form form, ref int y, string label, Control control, int height = 24)
		{
			if (label != null)
			{
				form.Controls.Add(new Label { Text = label, Location = new Point(12, y + 4), Size = new Size(120, 20) });
			}
			control.Location = new Point(label != null ? 136 : 12, y);
			control.Size = new Size(label != null ? form.ClientSize.Width - 148 : form.ClientSize.Width - 24, height);
			form.Controls.Add(control);
			y += height + 8;
			return control;
		}

		public static void Buttons(Form form, int y)
		{
			// On a 460-wide dialog OK spans 276 to 360 and Cancel 364 to 448, leaving a 12-pixel
			// right margin.
			Button accept = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(form.ClientSize.Width - 184, y + 4), Size = new Size(84, 30) };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(form.ClientSize.Width - 96, y + 4), Size = new Size(84, 30) };
			form.Controls.Add(accept);
			form.Controls.Add(cancel);
			form.AcceptButton = accept;
			form.CancelButton = cancel;
			// Height becomes y + 46: the buttons sit at y + 4 and are 30 high, leaving 12 below
			// them. Call this after every row, since it uses the final y.
			form.ClientSize = new Size(form.ClientSize.Width, y + 46);
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.StartPosition = FormStartPosition.CenterParent;
			form.MaximizeBox = form.MinimizeBox = false;
			form.ShowInTaskbar = false;
		}

		public static DateTimePicker TimePicker()
		{
			return new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true };
		}

		public static NumericUpDown MinutesBox()
		{
			// From one minute up to a full day of 1440, stepping by 5.
			return new NumericUpDown { Minimum = 1, Maximum = 1440, Increment = 5 };
		}

		/// <summary>Fills the combo with the rows of a two-column query (id, text[, duration, default]).</summary>
		public static void Fill(ComboBox comboBox, string sql)
		{
			// DropDownList keeps the user to listed entries. Rows are appended to any items
			// already there, so a caller can add entries first.
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			using (MySqlConnection connection = Database.Connection)
			{
				using (MySqlCommand command = connection.CreateCommand())
				{
					command.CommandText = sql;
					using (MySqlDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							comboBox.Items.Add(new Entry
							{
								Id = Convert.ToInt32(reader[0]),
								Text = Convert.ToString(reader[1]),
								Duration = reader.FieldCount > 2 ? Convert.ToInt32(reader[2]) : 0,
								Default = reader.FieldCount > 3 && Convert.ToBoolean(reader[3])
							});
						}
					}
				}
			}
		}

		public static void FillUsers(ComboBox comboBox)
		{
			Fill(comboBox, "SELECT `id`, `name` FROM `users` WHERE `active` = 1 ORDER BY `name`");
		}

		public static void FillCategories(ComboBox comboBox)
		{
			Fill(comboBox, "SELECT `id`, `description`, `duration`, `default` FROM `appointment_categories` WHERE `active` = 1 ORDER BY `description`");
		}

		public static int SelectedId(ComboBox comboBox)
		{
			// 0 when nothing is selected, the value callers treat as no choice.
			return comboBox.SelectedItem is Entry entry ? entry.Id : 0;
		}

		public static void Select(ComboBox comboBox, int id)
		{
			// An id with no matching entry leaves the current selection unchanged.
			foreach (Entry entry in comboBox.Items)
			{
				if (entry.Id == id)
				{
					comboBox.SelectedItem = entry;
					return;
				}
			}
		}
	}
}
