namespace Dalritor.Modules.Svbz
{
    partial class SbvzSettingsPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.Label labelServiceUrlForLookup;
        private System.Windows.Forms.TextBox textBoxServiceUrlForLookup;
        private System.Windows.Forms.TextBox textBoxServiceUrlForVerification;
        private System.Windows.Forms.Label labelServiceUrlForVerification;
        private System.Windows.Forms.CheckBox checkBoxEnabled;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SbvzSettingsPage));
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.labelInfo = new System.Windows.Forms.Label();
            this.labelServiceUrlForLookup = new System.Windows.Forms.Label();
            this.textBoxServiceUrlForLookup = new System.Windows.Forms.TextBox();
            this.textBoxServiceUrlForVerification = new System.Windows.Forms.TextBox();
            this.labelServiceUrlForVerification = new System.Windows.Forms.Label();
            this.checkBoxEnabled = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLogo.Image")));
            this.pictureBoxLogo.Location = new System.Drawing.Point(3, 4);
            this.pictureBoxLogo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(229, 80);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLogo.TabIndex = 0;
            this.pictureBoxLogo.TabStop = false;
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(3, 88);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Padding = new System.Windows.Forms.Padding(0, 13, 0, 0);
            this.labelInfo.Size = new System.Drawing.Size(544, 131);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "Om gebruik te kunnen maken van de SBV-Z dienstverlening heeft u een geldige UZI-pas nodig.\r\n\r\nVoer hieronder de webservice URI's van de SBV-Z XML webservices in.";
            // 
            // labelServiceUrlForLookup
            // 
            this.labelServiceUrlForLookup.AutoSize = true;
            this.labelServiceUrlForLookup.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelServiceUrlForLookup.Location = new System.Drawing.Point(3, 275);
            this.labelServiceUrlForLookup.Name = "labelServiceUrlForLookup";
            this.labelServiceUrlForLookup.Size = new System.Drawing.Size(186, 17);
            this.labelServiceUrlForLookup.TabIndex = 2;
            this.labelServiceUrlForLookup.Text = "Opvragen persoonsgegevens";
            // 
            // textBoxServiceUrlForLookup
            // 
            this.textBoxServiceUrlForLookup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxServiceUrlForLookup.Location = new System.Drawing.Point(3, 296);
            this.textBoxServiceUrlForLookup.Margin = new System.Windows.Forms.Padding(3, 4, 3, 26);
            this.textBoxServiceUrlForLookup.Name = "textBoxServiceUrlForLookup";
            this.textBoxServiceUrlForLookup.Size = new System.Drawing.Size(544, 25);
            this.textBoxServiceUrlForLookup.TabIndex = 3;
            this.textBoxServiceUrlForLookup.Text = "https://webservice.sbv-z.nl/cibg.sbv.interface.xis.webservice.dec14/opvragenpersoo" +
    "nsgegevens.asmx";
            // 
            // textBoxServiceUrlForVerification
            // 
            this.textBoxServiceUrlForVerification.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxServiceUrlForVerification.Location = new System.Drawing.Point(3, 368);
            this.textBoxServiceUrlForVerification.Margin = new System.Windows.Forms.Padding(3, 4, 3, 26);
            this.textBoxServiceUrlForVerification.Name = "textBoxServiceUrlForVerification";
            this.textBoxServiceUrlForVerification.Size = new System.Drawing.Size(544, 25);
            this.textBoxServiceUrlForVerification.TabIndex = 5;
            this.textBoxServiceUrlForVerification.Text = "https://webservice.sbv-z.nl/cibg.sbv.interface.xis.webservice.dec14/opvragenverifi" +
    "eren.asmx";
            // 
            // labelServiceUrlForVerification
            // 
            this.labelServiceUrlForVerification.AutoSize = true;
            this.labelServiceUrlForVerification.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelServiceUrlForVerification.Location = new System.Drawing.Point(3, 347);
            this.labelServiceUrlForVerification.Name = "labelServiceUrlForVerification";
            this.labelServiceUrlForVerification.Size = new System.Drawing.Size(200, 17);
            this.labelServiceUrlForVerification.TabIndex = 4;
            this.labelServiceUrlForVerification.Text = "Opvragen BSN / Verifieren BSN";
            // 
            // checkBoxEnabled
            // 
            this.checkBoxEnabled.AutoSize = true;
            this.checkBoxEnabled.Location = new System.Drawing.Point(3, 222);
            this.checkBoxEnabled.Margin = new System.Windows.Forms.Padding(3, 3, 3, 30);
            this.checkBoxEnabled.Name = "checkBoxEnabled";
            this.checkBoxEnabled.Size = new System.Drawing.Size(233, 23);
            this.checkBoxEnabled.TabIndex = 1;
            this.checkBoxEnabled.Text = "Koppeling met SVB-Z inschakelen";
            this.checkBoxEnabled.UseVisualStyleBackColor = true;
            // 
            // SbvzSettingsPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.checkBoxEnabled);
            this.Controls.Add(this.textBoxServiceUrlForVerification);
            this.Controls.Add(this.labelServiceUrlForVerification);
            this.Controls.Add(this.textBoxServiceUrlForLookup);
            this.Controls.Add(this.labelServiceUrlForLookup);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.pictureBoxLogo);
            this.Name = "SbvzSettingsPage";
            this.Size = new System.Drawing.Size(550, 500);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
