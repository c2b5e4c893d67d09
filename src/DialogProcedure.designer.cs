using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Dalritor
{
    partial class DialogProcedure
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label codeLabel;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.TextBox descriptionTextBox;
        private System.Windows.Forms.TextBox codeTextBox;
        private System.Windows.Forms.TextBox priceTextBox;
        private System.Windows.Forms.Label priceLabel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ComboBox categoryComboBox;
        private System.Windows.Forms.Label categoryLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox flag64CheckBox;
        private System.Windows.Forms.CheckBox flag32CheckBox;
        private System.Windows.Forms.CheckBox flag16CheckBox;
        private System.Windows.Forms.CheckBox flag8CheckBox;
        private System.Windows.Forms.CheckBox flag4CheckBox;
        private System.Windows.Forms.CheckBox flag2CheckBox;
        private System.Windows.Forms.CheckBox flag1CheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ComboBox classificationComboBox;
        private System.Windows.Forms.Label label2;

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogProcedure));
            this.codeLabel = new System.Windows.Forms.Label();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.codeTextBox = new System.Windows.Forms.TextBox();
            this.priceTextBox = new System.Windows.Forms.TextBox();
            this.priceLabel = new System.Windows.Forms.Label();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.categoryComboBox = new System.Windows.Forms.ComboBox();
            this.categoryLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.flag64CheckBox = new System.Windows.Forms.CheckBox();
            this.flag32CheckBox = new System.Windows.Forms.CheckBox();
            this.flag16CheckBox = new System.Windows.Forms.CheckBox();
            this.flag8CheckBox = new System.Windows.Forms.CheckBox();
            this.flag4CheckBox = new System.Windows.Forms.CheckBox();
            this.flag2CheckBox = new System.Windows.Forms.CheckBox();
            this.flag1CheckBox = new System.Windows.Forms.CheckBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.classificationComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // codeLabel
            // 
            resources.ApplyResources(this.codeLabel, "codeLabel");
            this.helpProvider1.SetHelpKeyword(this.codeLabel, resources.GetString("codeLabel.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.codeLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("codeLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.codeLabel, resources.GetString("codeLabel.HelpString"));
            this.codeLabel.Name = "codeLabel";
            this.helpProvider1.SetShowHelp(this.codeLabel, ((bool)(resources.GetObject("codeLabel.ShowHelp"))));
            // 
            // descriptionLabel
            // 
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.helpProvider1.SetHelpKeyword(this.descriptionLabel, resources.GetString("descriptionLabel.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.descriptionLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("descriptionLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.descriptionLabel, resources.GetString("descriptionLabel.HelpString"));
            this.descriptionLabel.Name = "descriptionLabel";
            this.helpProvider1.SetShowHelp(this.descriptionLabel, ((bool)(resources.GetObject("descriptionLabel.ShowHelp"))));
            // 
            // descriptionTextBox
            // 
            resources.ApplyResources(this.descriptionTextBox, "descriptionTextBox");
            this.helpProvider1.SetHelpKeyword(this.descriptionTextBox, resources.GetString("descriptionTextBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.descriptionTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("descriptionTextBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.descriptionTextBox, resources.GetString("descriptionTextBox.HelpString"));
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.helpProvider1.SetShowHelp(this.descriptionTextBox, ((bool)(resources.GetObject("descriptionTextBox.ShowHelp"))));
            // 
            // codeTextBox
            // 
            resources.ApplyResources(this.codeTextBox, "codeTextBox");
            this.helpProvider1.SetHelpKeyword(this.codeTextBox, resources.GetString("codeTextBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.codeTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("codeTextBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.codeTextBox, resources.GetString("codeTextBox.HelpString"));
            this.codeTextBox.Name = "codeTextBox";
            this.helpProvider1.SetShowHelp(this.codeTextBox, ((bool)(resources.GetObject("codeTextBox.ShowHelp"))));
            this.codeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.codeTextBox_KeyPress);
            // 
            // priceTextBox
            // 
            resources.ApplyResources(this.priceTextBox, "priceTextBox");
            this.helpProvider1.SetHelpKeyword(this.priceTextBox, resources.GetString("priceTextBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.priceTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("priceTextBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.priceTextBox, resources.GetString("priceTextBox.HelpString"));
            this.priceTextBox.Name = "priceTextBox";
            this.helpProvider1.SetShowHelp(this.priceTextBox, ((bool)(resources.GetObject("priceTextBox.ShowHelp"))));
            this.priceTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.priceTextBox_Validating);
            // 
            // priceLabel
            // 
            resources.ApplyResources(this.priceLabel, "priceLabel");
            this.helpProvider1.SetHelpKeyword(this.priceLabel, resources.GetString("priceLabel.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.priceLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("priceLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.priceLabel, resources.GetString("priceLabel.HelpString"));
            this.priceLabel.Name = "priceLabel";
            this.helpProvider1.SetShowHelp(this.priceLabel, ((bool)(resources.GetObject("priceLabel.ShowHelp"))));
            // 
            // acceptButton
            // 
            resources.ApplyResources(this.acceptButton, "acceptButton");
            this.helpProvider1.SetHelpKeyword(this.acceptButton, resources.GetString("acceptButton.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.acceptButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("acceptButton.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.acceptButton, resources.GetString("acceptButton.HelpString"));
            this.acceptButton.Name = "acceptButton";
            this.helpProvider1.SetShowHelp(this.acceptButton, ((bool)(resources.GetObject("acceptButton.ShowHelp"))));
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.helpProvider1.SetHelpKeyword(this.cancelButton, resources.GetString("cancelButton.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.cancelButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cancelButton.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.cancelButton, resources.GetString("cancelButton.HelpString"));
            this.cancelButton.Name = "cancelButton";
            this.helpProvider1.SetShowHelp(this.cancelButton, ((bool)(resources.GetObject("cancelButton.ShowHelp"))));
            // 
            // categoryComboBox
            // 
            resources.ApplyResources(this.categoryComboBox, "categoryComboBox");
            this.categoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.categoryComboBox.FormattingEnabled = true;
            this.helpProvider1.SetHelpKeyword(this.categoryComboBox, resources.GetString("categoryComboBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.categoryComboBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("categoryComboBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.categoryComboBox, resources.GetString("categoryComboBox.HelpString"));
            this.categoryComboBox.Name = "categoryComboBox";
            this.helpProvider1.SetShowHelp(this.categoryComboBox, ((bool)(resources.GetObject("categoryComboBox.ShowHelp"))));
            // 
            // categoryLabel
            // 
            resources.ApplyResources(this.categoryLabel, "categoryLabel");
            this.helpProvider1.SetHelpKeyword(this.categoryLabel, resources.GetString("categoryLabel.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.categoryLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("categoryLabel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.categoryLabel, resources.GetString("categoryLabel.HelpString"));
            this.categoryLabel.Name = "categoryLabel";
            this.helpProvider1.SetShowHelp(this.categoryLabel, ((bool)(resources.GetObject("categoryLabel.ShowHelp"))));
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.flag64CheckBox);
            this.groupBox1.Controls.Add(this.flag32CheckBox);
            this.groupBox1.Controls.Add(this.flag16CheckBox);
            this.groupBox1.Controls.Add(this.flag8CheckBox);
            this.groupBox1.Controls.Add(this.flag4CheckBox);
            this.groupBox1.Controls.Add(this.flag2CheckBox);
            this.groupBox1.Controls.Add(this.flag1CheckBox);
            this.helpProvider1.SetHelpKeyword(this.groupBox1, resources.GetString("groupBox1.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.groupBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.groupBox1, resources.GetString("groupBox1.HelpString"));
            this.groupBox1.Name = "groupBox1";
            this.helpProvider1.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpProvider1.SetHelpKeyword(this.label1, resources.GetString("label1.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.label1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label1, resources.GetString("label1.HelpString"));
            this.label1.Name = "label1";
            this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // flag64CheckBox
            // 
            resources.ApplyResources(this.flag64CheckBox, "flag64CheckBox");
            this.helpProvider1.SetHelpKeyword(this.flag64CheckBox, resources.GetString("flag64CheckBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.flag64CheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("flag64CheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.flag64CheckBox, resources.GetString("flag64CheckBox.HelpString"));
            this.flag64CheckBox.Name = "flag64CheckBox";
            this.helpProvider1.SetShowHelp(this.flag64CheckBox, ((bool)(resources.GetObject("flag64CheckBox.ShowHelp"))));
            this.flag64CheckBox.UseVisualStyleBackColor = true;
            // 
            // flag32CheckBox
            // 
            resources.ApplyResources(this.flag32CheckBox, "flag32CheckBox");
            this.helpProvider1.SetHelpKeyword(this.flag32CheckBox, resources.GetString("flag32CheckBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.flag32CheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("flag32CheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.flag32CheckBox, resources.GetString("flag32CheckBox.HelpString"));
            this.flag32CheckBox.Name = "flag32CheckBox";
            this.helpProvider1.SetShowHelp(this.flag32CheckBox, ((bool)(resources.GetObject("flag32CheckBox.ShowHelp"))));
            this.flag32CheckBox.UseVisualStyleBackColor = true;
            // 
            // flag16CheckBox
            // 
            resources.ApplyResources(this.flag16CheckBox, "flag16CheckBox");
            this.helpProvider1.SetHelpKeyword(this.flag16CheckBox, resources.GetString("flag16CheckBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.flag16CheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("flag16CheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.flag16CheckBox, resources.GetString("flag16CheckBox.HelpString"));
            this.flag16CheckBox.Name = "flag16CheckBox";
            this.helpProvider1.SetShowHelp(this.flag16CheckBox, ((bool)(resources.GetObject("flag16CheckBox.ShowHelp"))));
            this.flag16CheckBox.UseVisualStyleBackColor = true;
            // 
            // flag8CheckBox
            // 
            resources.ApplyResources(this.flag8CheckBox, "flag8CheckBox");
            this.helpProvider1.SetHelpKeyword(this.flag8CheckBox, resources.GetString("flag8CheckBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.flag8CheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("flag8CheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.flag8CheckBox, resources.GetString("flag8CheckBox.HelpString"));
            this.flag8CheckBox.Name = "flag8CheckBox";
            this.helpProvider1.SetShowHelp(this.flag8CheckBox, ((bool)(resources.GetObject("flag8CheckBox.ShowHelp"))));
            this.flag8CheckBox.UseVisualStyleBackColor = true;
            // 
            // flag4CheckBox
            // 
            resources.ApplyResources(this.flag4CheckBox, "flag4CheckBox");
            this.helpProvider1.SetHelpKeyword(this.flag4CheckBox, resources.GetString("flag4CheckBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.flag4CheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("flag4CheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.flag4CheckBox, resources.GetString("flag4CheckBox.HelpString"));
            this.flag4CheckBox.Name = "flag4CheckBox";
            this.helpProvider1.SetShowHelp(this.flag4CheckBox, ((bool)(resources.GetObject("flag4CheckBox.ShowHelp"))));
            this.flag4CheckBox.UseVisualStyleBackColor = true;
            // 
            // flag2CheckBox
            // 
            resources.ApplyResources(this.flag2CheckBox, "flag2CheckBox");
            this.helpProvider1.SetHelpKeyword(this.flag2CheckBox, resources.GetString("flag2CheckBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.flag2CheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("flag2CheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.flag2CheckBox, resources.GetString("flag2CheckBox.HelpString"));
            this.flag2CheckBox.Name = "flag2CheckBox";
            this.helpProvider1.SetShowHelp(this.flag2CheckBox, ((bool)(resources.GetObject("flag2CheckBox.ShowHelp"))));
            this.flag2CheckBox.UseVisualStyleBackColor = true;
            // 
            // flag1CheckBox
            // 
            resources.ApplyResources(this.flag1CheckBox, "flag1CheckBox");
            this.helpProvider1.SetHelpKeyword(this.flag1CheckBox, resources.GetString("flag1CheckBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.flag1CheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("flag1CheckBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.flag1CheckBox, resources.GetString("flag1CheckBox.HelpString"));
            this.flag1CheckBox.Name = "flag1CheckBox";
            this.helpProvider1.SetShowHelp(this.flag1CheckBox, ((bool)(resources.GetObject("flag1CheckBox.ShowHelp"))));
            this.flag1CheckBox.UseVisualStyleBackColor = true;
            // 
            // helpProvider1
            // 
            resources.ApplyResources(this.helpProvider1, "helpProvider1");
            // 
            // classificationComboBox
            // 
            resources.ApplyResources(this.classificationComboBox, "classificationComboBox");
            this.classificationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.classificationComboBox.FormattingEnabled = true;
            this.helpProvider1.SetHelpKeyword(this.classificationComboBox, resources.GetString("classificationComboBox.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.classificationComboBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("classificationComboBox.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.classificationComboBox, resources.GetString("classificationComboBox.HelpString"));
            this.classificationComboBox.Name = "classificationComboBox";
            this.helpProvider1.SetShowHelp(this.classificationComboBox, ((bool)(resources.GetObject("classificationComboBox.ShowHelp"))));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.helpProvider1.SetHelpKeyword(this.label2, resources.GetString("label2.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.label2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label2.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label2, resources.GetString("label2.HelpString"));
            this.label2.Name = "label2";
            this.helpProvider1.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // DialogProcedure
            // 
            this.AcceptButton = this.acceptButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.classificationComboBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.categoryLabel);
            this.Controls.Add(this.categoryComboBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.acceptButton);
            this.Controls.Add(this.priceLabel);
            this.Controls.Add(this.priceTextBox);
            this.Controls.Add(this.codeTextBox);
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.codeLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Image = ((System.Drawing.Image)(resources.GetObject("$this.Image")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogProcedure";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
