namespace Dalritor.Bridges
{
    partial class DBSWinBridgeDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBSWinBridgeDialog));
            this.fileNameLabel = new System.Windows.Forms.Label();
            this.fileNameTextBox = new System.Windows.Forms.TextBox();
            this.infoLabel = new System.Windows.Forms.Label();
            this.infoLinkLabel = new System.Windows.Forms.LinkLabel();
            this.acceptButton = new Dalritor.UI.SlButton();
            this.cancelButton = new Dalritor.UI.SlButton();
            this.executableBrowseButton = new Dalritor.UI.SlButton();
            this.executableLabel = new System.Windows.Forms.Label();
            this.executableTextBox = new System.Windows.Forms.TextBox();
            this.fileNameBrowseButton = new Dalritor.UI.SlButton();
            this.SuspendLayout();
            // 
            // fileNameLabel
            // 
            resources.ApplyResources(this.fileNameLabel, "fileNameLabel");
            this.fileNameLabel.Name = "fileNameLabel";
            // 
            // fileNameTextBox
            // 
            resources.ApplyResources(this.fileNameTextBox, "fileNameTextBox");
            this.fileNameTextBox.Name = "fileNameTextBox";
            // 
            // infoLabel
            // 
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.Name = "infoLabel";
            // 
            // infoLinkLabel
            // 
            resources.ApplyResources(this.infoLinkLabel, "infoLinkLabel");
            this.infoLinkLabel.Name = "infoLinkLabel";
            this.infoLinkLabel.TabStop = true;
            this.infoLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.infoLinkLabel_LinkClicked);
            // 
            // acceptButton
            // 
            resources.ApplyResources(this.acceptButton, "acceptButton");
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Style = Dalritor.UI.SlButtonStyle.Primary;
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Style = Dalritor.UI.SlButtonStyle.Default;
            // 
            // executableBrowseButton
            // 
            resources.ApplyResources(this.executableBrowseButton, "executableBrowseButton");
            this.executableBrowseButton.Name = "executableBrowseButton";
            this.executableBrowseButton.Style = Dalritor.UI.SlButtonStyle.Default;
            this.executableBrowseButton.Click += new System.EventHandler(this.executableBrowseButton_Click);
            // 
            // executableLabel
            // 
            resources.ApplyResources(this.executableLabel, "executableLabel");
            this.executableLabel.Name = "executableLabel";
            // 
            // executableTextBox
            // 
            resources.ApplyResources(this.executableTextBox, "executableTextBox");
            this.executableTextBox.Name = "executableTextBox";
            // 
            // fileNameBrowseButton
            // 
            resources.ApplyResources(this.fileNameBrowseButton, "fileNameBrowseButton");
            this.fileNameBrowseButton.Name = "fileNameBrowseButton";
            this.fileNameBrowseButton.Style = Dalritor.UI.SlButtonStyle.Default;
            this.fileNameBrowseButton.Click += new System.EventHandler(this.fileNameBrowseButton_Click);
            // 
            // DBSWinBridgeDialog
            // 
            this.AcceptButton = this.acceptButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.fileNameBrowseButton);
            this.Controls.Add(this.executableBrowseButton);
            this.Controls.Add(this.executableLabel);
            this.Controls.Add(this.executableTextBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.acceptButton);
            this.Controls.Add(this.infoLinkLabel);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.fileNameLabel);
            this.Controls.Add(this.fileNameTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBSWinBridgeDialog";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label fileNameLabel;
        private System.Windows.Forms.TextBox fileNameTextBox;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.LinkLabel infoLinkLabel;
        private Dalritor.UI.SlButton acceptButton;
        private Dalritor.UI.SlButton cancelButton;
        private Dalritor.UI.SlButton executableBrowseButton;
        private System.Windows.Forms.Label executableLabel;
        private System.Windows.Forms.TextBox executableTextBox;
        private Dalritor.UI.SlButton fileNameBrowseButton;
    }
}
