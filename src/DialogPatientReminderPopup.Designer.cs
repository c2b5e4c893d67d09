using System;
using System.Windows.Forms;

namespace Dalritor
{
	public partial class DialogPatientReminderPopup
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogPatientReminderPopup));
			this.hidePopupCheckBox = new System.Windows.Forms.CheckBox();
			this.closeLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// hidePopupCheckBox
			// 
			resources.ApplyResources(this.hidePopupCheckBox, "hidePopupCheckBox");
			this.hidePopupCheckBox.BackColor = System.Drawing.Color.Transparent;
			this.hidePopupCheckBox.Name = "hidePopupCheckBox";
			this.hidePopupCheckBox.UseVisualStyleBackColor = false;
			// 
			// closeLabel
			// 
			resources.ApplyResources(this.closeLabel, "closeLabel");
			this.closeLabel.BackColor = System.Drawing.Color.Transparent;
			this.closeLabel.Name = "closeLabel";
			this.closeLabel.Click += new System.EventHandler(this.closeLabel_Click);
			// 
			// DialogPatientReminderPopup
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.closeLabel);
			this.Controls.Add(this.hidePopupCheckBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "DialogPatientReminderPopup";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DialogPatientReminderPopup_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox hidePopupCheckBox;
		private System.Windows.Forms.Label closeLabel;
	}
}
