namespace Dalritor {
    partial class SmsSettingsPage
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmsSettingsPage));
            this.templatesGroupBox = new System.Windows.Forms.GroupBox();
            this.recallLabel = new System.Windows.Forms.Label();
            this.recallsButton = new System.Windows.Forms.Button();
            this.recallsTextBox = new System.Windows.Forms.TextBox();
            this.appointmentConfirmationTextBox = new System.Windows.Forms.TextBox();
            this.appointmentConfirmationBrowseButton = new System.Windows.Forms.Button();
            this.appointmentConfirmationLabel = new System.Windows.Forms.Label();
            this.serverLabel = new System.Windows.Forms.Label();
            this.serverTextBox = new System.Windows.Forms.TextBox();
            this.templatesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // templatesGroupBox
            // 
            resources.ApplyResources(this.templatesGroupBox, "templatesGroupBox");
            this.templatesGroupBox.Controls.Add(this.recallLabel);
            this.templatesGroupBox.Controls.Add(this.recallsButton);
            this.templatesGroupBox.Controls.Add(this.recallsTextBox);
            this.templatesGroupBox.Controls.Add(this.appointmentConfirmationTextBox);
            this.templatesGroupBox.Controls.Add(this.appointmentConfirmationBrowseButton);
            this.templatesGroupBox.Controls.Add(this.appointmentConfirmationLabel);
            this.templatesGroupBox.Name = "templatesGroupBox";
            this.templatesGroupBox.TabStop = false;
            // 
            // recallLabel
            // 
            resources.ApplyResources(this.recallLabel, "recallLabel");
            this.recallLabel.Name = "recallLabel";
            // 
            // recallsButton
            // 
            resources.ApplyResources(this.recallsButton, "recallsButton");
            this.recallsButton.Name = "recallsButton";
            this.recallsButton.UseVisualStyleBackColor = true;
            this.recallsButton.Click += new System.EventHandler(this.recallsButton_Click);
            // 
            // recallsTextBox
            // 
            resources.ApplyResources(this.recallsTextBox, "recallsTextBox");
            this.recallsTextBox.Name = "recallsTextBox";
            this.recallsTextBox.ReadOnly = true;
            // 
            // appointmentConfirmationTextBox
            // 
            resources.ApplyResources(this.appointmentConfirmationTextBox, "appointmentConfirmationTextBox");
            this.appointmentConfirmationTextBox.Name = "appointmentConfirmationTextBox";
            this.appointmentConfirmationTextBox.ReadOnly = true;
            // 
            // appointmentConfirmationBrowseButton
            // 
            resources.ApplyResources(this.appointmentConfirmationBrowseButton, "appointmentConfirmationBrowseButton");
            this.appointmentConfirmationBrowseButton.Name = "appointmentConfirmationBrowseButton";
            this.appointmentConfirmationBrowseButton.UseVisualStyleBackColor = true;
            this.appointmentConfirmationBrowseButton.Click += new System.EventHandler(this.appointmentConfirmationBrowseButton_Click);
            // 
            // appointmentConfirmationLabel
            // 
            resources.ApplyResources(this.appointmentConfirmationLabel, "appointmentConfirmationLabel");
            this.appointmentConfirmationLabel.Name = "appointmentConfirmationLabel";
            // 
            // serverLabel
            // 
            resources.ApplyResources(this.serverLabel, "serverLabel");
            this.serverLabel.Name = "serverLabel";
            // 
            // serverTextBox
            // 
            resources.ApplyResources(this.serverTextBox, "serverTextBox");
            this.serverTextBox.Name = "serverTextBox";
            // 
            // SmsSettingsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.serverLabel);
            this.Controls.Add(this.serverTextBox);
            this.Controls.Add(this.templatesGroupBox);
            this.Name = "SmsSettingsPage";
            this.templatesGroupBox.ResumeLayout(false);
            this.templatesGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private int appointmentConfirmationId;
        private int recallsId;
        private System.Windows.Forms.GroupBox templatesGroupBox;
        private System.Windows.Forms.TextBox appointmentConfirmationTextBox;
        private System.Windows.Forms.Button appointmentConfirmationBrowseButton;
        private System.Windows.Forms.Label appointmentConfirmationLabel;
        private System.Windows.Forms.Label recallLabel;
        private System.Windows.Forms.Button recallsButton;
        private System.Windows.Forms.TextBox recallsTextBox;
        private System.Windows.Forms.Label serverLabel;
        private System.Windows.Forms.TextBox serverTextBox;
    }
}
