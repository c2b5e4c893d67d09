/*
 * Records a six-part score for one patient and shows earlier records. Six drop-down lists each
 * offer three positions. The highest position chosen across them selects an entry of ppsScores,
 * which is shown as a coloured category. Accepting stores that index and the six positions, as a
 * comma-separated string, in patient_dpsi, then closes with OK. LoadPatient sets the title from
 * the patient's name and fills the owner-drawn history list, where each row is painted as a date,
 * a two-by-three grid of values and a category cell.
 */
using Dalritor.Data;
using Dalritor.Theme;
using Dalritor.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Dalritor {
	public class DialogDpsi : FormBase {
		/// <summary>
		/// Makes Theme.Modern2A.SweepDialog run only on the first OnLoad of this instance, after
		/// base.OnLoad has raised Load.
		/// </summary>
		bool modernSwept2A = false;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!modernSwept2A) { modernSwept2A = true; Theme.Modern2A.SweepDialog(this); }
		}
		/// <summary>
		/// History drawing reads this table only for stored values above 2, so only entries 3 to 5
		/// are used there; lower values go through ppsScores.
		/// </summary>
		private static DpsiScore[] scores = new DpsiScore[] {
			new DpsiScore(0, "A", "0", ThemeManager.Petrol),
			new DpsiScore(1, "A", "1", ThemeManager.Petrol),
			new DpsiScore(2, "B", "2", ThemeManager.Petrol),
			new DpsiScore(3, "B", "3-", ThemeManager.Ember),
			new DpsiScore(4, "C", "3+", Color.Red),
			new DpsiScore(5, "C", "4", Color.Red)
		};

		/// <summary>
		/// Lookups use the array position, not Index, so position 0 is the entry whose Index is 1.
		/// Valid positions are 0 to 2, one for each drop-down choice.
		/// </summary>
		private static DpsiScore[] ppsScores = new DpsiScore[] {
			new DpsiScore(1, "A", "1", ThemeManager.Petrol),
			new DpsiScore(2, "B", "2", ThemeManager.Ember),
			new DpsiScore(3, "C", "3", Color.Red)
		};

		private class DpsiScore
		{
			public int Index { get; }
			public string Category { get; }
			public string Description { get; }
			public Color Color { get; }

			public DpsiScore(int index, string category, string description, Color color)
			{
				Index = index;
				Category = category;
				Description = description;
				Color = color;
			}
		}

		/// <summary>
		/// The highest SelectedIndex among the six lists, from 0 to 2. IndexChanged keeps it
		/// current, and acceptButton_Click saves it.
		/// </summary>
		private int index;
		private ComboBox[] comboBoxes;
		private IContainer components = null;
		private System.Windows.Forms.ComboBox s0ComboBox;
		private System.Windows.Forms.ComboBox s1ComboBox;
		private System.Windows.Forms.ComboBox s2ComboBox;
		private System.Windows.Forms.ComboBox s5ComboBox;
		private System.Windows.Forms.ComboBox s4ComboBox;
		private System.Windows.Forms.ComboBox s3ComboBox;
		private System.Windows.Forms.TextBox txtNotes;
		private System.Windows.Forms.Label categoryLabel;
		private System.Windows.Forms.Label lblSextantR;
		private System.Windows.Forms.Label lblSextantM;
		private System.Windows.Forms.Label lblSextantL;
		private Dalritor.UI.SlButton acceptButton;
		private Dalritor.UI.SlButton cancelButton;
		private System.Windows.Forms.ListBox dpsiListBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.GroupBox dpsiHistoryGroupBox;
		private System.Windows.Forms.GroupBox dpsiGroupBox;
		private System.Windows.Forms.Label lblUpper;
		private System.Windows.Forms.Label lblLower;
		private System.Windows.Forms.Label lblNotes;
		public int Id { get; private set; }
		public int PatientId { get; private set; }
		public DialogDpsi()
		{
			InitializeComponent();

			// These run after InitializeComponent because the designer code sets FixedDialog and
			// turns off maximize; setting them earlier would be overwritten.
			FormBorderStyle = FormBorderStyle.Sizable;
			MaximizeBox = true;
			this.MinimumSize = new Size(1030, 560);
			label1.AutoEllipsis = true;
			label4.AutoEllipsis = true;
			label5.AutoEllipsis = true;
			label6.AutoEllipsis = true;
			label7.AutoEllipsis = true;
			label8.AutoEllipsis = true;

			// Must be assigned before the loop below: moving SelectedIndex from -1 to 0 raises
			// SelectedIndexChanged, and IndexChanged iterates this array. That first event also
			// sets the category label to ppsScores[0].
			comboBoxes = new ComboBox[] { s0ComboBox, s1ComboBox, s2ComboBox, s3ComboBox, s4ComboBox, s5ComboBox };

			foreach (ComboBox comboBox in comboBoxes) {
				comboBox.SelectedIndex = 0;
			}
		}

		private string category = "A";


		/// <summary>
		/// PatientId is set before the try, so a later save targets this patient even if the
		/// queries fail. Any exception is swallowed, leaving the default title and whatever history
		/// rows were already added.
		/// </summary>
		public void LoadPatient(int patientId)
		{
			PatientId = patientId;
			try {
				using (var connection = Database.Connection) {
					using (var command = connection.CreateCommand()) {
						command.CommandText = "SELECT display_name FROM patients WHERE id = ?patientId";
						command.Parameters.Add("?patientId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = patientId;
						var name = command.ExecuteScalar();
						if (name != null)
							this.Text = "PPS - " + Convert.ToString(name);
					}
					// History is read on the same connection, inside its using block.
					LoadPatientHistory(patientId, connection);
				}
			} catch (Exception) {
			}
		}
		/// <summary>
		/// The DataTable only serves as a DataRow factory; each row goes into the list box itself,
		/// where DrawItem reads it by column name. A NULL column makes its cast throw, which stops
		/// the load.
		/// </summary>
		private void LoadPatientHistory(int patientId, MySql.Data.MySqlClient.MySqlConnection connection)
		{
			DataTable dataTable = new System.Data.DataTable();
			dataTable.Columns.Add("user_id", typeof(int));
			dataTable.Columns.Add("date", typeof(DateTime));
			dataTable.Columns.Add("index", typeof(int));
			dataTable.Columns.Add("category", typeof(string));
			dataTable.Columns.Add("description", typeof(string));
			dataTable.Columns.Add("values", typeof(string));
			using (var selectCommand = connection.CreateCommand()) {
				selectCommand.CommandText = "SELECT `user_id`, `date`, `index`, `category`, `description`, `values` FROM `patient_dpsi` WHERE `patient_id` = ?patientId";
				selectCommand.Parameters.Add("?patientId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = patientId;
				using (var dataReader = selectCommand.ExecuteReader()) {
					while (dataReader.Read()) {
						var row = dataTable.Rows.Add(new object[] {
							(int)dataReader["user_id"],
							(DateTime)dataReader["date"],
							(int)dataReader["index"],
							(string)dataReader["category"],
							(string)dataReader["description"],
							(string)dataReader["values"]
						});
						dpsiListBox.Items.Add(row);
					}

				}
			}
			
		}
		/// <summary>
		/// Example: selections 0,2,1,0,0,0 give index 2, so the label shows ppsScores[2], category
		/// "C" in red.
		/// </summary>
		private void IndexChanged(object sender, EventArgs e)
		{
			index = 0;
			foreach (var cb in comboBoxes) {
				if (cb.SelectedIndex > index)
					index = cb.SelectedIndex;
			}
			categoryLabel.Text = category = ppsScores[index].Category;
			categoryLabel.ForeColor = ppsScores[index].Color;
		}

		private void dpsiListBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			// The index is -1 when there is nothing to draw, for example when the list is empty.
			if (e.Index == -1) return;
			if (!(dpsiListBox.Items[e.Index] is DataRow row)) return;

			using (var backgroundBrush = new SolidBrush(ThemeManager.PaperHigh)) { e.Graphics.FillRectangle(backgroundBrush, e.Bounds); }

			TextRenderer.DrawText(e.Graphics, ((DateTime)row["date"]).ToShortDateString(), dpsiListBox.Font, new Point(e.Bounds.X + 3, e.Bounds.Y + 3), ThemeManager.Ink);

			// The stored string must hold at least six integers, or the drawing loop below runs
			// past the array. Example: "0,1,2,0,0,1" becomes "1","2","3","1","1","2" through
			// ppsScores.
			string[] values = ((string)row["values"]).Split(',');
			for (int i = 0; i < values.Length; i++) {
				int value = int.Parse(values[i]);
				if (value > 2)
					values[i] = scores[value].Description;
				else
					values[i] = ppsScores[value].Description;
			}

			// Three 50-pixel columns start 200 pixels from the right edge, in two 25-pixel rows.
			// The first three values form the top row and the last three the bottom row. This
			// layout assumes an item about 50 pixels high.
			var valueBounds = new[] {
				new Rectangle(e.Bounds.Right - 200, e.Bounds.Top, 50, 25),
				new Rectangle(e.Bounds.Right - 150, e.Bounds.Top, 50, 25),
				new Rectangle(e.Bounds.Right - 100, e.Bounds.Top, 50, 25),
				new Rectangle(e.Bounds.Right - 200, e.Bounds.Top + 25, 50, 25),
				new Rectangle(e.Bounds.Right - 150, e.Bounds.Top + 25, 50, 25),
				new Rectangle(e.Bounds.Right - 100, e.Bounds.Top + 25, 50, 25)
			};

			// The horizontal line splits the two rows across the value columns. The vertical lines
			// at 200, 150, 100 and 50 pixels from the right bound the three columns and the
			// category cell.
			using (var borderPen = new Pen(ThemeManager.Line)) {
				e.Graphics.DrawLine(borderPen, new Point(e.Bounds.Right - 200, e.Bounds.Top + 25), new Point(e.Bounds.Right - 50, e.Bounds.Top + 25));
				e.Graphics.DrawLine(borderPen, new Point(e.Bounds.Right - 200, e.Bounds.Top), new Point(e.Bounds.Right - 200, e.Bounds.Bottom));
				e.Graphics.DrawLine(borderPen, new Point(e.Bounds.Right - 150, e.Bounds.Top), new Point(e.Bounds.Right - 150, e.Bounds.Bottom));
				e.Graphics.DrawLine(borderPen, new Point(e.Bounds.Right - 100, e.Bounds.Top), new Point(e.Bounds.Right - 100, e.Bounds.Bottom));
				e.Graphics.DrawLine(borderPen, new Point(e.Bounds.Right - 50, e.Bounds.Top), new Point(e.Bounds.Right - 50, e.Bounds.Bottom));
			}

			for (int i = 0; i < 6; i++)
				TextRenderer.DrawText(e.Graphics, values[i], dpsiListBox.Font, valueBounds[i], ThemeManager.Ink, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);

			// The same above-2 split as for the values chooses the table for the category text and
			// its colour.
			int i2 = (int)row["index"];
			TextRenderer.DrawText(e.Graphics, i2 > 2 ? scores[i2].Category : ppsScores[i2].Category, dpsiListBox.Font, new Rectangle(e.Bounds.Right - 50, e.Bounds.Top, 50, 50), i2 > 2 ? scores[i2].Color : ppsScores[i2].Color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			using (var separatorPen = new Pen(ThemeManager.Line)) { e.Graphics.DrawLine(separatorPen, new Point(e.Bounds.Left, e.Bounds.Bottom - 1), new Point(e.Bounds.Right, e.Bounds.Bottom - 1)); }

		}
		/// <summary>
		/// Category and description come from ppsScores[index], so index must be 0 to 2. Exceptions
		/// are not caught here and reach acceptButton_Click. Id receives the new row's generated
		/// key.
		/// </summary>
		private void SaveDpsi(int index, string values)
		{
			using (var connection = Database.Connection) {
				using (var command = connection.CreateCommand()) {
					command.CommandText = "INSERT INTO `patient_dpsi` (`patient_id`, `user_id`, `date`, `index`, `category`, `description`, `notes`, `values`) VALUES (?patientId, ?userId, ?date, ?index, ?category, ?description, ?notes, ?Values)";
					command.Parameters.Add("?patientId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = PatientId;
					command.Parameters.Add("?userId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = Program.User.Id;
					command.Parameters.Add("?date", MySql.Data.MySqlClient.MySqlDbType.DateTime).Value = DateTime.Now;
					command.Parameters.Add("?index", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = index;
					command.Parameters.Add("?category", MySql.Data.MySqlClient.MySqlDbType.VarChar).Value = ppsScores[index].Category;
					command.Parameters.Add("?description", MySql.Data.MySqlClient.MySqlDbType.VarChar).Value = ppsScores[index].Description;
					command.Parameters.Add("?notes", MySql.Data.MySqlClient.MySqlDbType.Text).Value = txtNotes.Text.Trim();
					command.Parameters.Add("?Values", MySql.Data.MySqlClient.MySqlDbType.VarChar).Value = values;
					command.ExecuteNonQuery();
					this.Id = Convert.ToInt32(command.LastInsertedId);
				}
			}
		}

		private void acceptButton_Click(object sender, EventArgs e)
		{
			// The positions are written in s0 to s5 order, which the history drawing lays out as
			// s0 to s2 on top and s3 to s5 below.
			string values = $"{s0ComboBox.SelectedIndex.ToString()},{s1ComboBox.SelectedIndex.ToString()},{s2ComboBox.SelectedIndex.ToString()},{s3ComboBox.SelectedIndex.ToString()},{s4ComboBox.SelectedIndex.ToString()},{s5ComboBox.SelectedIndex.ToString()}";
			SaveDpsi(index, values);
			// Reached only if the save did not throw, so a failed insert leaves the dialog open.
			this.DialogResult = DialogResult.OK;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The accept button's DialogResult is None, so the form closes only through
		/// acceptButton_Click after saving. All six lists are wired to IndexChanged, and the list
		/// box is owner-drawn at a fixed item height.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogDpsi));
			this.lblUpper = new System.Windows.Forms.Label();
			this.lblLower = new System.Windows.Forms.Label();
			this.lblNotes = new System.Windows.Forms.Label();
			this.s0ComboBox = new System.Windows.Forms.ComboBox();
			this.s1ComboBox = new System.Windows.Forms.ComboBox();
			this.s2ComboBox = new System.Windows.Forms.ComboBox();
			this.s5ComboBox = new System.Windows.Forms.ComboBox();
			this.s4ComboBox = new System.Windows.Forms.ComboBox();
			this.s3ComboBox = new System.Windows.Forms.ComboBox();
			this.txtNotes = new System.Windows.Forms.TextBox();
			this.categoryLabel = new System.Windows.Forms.Label();
			this.lblSextantR = new System.Windows.Forms.Label();
			this.lblSextantM = new System.Windows.Forms.Label();
			this.lblSextantL = new System.Windows.Forms.Label();
			this.acceptButton = new Dalritor.UI.SlButton();
			this.cancelButton = new Dalritor.UI.SlButton();
			this.dpsiListBox = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.dpsiHistoryGroupBox = new System.Windows.Forms.GroupBox();
			this.dpsiGroupBox = new System.Windows.Forms.GroupBox();
			this.dpsiHistoryGroupBox.SuspendLayout();
			this.dpsiGroupBox.SuspendLayout();
			this.SuspendLayout();
			resources.ApplyResources(this.lblUpper, "lblUpper");
			this.lblUpper.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblUpper.Name = "lblUpper";
			resources.ApplyResources(this.lblLower, "lblLower");
			this.lblLower.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblLower.Name = "lblLower";
			resources.ApplyResources(this.lblNotes, "lblNotes");
			this.lblNotes.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblNotes.Name = "lblNotes";
			resources.ApplyResources(this.s0ComboBox, "s0ComboBox");
			this.s0ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.s0ComboBox.FormattingEnabled = true;
			this.s0ComboBox.Items.AddRange(new object[] {
				resources.GetString("s0ComboBox.Items"),
				resources.GetString("s0ComboBox.Items1"),
				resources.GetString("s0ComboBox.Items2")});
			this.s0ComboBox.Name = "s0ComboBox";
			this.s0ComboBox.SelectedIndexChanged += new System.EventHandler(this.IndexChanged);
			resources.ApplyResources(this.s1ComboBox, "s1ComboBox");
			this.s1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.s1ComboBox.FormattingEnabled = true;
			this.s1ComboBox.Items.AddRange(new object[] {
				resources.GetString("s1ComboBox.Items"),
				resources.GetString("s1ComboBox.Items1"),
				resources.GetString("s1ComboBox.Items2")});
			this.s1ComboBox.Name = "s1ComboBox";
			this.s1ComboBox.SelectedIndexChanged += new System.EventHandler(this.IndexChanged);
			resources.ApplyResources(this.s2ComboBox, "s2ComboBox");
			this.s2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.s2ComboBox.FormattingEnabled = true;
			this.s2ComboBox.Items.AddRange(new object[] {
				resources.GetString("s2ComboBox.Items"),
				resources.GetString("s2ComboBox.Items1"),
				resources.GetString("s2ComboBox.Items2")});
			this.s2ComboBox.Name = "s2ComboBox";
			this.s2ComboBox.SelectedIndexChanged += new System.EventHandler(this.IndexChanged);
			resources.ApplyResources(this.s5ComboBox, "s5ComboBox");
			this.s5ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.s5ComboBox.FormattingEnabled = true;
			this.s5ComboBox.Items.AddRange(new object[] {
				resources.GetString("s5ComboBox.Items"),
				resources.GetString("s5ComboBox.Items1"),
				resources.GetString("s5ComboBox.Items2")});
			this.s5ComboBox.Name = "s5ComboBox";
			this.s5ComboBox.SelectedIndexChanged += new System.EventHandler(this.IndexChanged);
			resources.ApplyResources(this.s4ComboBox, "s4ComboBox");
			this.s4ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.s4ComboBox.FormattingEnabled = true;
			this.s4ComboBox.Items.AddRange(new object[] {
				resources.GetString("s4ComboBox.Items"),
				resources.GetString("s4ComboBox.Items1"),
				resources.GetString("s4ComboBox.Items2")});
			this.s4ComboBox.Name = "s4ComboBox";
			this.s4ComboBox.SelectedIndexChanged += new System.EventHandler(this.IndexChanged);
			resources.ApplyResources(this.s3ComboBox, "s3ComboBox");
			this.s3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.s3ComboBox.FormattingEnabled = true;
			this.s3ComboBox.Items.AddRange(new object[] {
				resources.GetString("s3ComboBox.Items"),
				resources.GetString("s3ComboBox.Items1"),
				resources.GetString("s3ComboBox.Items2")});
			this.s3ComboBox.Name = "s3ComboBox";
			this.s3ComboBox.SelectedIndexChanged += new System.EventHandler(this.IndexChanged);
			this.txtNotes.AcceptsReturn = true;
			this.txtNotes.AcceptsTab = true;
			resources.ApplyResources(this.txtNotes, "txtNotes");
			this.txtNotes.Name = "txtNotes";
			resources.ApplyResources(this.categoryLabel, "categoryLabel");
			this.categoryLabel.ForeColor = System.Drawing.Color.OrangeRed;
			this.categoryLabel.Name = "categoryLabel";
			resources.ApplyResources(this.lblSextantR, "lblSextantR");
			this.lblSextantR.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSextantR.Name = "lblSextantR";
			resources.ApplyResources(this.lblSextantM, "lblSextantM");
			this.lblSextantM.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSextantM.Name = "lblSextantM";
			resources.ApplyResources(this.lblSextantL, "lblSextantL");
			this.lblSextantL.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSextantL.Name = "lblSextantL";
			resources.ApplyResources(this.acceptButton, "acceptButton");
			this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.acceptButton.Image = null;
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Style = Dalritor.UI.SlButtonStyle.Primary;
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Image = null;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Style = Dalritor.UI.SlButtonStyle.Default;
			resources.ApplyResources(this.dpsiListBox, "dpsiListBox");
			this.dpsiListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.dpsiListBox.FormattingEnabled = true;
			this.dpsiListBox.Name = "dpsiListBox";
			this.dpsiListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.dpsiListBox_DrawItem);
			resources.ApplyResources(this.label1, "label1");
			this.label1.ForeColor = System.Drawing.Color.DimGray;
			this.label1.Name = "label1";
			resources.ApplyResources(this.label4, "label4");
			this.label4.ForeColor = System.Drawing.Color.DimGray;
			this.label4.Name = "label4";
			resources.ApplyResources(this.label5, "label5");
			this.label5.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label5.Name = "label5";
			resources.ApplyResources(this.label6, "label6");
			this.label6.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label6.Name = "label6";
			resources.ApplyResources(this.label7, "label7");
			this.label7.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label7.Name = "label7";
			resources.ApplyResources(this.label8, "label8");
			this.label8.ForeColor = System.Drawing.Color.DimGray;
			this.label8.Name = "label8";
			resources.ApplyResources(this.dpsiHistoryGroupBox, "dpsiHistoryGroupBox");
			this.dpsiHistoryGroupBox.Controls.Add(this.dpsiListBox);
			this.dpsiHistoryGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dpsiHistoryGroupBox.Name = "dpsiHistoryGroupBox";
			this.dpsiHistoryGroupBox.TabStop = false;
			resources.ApplyResources(this.dpsiGroupBox, "dpsiGroupBox");
			this.dpsiGroupBox.Controls.Add(this.txtNotes);
			this.dpsiGroupBox.Controls.Add(this.s0ComboBox);
			this.dpsiGroupBox.Controls.Add(this.lblUpper);
			this.dpsiGroupBox.Controls.Add(this.lblLower);
			this.dpsiGroupBox.Controls.Add(this.s1ComboBox);
			this.dpsiGroupBox.Controls.Add(this.s2ComboBox);
			this.dpsiGroupBox.Controls.Add(this.s3ComboBox);
			this.dpsiGroupBox.Controls.Add(this.s4ComboBox);
			this.dpsiGroupBox.Controls.Add(this.s5ComboBox);
			this.dpsiGroupBox.Controls.Add(this.lblNotes);
			this.dpsiGroupBox.Controls.Add(this.categoryLabel);
			this.dpsiGroupBox.Controls.Add(this.lblSextantR);
			this.dpsiGroupBox.Controls.Add(this.lblSextantM);
			this.dpsiGroupBox.Controls.Add(this.lblSextantL);
			this.dpsiGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dpsiGroupBox.Name = "dpsiGroupBox";
			this.dpsiGroupBox.TabStop = false;
			this.AcceptButton = this.acceptButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.dpsiHistoryGroupBox);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.acceptButton);
			this.Controls.Add(this.dpsiGroupBox);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogDpsi";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.dpsiHistoryGroupBox.ResumeLayout(false);
			this.dpsiGroupBox.ResumeLayout(false);
			this.dpsiGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
