using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using MigraDoc.Rendering.Printing;
using Dalritor.Theme;

namespace Dalritor
{
	/// <summary>
	/// Prints a PDF-formatted document.
	/// </summary>
	public class DialogPrintPdf : FormBase
	{
		/// <summary>
		/// Chooses which branch of acceptButton_Click prints.
		/// </summary>
		private enum PrintMode
		{
			Document,
			Action
		}

		/// <summary>
		/// User's private printer setting.
		/// </summary>
		private string printerSetting;

		/// <summary>
		/// Last printer name.
		/// </summary>
		private string printerName = null;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox printerPictureBox;
		private System.Windows.Forms.ComboBox printerComboBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button acceptButton;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// The shared constructor.
		/// </summary>
		private DialogPrintPdf(string printerSetting)
		{
			InitializeComponent();
			// This overrides the fixed border set by the designer code, so it must follow
			// InitializeComponent.
			FormBorderStyle = FormBorderStyle.Sizable;
			MinimumSize = new Size(440, 220);
			// Ceder el control al tema centralizado.
			ModernizeUi();
			this.printerSetting = printerSetting;
			// A failed read is ignored and null becomes "". The field is never null, and an
			// unknown name falls back to the first printer on load.
			try { printerName = UserProperties.Read(Program.User.Id, printerSetting, ""); } catch (Exception) { }
			if (printerName == null)
				printerName = "";
		}

		/// <summary>
		/// Flattens the legacy icon chrome into the unified theme.
		/// </summary>
		private void ModernizeUi()
		{
			printerPictureBox.Visible = false;
			acceptButton.Image = null;
			cancelButton.Image = null;
			ThemeManager.PrimaryButton(acceptButton);
			ThemeManager.SecondaryButton(cancelButton);
			label1.ForeColor = ThemeManager.InkSoft;
		}

		/// <summary>
		/// The constructor for printed documents.
		/// </summary>
		public DialogPrintPdf(MigraDocCore.DocumentObjectModel.Document document, string printerSetting) : this(printerSetting)
		{
			mode = PrintMode.Document;
			this.document = document;
		}

		/// <summary>
		/// The constructor for labels.
		/// </summary>
		public DialogPrintPdf(Action<Graphics, Rectangle> callback, string printerSetting) : this(printerSetting)
		{
			mode = PrintMode.Action;
			this.callback = callback;
		}

		/// <summary>
		/// Loads the printer combobox.
		/// </summary>
		private void DialogPrintPdf_Load(object sender, EventArgs e)
		{
			try
			{
				foreach (string printer in PrinterSettings.InstalledPrinters)
				{
					printerComboBox.Items.Add(printer);
					if (printer == printerName)
						printerComboBox.SelectedItem = printer;
				}
			}
			catch (Exception) { }
			// Las impresoras predeterminadas
			if (printerComboBox.Items.Count > 0 && printerComboBox.SelectedItem == null)
				printerComboBox.SelectedIndex = 0;
		}

		#region Printing

		/// <summary>
		/// Whether the printed document is landscape.
		/// </summary>
		public bool Landscape { get; set; } = true;

		/// <summary>
		/// The printing mode for this instance.
		/// </summary>
		private PrintMode mode;

		/// <summary>
		/// The document to be printed.
		/// </summary>
		private MigraDocCore.DocumentObjectModel.Document document;

		/// <summary>
		/// The print action to be done.
		/// </summary>
		private Action<Graphics, Rectangle> callback;

		private void acceptButton_Click(object sender, EventArgs e)
		{
			// The form is hidden before any check, so it stays hidden even when no printer is
			// selected.
			Hide();
			// This local shadows the field that holds the saved printer.
			string printerName = printerComboBox.SelectedItem as string;
			if (printerName == null)
				return;

			if (mode == PrintMode.Action)
			{
				PrintDocument printDocument = new PrintDocument();
				printDocument.PrinterSettings.PrinterName = printerName;
				// Landscape only affects callback printing. Document mode uses the document's own
				// page setup.
				printDocument.DefaultPageSettings.Landscape = Landscape;
				printDocument.PrintPage += new PrintPageEventHandler((object s, PrintPageEventArgs ev) => {
					// The callback draws in points (1/72 inch). PageBounds is in hundredths of
					// an inch, so it is scaled to points before it is passed on.
					ev.Graphics.PageUnit = GraphicsUnit.Point;
					Rectangle b = ev.PageBounds;
					callback?.Invoke(ev.Graphics, new Rectangle(b.X * 72 / 100, b.Y * 72 / 100, b.Width * 72 / 100, b.Height * 72 / 100));
					ev.HasMorePages = false;
				});
				printDocument.Print();
			}

			if (mode == PrintMode.Document)
			{
				MigraDocPrintDocument printDocument = new MigraDocPrintDocument();
				printDocument.PrinterSettings = new PrinterSettings();
				printDocument.PrinterSettings.PrinterName = printerName;
				// A new renderer is built on every print, and PrepareDocument must run before
				// Print so the pages are laid out.
				printDocument.Renderer = new MigraDocCore.Rendering.DocumentRenderer(document);
				printDocument.Renderer.PrepareDocument();
				printDocument.Print();
			}

			// The printer is saved per user under the caller's setting key, only after printing
			// returns.
			UserProperties.Write(Program.User.Id, printerSetting, printerName);
			Close();
		}

		#endregion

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogPrintPdf));
			this.printerComboBox = new System.Windows.Forms.ComboBox();
			this.printerPictureBox = new System.Windows.Forms.PictureBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.acceptButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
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
			// printerPictureBox
			//
			resources.ApplyResources(this.printerPictureBox, "printerPictureBox");
			this.printerPictureBox.Name = "printerPictureBox";
			this.printerPictureBox.TabStop = false;
			//
			// cancelButton
			//
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Image = global::Dalritor.Properties.Resources.cancel;
			this.cancelButton.Name = "cancelButton";
			//
			// acceptButton
			//
			resources.ApplyResources(this.acceptButton, "acceptButton");
			this.acceptButton.Image = global::Dalritor.Properties.Resources.accept_button;
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			//
			// label1
			//
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.label1.Tag = "";
			//
			// DialogPrintPdf
			//
			this.AcceptButton = this.acceptButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.acceptButton);
			this.Controls.Add(this.printerPictureBox);
			this.Controls.Add(this.printerComboBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogPrintPdf";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.DialogPrintPdf_Load);
			((System.ComponentModel.ISupportInitialize)(this.printerPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
