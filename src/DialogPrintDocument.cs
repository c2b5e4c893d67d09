/*
 * Shows a print preview of a report written as DDL text and prints it to a printer the user picks.
 * The constructor loads the printer list, selecting the last printer stored in Preferences and
 * falling back to the first one. It then either hands the DDL to the preview or, when there is no
 * text, disables printing. The page textbox and the preview keep each other in step through the
 * PageChanged and Validating handlers. Printing reuses the preview's renderer and stores the
 * chosen printer for next time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using MigraDocCore.Rendering;
using MigraDoc.Rendering.Forms;
using MigraDoc.Rendering.Printing;
using Dalritor.Theme;
using Dalritor.UI;

namespace Dalritor
{
	/// <summary>
	/// Dialog to show a printing preview of the printable report.
	/// </summary>
	public class DialogPrintDocument : FormBase
	{
		private System.ComponentModel.IContainer components;
		private MigraDoc.Rendering.Forms.DocumentPreview documentPreview;
		private System.Windows.Forms.Label pageLabel;
		private System.Windows.Forms.TextBox pageTextBox;
		private System.Windows.Forms.Label pageCountLabel;
		private System.Windows.Forms.Panel panel1;
		private SlButton acceptButton;
		private SlButton cancelButton;
		private SlButton printButton;
		private System.Windows.Forms.PictureBox printerPictureBox;
		private System.Windows.Forms.ComboBox printerComboBox;

		/// <summary>
		/// The DDL text of the document
		/// </summary>
		public string Ddl { get; }

		/// <summary>
		/// The constructor
		/// </summary>
		/// <param name="ddl">DDL CODE</param>
		public DialogPrintDocument(string ddl)
		{
			InitializeComponent();
			// Let the dialog breath: roomier, with a larger preview area on big screens.
			MinimumSize = new Size(900, 540);

			// Open the window asking for the same printer that was used last time.
			string lastPrinter = Preferences.GetString("printer.document.last", "");
			// Names are compared exactly, so a stored printer that is no longer installed matches
			// nothing and the fallback below picks the first entry.
			foreach (string printer in PrinterSettings.InstalledPrinters)
			{
				printerComboBox.Items.Add(printer);
				if (printer == lastPrinter)
					printerComboBox.SelectedItem = printer;
			}
			// Las impresoras predeterminadas
			if (printerComboBox.Items.Count > 0 && printerComboBox.SelectedItem == null)
				printerComboBox.SelectedIndex = 0;

			// Unified chrome.
			panel1.BackColor = ThemeManager.HeaderBand;

			// The property is never null: a null argument is stored as "".
			Ddl = ddl ?? "";
			// The original argument is tested here, so whitespace-only DDL also counts as empty.
			// The early return leaves the preview without DDL, which is why printing is disabled.
			if (string.IsNullOrWhiteSpace(ddl))
			{
				pageLabel.Visible = false;
				pageTextBox.Visible = false;
				pageCountLabel.Text = "No document to preview.";
				// The message takes the place of the hidden page label so it starts at the left of
				// that row.
				pageCountLabel.Left = pageLabel.Left;
				printButton.Enabled = false;
				return;
			}
			documentPreview.Ddl = ddl;
			// This must run after the Ddl assignment because the page count comes from the
			// renderer behind the preview.
			pageCountLabel.Text = string.Format(Strings.print_page_count, documentPreview.Renderer.FormattedDocument.PageCount);
		}

		/// <summary>
		/// Updates the current page textbox when the page number changed.
		/// </summary>
		private void documentPreview_PageChanged(object sender, EventArgs e)
		{
			// Keeps the textbox in step when the preview changes page.
			pageTextBox.Text = documentPreview.Page.ToString();
		}

		/// <summary>
		/// Prevent non-numeric chars to be typed in the page textbox.
		/// </summary>
		private void pageTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Control chars such as Backspace still pass, so the user can edit the number. Pasted
			// text is not filtered here; Validating catches it.
			if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
				e.Handled = true;
		}

		/// <summary>
		/// Normalizes the page number when the textbox validates it.
		/// </summary>
		private void pageTextBox_Validating(object sender, CancelEventArgs e)
		{
			// Trimming and reparsing normalise the text, so " 007" becomes "7". Empty text,
			// non-digits or a number too large for int fail to parse, and e.Cancel then keeps
			// focus in the textbox.
			if (int.TryParse(pageTextBox.Text.Trim(), out int pageNo))
			{
				pageTextBox.Text = pageNo.ToString();
				// The preview ignores a page outside the document.
				documentPreview.Page = pageNo;
			}
			else
				e.Cancel = true;
		}

		/// <summary>
		/// Prints the current visible document.
		/// </summary>
		private void printButton_Click(object sender, EventArgs e)
		{
			// Guards the case where the preview never received a document.
			if (documentPreview.Renderer == null) return;
			int pageCount = documentPreview.Renderer.FormattedDocument.PageCount;
			string printer = printerComboBox.SelectedItem as string;
			if (printer != null)
			{
				var printDocument = new MigraDocPrintDocument();
				printDocument.PrinterSettings = new PrinterSettings();
				printDocument.PrinterSettings.PrinterName = printer;
				printDocument.Renderer = documentPreview.Renderer;
				printDocument.Print();
				// The printer is stored only after Print returns without throwing.
				Preferences.Set("printer.document.last", printer);
				Preferences.Save();
				// Ends the dialog with OK through the same handler as the accept button.
				acceptButton_Click(sender, e);
			}
		}

		/// <summary>
		/// The accept button ends this dialog.
		/// </summary>
		private void acceptButton_Click(object sender, EventArgs e)
		{
			// The button's own DialogResult is None, so this assignment is what closes the modal
			// dialog.
			DialogResult = DialogResult.OK;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogPrintDocument));
			this.documentPreview = new MigraDoc.Rendering.Forms.DocumentPreview();
			this.pageLabel = new System.Windows.Forms.Label();
			this.pageTextBox = new System.Windows.Forms.TextBox();
			this.pageCountLabel = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.acceptButton = new SlButton();
			this.cancelButton = new SlButton();
			this.printButton = new SlButton();
			this.printerPictureBox = new System.Windows.Forms.PictureBox();
			this.printerComboBox = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.printerPictureBox)).BeginInit();
			this.SuspendLayout();
			//
			// documentPreview
			//
			resources.ApplyResources(this.documentPreview, "documentPreview");
			this.documentPreview.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.documentPreview.Ddl = null;
			this.documentPreview.DesktopColor = System.Drawing.SystemColors.AppWorkspace;
			this.documentPreview.Document = null;
			this.documentPreview.Name = "documentPreview";
			this.documentPreview.Page = 0;
			this.documentPreview.PageColor = System.Drawing.Color.GhostWhite;
			this.documentPreview.PageSize = new System.Drawing.Size(595, 842);
			this.documentPreview.PrivateFonts = null;
			this.documentPreview.Zoom = MigraDoc.Rendering.Forms.Zoom.Percent100;
			this.documentPreview.ZoomPercent = 100;
			this.documentPreview.PageChanged += new MigraDoc.Rendering.Forms.PagePreviewEventHandler(this.documentPreview_PageChanged);
			//
			// pageLabel
			//
			resources.ApplyResources(this.pageLabel, "pageLabel");
			this.pageLabel.Name = "pageLabel";
			//
			// pageTextBox
			//
			resources.ApplyResources(this.pageTextBox, "pageTextBox");
			this.pageTextBox.Name = "pageTextBox";
			this.pageTextBox.TabStop = false;
			this.pageTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.pageTextBox_KeyPress);
			this.pageTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.pageTextBox_Validating);
			//
			// pageCountLabel
			//
			resources.ApplyResources(this.pageCountLabel, "pageCountLabel");
			this.pageCountLabel.Name = "pageCountLabel";
			//
			// panel1
			//
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.BackColor = System.Drawing.Color.FromArgb(13, 71, 161);
			this.panel1.Name = "panel1";
			//
			// acceptButton
			//
			resources.ApplyResources(this.acceptButton, "acceptButton");
			this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.acceptButton.Image = null;
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Style = SlButtonStyle.Default;
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			//
			// cancelButton
			//
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Image = null;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Style = SlButtonStyle.Default;
			//
			// printButton
			//
			resources.ApplyResources(this.printButton, "printButton");
			this.printButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.printButton.Image = null;
			this.printButton.Name = "printButton";
			this.printButton.Style = SlButtonStyle.Primary;
			this.printButton.Click += new System.EventHandler(this.printButton_Click);
			//
			// printerPictureBox
			//
			resources.ApplyResources(this.printerPictureBox, "printerPictureBox");
			this.printerPictureBox.Name = "printerPictureBox";
			this.printerPictureBox.TabStop = false;
			//
			// printerComboBox
			//
			resources.ApplyResources(this.printerComboBox, "printerComboBox");
			this.printerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.printerComboBox.FormattingEnabled = true;
			this.printerComboBox.Name = "printerComboBox";
			//
			// DialogPrintDocument
			//
			this.AcceptButton = this.printButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.printerPictureBox);
			this.Controls.Add(this.printerComboBox);
			this.Controls.Add(this.printButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.acceptButton);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pageCountLabel);
			this.Controls.Add(this.pageTextBox);
			this.Controls.Add(this.pageLabel);
			this.Controls.Add(this.documentPreview);
			this.MinimizeBox = false;
			this.Name = "DialogPrintDocument";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.printerPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
