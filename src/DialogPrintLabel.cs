/*
 * Prints the text of a multi-line textbox as a label on a landscape page, one text line per row.
 * The form loads installed printers when it opens and preselects the printer last stored under a
 * Preferences key. Accept builds a PrintDocument whose PrintPage handler draws the lines. It then
 * saves the printer choice and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Dalritor.Theme;
using Dalritor.UI;

namespace Dalritor
{
	/// <summary>
	/// Prints a label looking as written in the content textbox.
	/// </summary>
	public class DialogPrintLabel : FormBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox printerComboBox;
		private System.Windows.Forms.TextBox contentTextBox;
		private System.Windows.Forms.PictureBox printerPictureBox;
		private SlButton acceptButton;
		private SlButton cancelButton;

		/// <summary>
		/// The printed content
		/// </summary>
		public string Content
		{
			// Reads and writes the textbox directly, so the value always reflects the user's
			// edits.
			get { return contentTextBox.Text; }
			set { contentTextBox.Text = value; }
		}

		public DialogPrintLabel()
		{
			// Must run first: the designer sets FixedDialog and disables Maximize, and the lines
			// below override that.
			InitializeComponent();
			// resizable with a sensible minimum.
			FormBorderStyle = FormBorderStyle.Sizable;
			MaximizeBox = true;
			MinimumSize = new System.Drawing.Size(581, 386);
			ModernizeUi();
		}

		private void ModernizeUi()
		{
			printerPictureBox.Visible = false; // legacy icon-label; replaced by the printer combo here
			// PrintLabelPage reads this same font, so the label prints in the font the user sees.
			contentTextBox.Font = new Font("Consolas", 9.75f);
		}

		/// <summary>
		/// Initializes the printer combo.
		/// </summary>
		private void PrintLabel_Load(object sender, EventArgs e)
		{
			// Any exception while listing printers is swallowed, keeping whatever entries were
			// already added.
			try
			{
				string last = Preferences.GetString("printer.label.last", "");
				foreach (string printer in PrinterSettings.InstalledPrinters)
				{
					printerComboBox.Items.Add(printer);
					if (printer == last)
						printerComboBox.SelectedItem = printer;
				}
			}
			catch (Exception) { }
			// Las impresoras predeterminadas
			if (printerComboBox.Items.Count > 0 && printerComboBox.SelectedItem == null)
				printerComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Handles the printer events.
		/// </summary>
		private void PrintLabelPage(object sender, PrintPageEventArgs e)
		{
			// The height is measured against the printer's Graphics, so line spacing matches the
			// printed units.
			float lineHeight = contentTextBox.Font.GetHeight(e.Graphics);
			string[] lines = contentTextBox.Text.Split('\n');
			for (int i = 0; i < lines.Length; i ++)
			{
				// Rows stack from the page origin. With a 15-unit line height, line index 2 is
				// drawn at top 30.
				float top = lineHeight * i + 0;
				int left = 0;
				e.Graphics.DrawString(lines[i], contentTextBox.Font, Brushes.Black, new PointF(left, top));
			}
			// Only one page is printed, so lines past the bottom of the page are cut off.
			e.HasMorePages = false;
		}

		/// <summary>
		/// Prints the label.
		/// </summary>
		private void acceptButton_Click(object sender, EventArgs e)
		{
			string printerName = printerComboBox.SelectedItem as string;
			if (printerName != null)
			{
				PrintDocument printDocument = new PrintDocument();
				printDocument.PrinterSettings.PrinterName = printerName;
				printDocument.DefaultPageSettings.Landscape = true;
				printDocument.PrintPage += new PrintPageEventHandler(PrintLabelPage);
				printDocument.Print();
				Preferences.Set("printer.label.last", printerName);
				Preferences.Save();
				Close();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogPrintLabel));
			this.printerComboBox = new System.Windows.Forms.ComboBox();
			this.contentTextBox = new System.Windows.Forms.TextBox();
			this.printerPictureBox = new System.Windows.Forms.PictureBox();
			this.acceptButton = new SlButton();
			this.cancelButton = new SlButton();
			((System.ComponentModel.ISupportInitialize)(this.printerPictureBox)).BeginInit();
			this.SuspendLayout();
			//
			// printerComboBox
			//
			resources.ApplyResources(this.printerComboBox, "printerComboBox");
			this.printerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.printerComboBox.FormattingEnabled = true;
			this.printerComboBox.Name = "printerComboBox";
			//
			// contentTextBox
			//
			resources.ApplyResources(this.contentTextBox, "contentTextBox");
			this.contentTextBox.Name = "contentTextBox";
			//
			// printerPictureBox
			//
			resources.ApplyResources(this.printerPictureBox, "printerPictureBox");
			this.printerPictureBox.Name = "printerPictureBox";
			this.printerPictureBox.TabStop = false;
			//
			// acceptButton
			//
			resources.ApplyResources(this.acceptButton, "acceptButton");
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Style = SlButtonStyle.Primary;
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			//
			// cancelButton
			//
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Style = SlButtonStyle.Default;
			//
			// DialogPrintLabel
			//
			this.AcceptButton = this.acceptButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.acceptButton);
			this.Controls.Add(this.printerPictureBox);
			this.Controls.Add(this.contentTextBox);
			this.Controls.Add(this.printerComboBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogPrintLabel";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.PrintLabel_Load);
			((System.ComponentModel.ISupportInitialize)(this.printerPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
