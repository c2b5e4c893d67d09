namespace Dalritor.Bridges
{
    partial class DBSWinBridgeHelpDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBSWinBridgeHelpDialog));
            this.closeButton = new Dalritor.UI.SlButton();
            this.step1PictureBox = new System.Windows.Forms.PictureBox();
            this.step2PictureBox = new System.Windows.Forms.PictureBox();
            this.step3PictureBox = new System.Windows.Forms.PictureBox();
            this.step4PictureBox = new System.Windows.Forms.PictureBox();
            this.helpPanel = new System.Windows.Forms.Panel();
            this.step1Label = new System.Windows.Forms.Label();
            this.step2Label = new System.Windows.Forms.Label();
            this.step3Label = new System.Windows.Forms.Label();
            this.step4Label = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.step1PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.step2PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.step3PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.step4PictureBox)).BeginInit();
            this.helpPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(641, 518);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(110, 30);
            this.closeButton.Style = Dalritor.UI.SlButtonStyle.Default;
            this.closeButton.TabIndex = 10;
            this.closeButton.Text = "&Close";
            // 
            // step1PictureBox
            // 
            this.step1PictureBox.Image = ((System.Drawing.Image)(resources.GetObject("step1PictureBox.Image")));
            this.step1PictureBox.Location = new System.Drawing.Point(161, 62);
            this.step1PictureBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 30);
            this.step1PictureBox.Name = "step1PictureBox";
            this.step1PictureBox.Size = new System.Drawing.Size(401, 191);
            this.step1PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.step1PictureBox.TabIndex = 11;
            this.step1PictureBox.TabStop = false;
            // 
            // step2PictureBox
            // 
            this.step2PictureBox.Image = ((System.Drawing.Image)(resources.GetObject("step2PictureBox.Image")));
            this.step2PictureBox.Location = new System.Drawing.Point(244, 336);
            this.step2PictureBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 30);
            this.step2PictureBox.Name = "step2PictureBox";
            this.step2PictureBox.Size = new System.Drawing.Size(226, 350);
            this.step2PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.step2PictureBox.TabIndex = 12;
            this.step2PictureBox.TabStop = false;
            // 
            // step3PictureBox
            // 
            this.step3PictureBox.Image = ((System.Drawing.Image)(resources.GetObject("step3PictureBox.Image")));
            this.step3PictureBox.Location = new System.Drawing.Point(202, 769);
            this.step3PictureBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 30);
            this.step3PictureBox.Name = "step3PictureBox";
            this.step3PictureBox.Size = new System.Drawing.Size(315, 369);
            this.step3PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.step3PictureBox.TabIndex = 13;
            this.step3PictureBox.TabStop = false;
            // 
            // step4PictureBox
            // 
            this.step4PictureBox.Image = ((System.Drawing.Image)(resources.GetObject("step4PictureBox.Image")));
            this.step4PictureBox.Location = new System.Drawing.Point(148, 1221);
            this.step4PictureBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 30);
            this.step4PictureBox.Name = "step4PictureBox";
            this.step4PictureBox.Size = new System.Drawing.Size(408, 299);
            this.step4PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.step4PictureBox.TabIndex = 14;
            this.step4PictureBox.TabStop = false;
            // 
            // helpPanel
            // 
            this.helpPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpPanel.AutoScroll = true;
            this.helpPanel.BackColor = System.Drawing.SystemColors.Window;
            this.helpPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.helpPanel.Controls.Add(this.step4Label);
            this.helpPanel.Controls.Add(this.step3Label);
            this.helpPanel.Controls.Add(this.step2Label);
            this.helpPanel.Controls.Add(this.step1Label);
            this.helpPanel.Controls.Add(this.step1PictureBox);
            this.helpPanel.Controls.Add(this.step3PictureBox);
            this.helpPanel.Controls.Add(this.step4PictureBox);
            this.helpPanel.Controls.Add(this.step2PictureBox);
            this.helpPanel.Location = new System.Drawing.Point(13, 18);
            this.helpPanel.Name = "helpPanel";
            this.helpPanel.Size = new System.Drawing.Size(738, 494);
            this.helpPanel.TabIndex = 15;
            // 
            // step1Label
            // 
            this.step1Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.step1Label.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.step1Label.Location = new System.Drawing.Point(3, 9);
            this.step1Label.Name = "step1Label";
            this.step1Label.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.step1Label.Size = new System.Drawing.Size(711, 50);
            this.step1Label.TabIndex = 15;
            this.step1Label.Text = "1) Start DBSWIN and go to Options > Show configuration (\"Opties > Configuratie wee" +
                "rgeven\")";
            this.step1Label.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // step2Label
            // 
            this.step2Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.step2Label.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.step2Label.Location = new System.Drawing.Point(3, 283);
            this.step2Label.Name = "step2Label";
            this.step2Label.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.step2Label.Size = new System.Drawing.Size(711, 50);
            this.step2Label.TabIndex = 16;
            this.step2Label.Text = "2) On the left side go to settings.";
            this.step2Label.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // step3Label
            // 
            this.step3Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.step3Label.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.step3Label.Location = new System.Drawing.Point(3, 716);
            this.step3Label.Name = "step3Label";
            this.step3Label.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.step3Label.Size = new System.Drawing.Size(711, 50);
            this.step3Label.TabIndex = 17;
            this.step3Label.Text = "3) Double click on Patient to open the patient settings.";
            this.step3Label.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // step4Label
            // 
            this.step4Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.step4Label.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.step4Label.Location = new System.Drawing.Point(3, 1168);
            this.step4Label.Name = "step4Label";
            this.step4Label.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.step4Label.Size = new System.Drawing.Size(711, 50);
            this.step4Label.TabIndex = 18;
            this.step4Label.Text = "4) Go to the \"Patient import\" tab. Enable the file-based patient data import opti" +
                "on (\"Aanduiding voor patientdata-import van bestand\") and enter the location of" +
                " the patimport.txt file.";
            this.step4Label.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // DBSWinBridgeHelpDialog
            // 
            this.AcceptButton = this.closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(764, 561);
            this.Controls.Add(this.helpPanel);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBSWinBridgeHelpDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DBSWin Bridge Help";
            ((System.ComponentModel.ISupportInitialize)(this.step1PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.step2PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.step3PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.step4PictureBox)).EndInit();
            this.helpPanel.ResumeLayout(false);
            this.helpPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Dalritor.UI.SlButton closeButton;
        private System.Windows.Forms.PictureBox step1PictureBox;
        private System.Windows.Forms.PictureBox step2PictureBox;
        private System.Windows.Forms.PictureBox step3PictureBox;
        private System.Windows.Forms.PictureBox step4PictureBox;
        private System.Windows.Forms.Panel helpPanel;
        private System.Windows.Forms.Label step1Label;
        private System.Windows.Forms.Label step4Label;
        private System.Windows.Forms.Label step3Label;
        private System.Windows.Forms.Label step2Label;
    }
}
