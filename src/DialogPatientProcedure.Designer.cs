namespace Dalritor {
	partial class DialogPatientProcedure {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogPatientProcedure));
			this.dateAddedDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.datePerformedDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.jawComboBox = new System.Windows.Forms.ComboBox();
			this.userComboBox = new System.Windows.Forms.ComboBox();
			this.descriptionTextBox = new System.Windows.Forms.TextBox();
			this.anesthesiaComboBox = new System.Windows.Forms.ComboBox();
			this.materialComboBox = new System.Windows.Forms.ComboBox();
			this.elementTextBox = new System.Windows.Forms.TextBox();
			this.codeTextBox = new System.Windows.Forms.TextBox();
			this.colorComboBox = new System.Windows.Forms.ComboBox();
			this.specializationComboBox = new System.Windows.Forms.ComboBox();
			this.quantityTextBox = new System.Windows.Forms.TextBox();
			this.infoLabel = new System.Windows.Forms.Label();
			this.totalPriceTextBox = new System.Windows.Forms.Label();
			this.freeCheckBox = new System.Windows.Forms.CheckBox();
			this.invoiceDescriptionTextBox = new System.Windows.Forms.TextBox();
			this.authorizationNumberTextBox = new System.Windows.Forms.TextBox();
			this.priceMaterialTextBox = new System.Windows.Forms.TextBox();
			this.priceTechnicalTextBox = new System.Windows.Forms.TextBox();
			this.priceTextBox = new System.Windows.Forms.TextBox();
			this.acceptButton = new Dalritor.UI.SlButton();
			this.cancelButton = new Dalritor.UI.SlButton();
			System.Windows.Forms.GroupBox grpGeneral = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label dateAddedLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label jawLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label userLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label elementLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label anesthesiaLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label descriptionLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label materialLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label codeLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label dateTreatmentLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label specializationLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label colorLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.GroupBox grpFinancial = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label quantityLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label totalPriceLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label invoiceDescriptionLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label priceMaterialLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label authorizationNumberLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label priceTechnicalLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label priceLabel = new System.Windows.Forms.Label();
			grpGeneral.SuspendLayout();
			grpFinancial.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpGeneral
			// 
			resources.ApplyResources(grpGeneral, "grpGeneral");
			grpGeneral.Controls.Add(this.dateAddedDateTimePicker);
			grpGeneral.Controls.Add(this.datePerformedDateTimePicker);
			grpGeneral.Controls.Add(dateAddedLabel);
			grpGeneral.Controls.Add(jawLabel);
			grpGeneral.Controls.Add(this.jawComboBox);
			grpGeneral.Controls.Add(this.userComboBox);
			grpGeneral.Controls.Add(userLabel);
			grpGeneral.Controls.Add(elementLabel);
			grpGeneral.Controls.Add(this.descriptionTextBox);
			grpGeneral.Controls.Add(anesthesiaLabel);
			grpGeneral.Controls.Add(descriptionLabel);
			grpGeneral.Controls.Add(this.anesthesiaComboBox);
			grpGeneral.Controls.Add(this.materialComboBox);
			grpGeneral.Controls.Add(this.elementTextBox);
			grpGeneral.Controls.Add(materialLabel);
			grpGeneral.Controls.Add(codeLabel);
			grpGeneral.Controls.Add(dateTreatmentLabel);
			grpGeneral.Controls.Add(this.codeTextBox);
			grpGeneral.Controls.Add(this.colorComboBox);
			grpGeneral.Controls.Add(specializationLabel);
			grpGeneral.Controls.Add(colorLabel);
			grpGeneral.Controls.Add(this.specializationComboBox);
			grpGeneral.Name = "grpGeneral";
			grpGeneral.Text = "Procedure";
			grpGeneral.TabStop = false;
			// 
			// dateAddedDateTimePicker
			// 
			resources.ApplyResources(this.dateAddedDateTimePicker, "dateAddedDateTimePicker");
			this.dateAddedDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateAddedDateTimePicker.Name = "dateAddedDateTimePicker";
			// 
			// datePerformedDateTimePicker
			// 
			resources.ApplyResources(this.datePerformedDateTimePicker, "datePerformedDateTimePicker");
			this.datePerformedDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.datePerformedDateTimePicker.Name = "datePerformedDateTimePicker";
			// 
			// dateAddedLabel
			// 
			resources.ApplyResources(dateAddedLabel, "dateAddedLabel");
			dateAddedLabel.Name = "dateAddedLabel";
			// 
			// jawLabel
			// 
			resources.ApplyResources(jawLabel, "jawLabel");
			jawLabel.Name = "jawLabel";
			// 
			// jawComboBox
			// 
			resources.ApplyResources(this.jawComboBox, "jawComboBox");
			this.jawComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.jawComboBox.FormattingEnabled = true;
			this.jawComboBox.Items.AddRange(new object[] {
			resources.GetString("jawComboBox.Items"),
			resources.GetString("jawComboBox.Items1"),
			resources.GetString("jawComboBox.Items2")});
			this.jawComboBox.Name = "jawComboBox";
			// 
			// userComboBox
			// 
			resources.ApplyResources(this.userComboBox, "userComboBox");
			this.userComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.userComboBox.FormattingEnabled = true;
			this.userComboBox.Name = "userComboBox";
			// 
			// userLabel
			// 
			resources.ApplyResources(userLabel, "userLabel");
			userLabel.Name = "userLabel";
			// 
			// elementLabel
			// 
			resources.ApplyResources(elementLabel, "elementLabel");
			elementLabel.Name = "elementLabel";
			// 
			// descriptionTextBox
			// 
			resources.ApplyResources(this.descriptionTextBox, "descriptionTextBox");
			this.descriptionTextBox.Name = "descriptionTextBox";
			// 
			// anesthesiaLabel
			// 
			resources.ApplyResources(anesthesiaLabel, "anesthesiaLabel");
			anesthesiaLabel.Name = "anesthesiaLabel";
			// 
			// descriptionLabel
			// 
			resources.ApplyResources(descriptionLabel, "descriptionLabel");
			descriptionLabel.Name = "descriptionLabel";
			// 
			// anesthesiaComboBox
			// 
			resources.ApplyResources(this.anesthesiaComboBox, "anesthesiaComboBox");
			this.anesthesiaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.anesthesiaComboBox.FormattingEnabled = true;
			this.anesthesiaComboBox.Name = "anesthesiaComboBox";
			// 
			// materialComboBox
			// 
			resources.ApplyResources(this.materialComboBox, "materialComboBox");
			this.materialComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.materialComboBox.FormattingEnabled = true;
			this.materialComboBox.Name = "materialComboBox";
			// 
			// elementTextBox
			// 
			resources.ApplyResources(this.elementTextBox, "elementTextBox");
			this.elementTextBox.Name = "elementTextBox";
			this.elementTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.elementTextBox_KeyPress);
			this.elementTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.elementTextBox_Validating);
			// 
			// materialLabel
			// 
			resources.ApplyResources(materialLabel, "materialLabel");
			materialLabel.Name = "materialLabel";
			// 
			// codeLabel
			// 
			resources.ApplyResources(codeLabel, "codeLabel");
			codeLabel.Name = "codeLabel";
			// 
			// dateTreatmentLabel
			// 
			resources.ApplyResources(dateTreatmentLabel, "dateTreatmentLabel");
			dateTreatmentLabel.Name = "dateTreatmentLabel";
			// 
			// codeTextBox
			// 
			resources.ApplyResources(this.codeTextBox, "codeTextBox");
			this.codeTextBox.Name = "codeTextBox";
			this.codeTextBox.ReadOnly = true;
			this.codeTextBox.TabStop = false;
			// 
			// colorComboBox
			// 
			resources.ApplyResources(this.colorComboBox, "colorComboBox");
			this.colorComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.colorComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.colorComboBox.FormattingEnabled = true;
			this.colorComboBox.Items.AddRange(new object[] {
			resources.GetString("colorComboBox.Items"),
			resources.GetString("colorComboBox.Items1"),
			resources.GetString("colorComboBox.Items2"),
			resources.GetString("colorComboBox.Items3"),
			resources.GetString("colorComboBox.Items4"),
			resources.GetString("colorComboBox.Items5"),
			resources.GetString("colorComboBox.Items6"),
			resources.GetString("colorComboBox.Items7"),
			resources.GetString("colorComboBox.Items8"),
			resources.GetString("colorComboBox.Items9"),
			resources.GetString("colorComboBox.Items10"),
			resources.GetString("colorComboBox.Items11"),
			resources.GetString("colorComboBox.Items12"),
			resources.GetString("colorComboBox.Items13"),
			resources.GetString("colorComboBox.Items14"),
			resources.GetString("colorComboBox.Items15"),
			resources.GetString("colorComboBox.Items16"),
			resources.GetString("colorComboBox.Items17"),
			resources.GetString("colorComboBox.Items18")});
			this.colorComboBox.Name = "colorComboBox";
			// 
			// specializationLabel
			// 
			resources.ApplyResources(specializationLabel, "specializationLabel");
			specializationLabel.Name = "specializationLabel";
			// 
			// colorLabel
			// 
			resources.ApplyResources(colorLabel, "colorLabel");
			colorLabel.Name = "colorLabel";
			// 
			// specializationComboBox
			// 
			resources.ApplyResources(this.specializationComboBox, "specializationComboBox");
			this.specializationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.specializationComboBox.FormattingEnabled = true;
			this.specializationComboBox.Name = "specializationComboBox";
			// 
			// grpFinancial
			// 
			resources.ApplyResources(grpFinancial, "grpFinancial");
			grpFinancial.Controls.Add(this.quantityTextBox);
			grpFinancial.Controls.Add(quantityLabel);
			grpFinancial.Controls.Add(this.infoLabel);
			grpFinancial.Controls.Add(this.totalPriceTextBox);
			grpFinancial.Controls.Add(totalPriceLabel);
			grpFinancial.Controls.Add(this.freeCheckBox);
			grpFinancial.Controls.Add(this.invoiceDescriptionTextBox);
			grpFinancial.Controls.Add(invoiceDescriptionLabel);
			grpFinancial.Controls.Add(priceMaterialLabel);
			grpFinancial.Controls.Add(this.authorizationNumberTextBox);
			grpFinancial.Controls.Add(this.priceMaterialTextBox);
			grpFinancial.Controls.Add(authorizationNumberLabel);
			grpFinancial.Controls.Add(this.priceTechnicalTextBox);
			grpFinancial.Controls.Add(this.priceTextBox);
			grpFinancial.Controls.Add(priceTechnicalLabel);
			grpFinancial.Controls.Add(priceLabel);
			grpFinancial.Name = "grpFinancial";
			grpFinancial.Text = "Billing";
			grpFinancial.TabStop = false;
			// 
			// quantityTextBox
			// 
			resources.ApplyResources(this.quantityTextBox, "quantityTextBox");
			this.quantityTextBox.Name = "quantityTextBox";
			this.quantityTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.quantityTextBox_KeyPress);
			this.quantityTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.quantityTextBox_Validating);
			// 
			// quantityLabel
			// 
			resources.ApplyResources(quantityLabel, "quantityLabel");
			quantityLabel.Name = "quantityLabel";
			// 
			// infoLabel
			// 
			resources.ApplyResources(this.infoLabel, "infoLabel");
			this.infoLabel.ForeColor = System.Drawing.Color.Red;
			this.infoLabel.Name = "infoLabel";
			// 
			// totalPriceTextBox
			// 
			resources.ApplyResources(this.totalPriceTextBox, "totalPriceTextBox");
			this.totalPriceTextBox.ForeColor = System.Drawing.Color.Green;
			this.totalPriceTextBox.Name = "totalPriceTextBox";
			// 
			// totalPriceLabel
			// 
			resources.ApplyResources(totalPriceLabel, "totalPriceLabel");
			totalPriceLabel.Name = "totalPriceLabel";
			// 
			// freeCheckBox
			// 
			resources.ApplyResources(this.freeCheckBox, "freeCheckBox");
			this.freeCheckBox.Name = "freeCheckBox";
			this.freeCheckBox.UseVisualStyleBackColor = true;
			this.freeCheckBox.CheckedChanged += new System.EventHandler(this.freeCheckBox_CheckedChanged);
			// 
			// invoiceDescriptionTextBox
			// 
			resources.ApplyResources(this.invoiceDescriptionTextBox, "invoiceDescriptionTextBox");
			this.invoiceDescriptionTextBox.Name = "invoiceDescriptionTextBox";
			// 
			// invoiceDescriptionLabel
			// 
			resources.ApplyResources(invoiceDescriptionLabel, "invoiceDescriptionLabel");
			invoiceDescriptionLabel.Name = "invoiceDescriptionLabel";
			// 
			// priceMaterialLabel
			// 
			resources.ApplyResources(priceMaterialLabel, "priceMaterialLabel");
			priceMaterialLabel.Name = "priceMaterialLabel";
			// 
			// authorizationNumberTextBox
			// 
			resources.ApplyResources(this.authorizationNumberTextBox, "authorizationNumberTextBox");
			this.authorizationNumberTextBox.Name = "authorizationNumberTextBox";
			// 
			// priceMaterialTextBox
			// 
			resources.ApplyResources(this.priceMaterialTextBox, "priceMaterialTextBox");
			this.priceMaterialTextBox.Name = "priceMaterialTextBox";
			this.priceMaterialTextBox.TabStop = false;
			this.priceMaterialTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.materialCostTextBox_Validating);
			// 
			// authorizationNumberLabel
			// 
			resources.ApplyResources(authorizationNumberLabel, "authorizationNumberLabel");
			authorizationNumberLabel.Name = "authorizationNumberLabel";
			// 
			// priceTechnicalTextBox
			// 
			resources.ApplyResources(this.priceTechnicalTextBox, "priceTechnicalTextBox");
			this.priceTechnicalTextBox.Name = "priceTechnicalTextBox";
			this.priceTechnicalTextBox.TabStop = false;
			this.priceTechnicalTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.technicalCostTextBox_Validating);
			// 
			// priceTextBox
			// 
			resources.ApplyResources(this.priceTextBox, "priceTextBox");
			this.priceTextBox.Name = "priceTextBox";
			this.priceTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.priceTextBox_Validating);
			// 
			// priceTechnicalLabel
			// 
			resources.ApplyResources(priceTechnicalLabel, "priceTechnicalLabel");
			priceTechnicalLabel.Name = "priceTechnicalLabel";
			// 
			// priceLabel
			// 
			resources.ApplyResources(priceLabel, "priceLabel");
			priceLabel.Name = "priceLabel";
			// 
			// acceptButton
			// 
			resources.ApplyResources(this.acceptButton, "acceptButton");
			this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.acceptButton.Image = null;
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Style = Dalritor.UI.SlButtonStyle.Primary;
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Image = null;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Style = Dalritor.UI.SlButtonStyle.Default;
			// 
			// DialogPatientProcedure
			// 
			this.AcceptButton = this.acceptButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.acceptButton);
			this.Controls.Add(grpFinancial);
			this.Controls.Add(grpGeneral);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogPatientProcedure";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			grpGeneral.ResumeLayout(false);
			grpGeneral.PerformLayout();
			grpFinancial.ResumeLayout(false);
			grpFinancial.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ComboBox userComboBox;
		private System.Windows.Forms.TextBox descriptionTextBox;
		private System.Windows.Forms.TextBox priceTextBox;
		private System.Windows.Forms.TextBox elementTextBox;
		private System.Windows.Forms.TextBox codeTextBox;
		private System.Windows.Forms.TextBox authorizationNumberTextBox;
		private System.Windows.Forms.ComboBox specializationComboBox;
		private System.Windows.Forms.TextBox invoiceDescriptionTextBox;
		private System.Windows.Forms.ComboBox anesthesiaComboBox;
		private System.Windows.Forms.ComboBox materialComboBox;
		private System.Windows.Forms.ComboBox colorComboBox;
		private System.Windows.Forms.TextBox priceMaterialTextBox;
		private System.Windows.Forms.TextBox priceTechnicalTextBox;
		private System.Windows.Forms.CheckBox freeCheckBox;
		private System.Windows.Forms.Label infoLabel;
		private System.Windows.Forms.Label totalPriceTextBox;
		private System.Windows.Forms.TextBox quantityTextBox;
		private Dalritor.UI.SlButton acceptButton;
		private Dalritor.UI.SlButton cancelButton;
		private System.Windows.Forms.ComboBox jawComboBox;
		private System.Windows.Forms.DateTimePicker dateAddedDateTimePicker;
		private System.Windows.Forms.DateTimePicker datePerformedDateTimePicker;
	}
}
