/*
 * Composes an SMS to one number. A live label counts the characters and the 160-character messages
 * the text would take. The accept handler returns OK only when the message holds visible text.
 * Callers read Number (trimmed) and Message afterwards.
 */
using Dalritor.UI;
using System;
using System.Windows.Forms;

namespace Dalritor;

/// <summary>
/// Dialog for sending SMS.
/// </summary>
public class DialogSms : FormBaseEx
{
	/// <summary>
	/// Maximum number of characters in one SMS message.
	/// </summary>
	private const float MaxMessageLength = 160.0f;

	private System.ComponentModel.IContainer components;
	private TextBox messageTextBox;
	private TextBox numberTextBox;
	private Label messageLengthLabel;
	private Label messageLabel;
	private Label toLabel;
	private SlButton acceptButton;
	private SlButton cancelButton;

	/// <summary>
	/// Gets or sets a recipient's number.
	/// </summary>
	public string Number
	{
		get => numberTextBox.Text.Trim();
		set => numberTextBox.Text = value;
	}

	/// <summary>
	/// Gets or sets a recipient message.
	/// </summary>
	public string Message
	{
		get => messageTextBox.Text;
		set => messageTextBox.Text = value;
	}

	/// <summary>
	/// Creates a new instance.
	/// </summary>
	public DialogSms()
	{
		InitializeComponent();
		FormBorderStyle = FormBorderStyle.Sizable;
		MaximizeBox = true;
		MinimumSize = new System.Drawing.Size(500, 370);
		Theme.DialogChrome.Pillify(acceptButton, true, "sms");
		Theme.DialogChrome.Pillify(cancelButton, false);
		Image = null;
		// Runs the handler once so the counter shows before the user types anything.
		messageTextBox_TextChanged(this, EventArgs.Empty);
	}
	
	/// <summary>
	/// Updates character count message.
	/// </summary>
	private void messageTextBox_TextChanged(object sender, EventArgs e)
	{
		messageLengthLabel.Text = string.Format(messageTextBox.Text.Length == 1 ? Resources.lang_sms_character_singular : Resources.lang_sms_character_plural, messageTextBox.Text.Length);
		// MaxMessageLength is a float, so the division keeps its fraction. For example, 161
		// characters gives 1.00625, rounded up to 2 messages. An empty box gives 0 messages and
		// uses the plural text.
		int messageCount = (int)Math.Ceiling(messageTextBox.Text.Length / MaxMessageLength);
		messageLengthLabel.Text += " " + (messageCount == 1 ? string.Format(Resources.lang_sms_message_singular, messageCount) : string.Format(Resources.lang_sms_message_plural, messageCount));
	}
	
	/// <summary>
	/// Submits data.
	/// </summary>
	private void acceptButton_Click(object sender, System.EventArgs e)
	{
		// An empty or whitespace-only message leaves the dialog open. The number is not checked
		// here.
		if (!String.IsNullOrWhiteSpace(Message))
			DialogResult = DialogResult.OK;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogSms));
		messageLabel = new Label();
		toLabel = new Label();
		messageTextBox = new TextBox();
		numberTextBox = new TextBox();
		messageLengthLabel = new Label();
		acceptButton = new SlButton();
		cancelButton = new SlButton();
		SuspendLayout();
		resources.ApplyResources(messageLabel, "messageLabel");
		messageLabel.Name = "messageLabel";
		resources.ApplyResources(toLabel, "toLabel");
		toLabel.Name = "toLabel";
		messageTextBox.AcceptsReturn = true;
		resources.ApplyResources(messageTextBox, "messageTextBox");
		messageTextBox.Name = "messageTextBox";
		messageTextBox.TextChanged += messageTextBox_TextChanged;
		resources.ApplyResources(numberTextBox, "numberTextBox");
		numberTextBox.Name = "numberTextBox";
		resources.ApplyResources(messageLengthLabel, "messageLengthLabel");
		messageLengthLabel.Name = "messageLengthLabel";
		resources.ApplyResources(acceptButton, "acceptButton");
		acceptButton.DialogResult = DialogResult.None;
		acceptButton.Image = null;
		acceptButton.Name = "acceptButton";
		acceptButton.Style = SlButtonStyle.Primary;
		acceptButton.Click += acceptButton_Click;
		resources.ApplyResources(cancelButton, "cancelButton");
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.Image = null;
		cancelButton.Name = "cancelButton";
		cancelButton.Style = SlButtonStyle.Default;
		AcceptButton = acceptButton;
		resources.ApplyResources(this, "$this");
		AutoScaleMode = AutoScaleMode.None;
		CancelButton = cancelButton;
		Controls.Add(cancelButton);
		Controls.Add(acceptButton);
		Controls.Add(messageLengthLabel);
		Controls.Add(toLabel);
		Controls.Add(messageLabel);
		Controls.Add(numberTextBox);
		Controls.Add(messageTextBox);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "DialogSms";
		ShowIcon = false;
		ShowInTaskbar = false;
		ResumeLayout(false);
		PerformLayout();
	}
}
