using System;
using System.Windows.Forms;
using Dalritor.UI;
using Dalritor.Theme;

namespace Dalritor
{
    public partial class DialogPatientReminder
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogPatientReminder));
			this.reminderLabel = new System.Windows.Forms.Label();
			this.dateLabel = new System.Windows.Forms.Label();
			this.colorLabel = new System.Windows.Forms.Label();
			this.colorComboBox = new System.Windows.Forms.ComboBox();
			this.showPopupCheckBox = new System.Windows.Forms.CheckBox();
			this.reminderTextBox = new System.Windows.Forms.TextBox();
			this.acceptButton = new SlButton();
			this.cancelButton = new SlButton();
			this.dateDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.SuspendLayout();
			// 
            // reminderLabel
            // 
            resources.ApplyResources(this.reminderLabel, "reminderLabel");
			this.reminderLabel.Name = "reminderLabel";
            // 
            // dateLabel
            // 
            resources.ApplyResources(this.dateLabel, "dateLabel");
			this.dateLabel.Name = "dateLabel";
            // 
            // colorLabel
            // 
            resources.ApplyResources(this.colorLabel, "colorLabel");
			this.colorLabel.Name = "colorLabel";
            // 
            // colorComboBox
            // 
            resources.ApplyResources(this.colorComboBox, "colorComboBox");
			this.colorComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.colorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.colorComboBox.FormattingEnabled = true;
			this.colorComboBox.Name = "colorComboBox";
			this.colorComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.colorComboBox_DrawItem);
            // 
            // showPopupCheckBox
            // 
            resources.ApplyResources(this.showPopupCheckBox, "showPopupCheckBox");
			this.showPopupCheckBox.Checked = true;
			this.showPopupCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showPopupCheckBox.Name = "showPopupCheckBox";
			this.showPopupCheckBox.UseVisualStyleBackColor = true;
            // 
            // reminderTextBox
            // 
            resources.ApplyResources(this.reminderTextBox, "reminderTextBox");
			this.reminderTextBox.Name = "reminderTextBox";
            // 
            // acceptButton
            // 
            resources.ApplyResources(this.acceptButton, "acceptButton");
			this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.acceptButton.Image = null;
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Style = SlButtonStyle.Primary;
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
			// dateDateTimePicker
			//
			resources.ApplyResources(this.dateDateTimePicker, "dateDateTimePicker");
			this.dateDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateDateTimePicker.Name = "dateDateTimePicker";
            // 
            // DialogPatientReminder
            // 
            this.AcceptButton = this.acceptButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.dateDateTimePicker);
            this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.acceptButton);
			this.Controls.Add(this.colorLabel);
			this.Controls.Add(this.colorComboBox);
			this.Controls.Add(this.showPopupCheckBox);
			this.Controls.Add(this.reminderLabel);
			this.Controls.Add(this.dateLabel);
			this.Controls.Add(this.reminderTextBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogPatientReminder";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label reminderLabel;
		private System.Windows.Forms.Label dateLabel;
		private System.Windows.Forms.Label colorLabel;
		private System.Windows.Forms.ComboBox colorComboBox;
		private System.Windows.Forms.CheckBox showPopupCheckBox;
		private System.Windows.Forms.TextBox reminderTextBox;
		private SlButton acceptButton;
		private SlButton cancelButton;
		private System.Windows.Forms.DateTimePicker dateDateTimePicker;
	}
}
