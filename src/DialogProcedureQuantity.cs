/*
 * Collects a positive whole-number quantity in a modal dialog. The Quantity property reads and
 * writes the text box and falls back to 1 for empty, non-numeric, overflowing or non-positive
 * text. KeyPress filtering and Validating normalization keep the box holding a usable number.
 * Because acceptButton's DialogResult is None, the click handler sets OK itself.
 */
using Dalritor.UI;

namespace Dalritor;

public class DialogProcedureQuantity : FormBase
{
	private System.ComponentModel.IContainer components;
	private SlButton acceptButton;
	private SlButton cancelButton;
	private System.Windows.Forms.Label quantityLabel;
	private System.Windows.Forms.TextBox quantityTextBox;

	public int Quantity
	{
		get
		{
			// For example "0", "abc" or "99999999999" (too big for int) all fail here and yield 1.
			if (int.TryParse(quantityTextBox.Text, out int value) && value > 0)
				return value;
			return 1;
		}
		set => quantityTextBox.Text = (value <= 0 ? 1 : value).ToString();
	}

	public DialogProcedureQuantity()
	{
		InitializeComponent();
		// These run after InitializeComponent, so they override its FixedDialog border and make
		// the dialog resizable.
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
		MaximizeBox = false;
		ModernizeUi();
	}

	private void ModernizeUi()
	{
		quantityTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		Theme.DialogChrome.Pillify(acceptButton, true);
		Theme.DialogChrome.Pillify(cancelButton, false);
		this.MinimumSize = new System.Drawing.Size(320, 200);
	}

	private void quantityTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
	{
		// Control characters such as Backspace pass through, so editing still works.
		if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
			e.Handled = true;
	}

	private void quantityTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// This rewrites the box to the value Quantity would return, for example "0" becomes "1".
		// It never cancels, so focus can always leave the box.
		if (!int.TryParse(quantityTextBox.Text, out int value) || value <= 0)
			value = 1;
		quantityTextBox.Text = value.ToString();
	}

	private void acceptButton_Click(object sender, System.EventArgs e)
	{
		DialogResult = System.Windows.Forms.DialogResult.OK;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogProcedureQuantity));
		acceptButton = new SlButton();
		cancelButton = new SlButton();
		quantityLabel = new System.Windows.Forms.Label();
		quantityTextBox = new System.Windows.Forms.TextBox();
		SuspendLayout();
		resources.ApplyResources(acceptButton, "acceptButton");
		acceptButton.DialogResult = System.Windows.Forms.DialogResult.None;
		acceptButton.Image = null;
		acceptButton.Name = "acceptButton";
		acceptButton.Style = SlButtonStyle.Primary;
		acceptButton.Click += acceptButton_Click;
		resources.ApplyResources(cancelButton, "cancelButton");
		cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cancelButton.Image = null;
		cancelButton.Name = "cancelButton";
		cancelButton.Style = SlButtonStyle.Default;
		resources.ApplyResources(quantityLabel, "quantityLabel");
		quantityLabel.Name = "quantityLabel";
		resources.ApplyResources(quantityTextBox, "quantityTextBox");
		quantityTextBox.Name = "quantityTextBox";
		quantityTextBox.KeyPress += quantityTextBox_KeyPress;
		quantityTextBox.Validating += quantityTextBox_Validating;
		AcceptButton = acceptButton;
		resources.ApplyResources(this, "$this");
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		CancelButton = cancelButton;
		Controls.Add(quantityLabel);
		Controls.Add(quantityTextBox);
		Controls.Add(cancelButton);
		Controls.Add(acceptButton);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "DialogProcedureQuantity";
		ResumeLayout(false);
		PerformLayout();
	}
}
