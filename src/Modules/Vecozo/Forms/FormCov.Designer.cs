using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Dalritor.Modules.Vecozo.Forms
{
    [ExcludeFromCodeCoverage]
    partial class FormCov
    {
        private IContainer components = null;
        private Button buttonCancel;
        private Button buttonAccept;
        private GroupBox groupBoxResults;
        private Label label3;
        private ListView policiesListView;
        private ColumnHeader policyNumberColumnHeader;
        private ColumnHeader typeColumnHeader;
        private ColumnHeader codeColumnHeader;
        private ColumnHeader descriptionColumnHeader;
        private ColumnHeader startingDateColumnHeader;
        private ColumnHeader endDateColumnHeader;
        private Label labelDeceased;
        private RadioButton radioButtonBsn;
        private Label labelBirthDate;
        private TextBox textBoxPolicyNumber;
        private TextBox textBoxHouseNumberExt;
        private TextBox textBoxHouseNumber;
        private TextBox textBoxPostalCode;
        private Label labelPostalCode;
        private Label labelHouseNumber;
        private TextBox textBoxBsn;
        private PictureBox pictureBoxGender;
        private RadioButton radioButtonPolicyNumber;
        private RadioButton radioButtonAddress;
        private Label labelSearchPath;
        private GroupBox groupBoxCriteria;
        private Button buttonSearch;
        private DateTimePicker birthDatePicker;
        private TextBox textBoxResultLastName;
        private TextBox textBoxResultLastNamePrefix;
        private TextBox textBoxResultInitials;
        private Label labelResultGender;
        private Label labelResultBirthDate;
        private TextBox textBoxResultBirthDate;
        private Label labelResultLastName;
        private Label labelResultLastNamePrefix;
        private Label labelResultInitials;
        private Label labelResultBsn;
        private TextBox textBoxResultBsn;

        /// <summary>
        ///  Clean up any resources being used.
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

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            buttonCancel = new Button();
            buttonAccept = new Button();
            groupBoxResults = new GroupBox();
            labelDeceased = new Label();
            pictureBoxGender = new PictureBox();
            label3 = new Label();
            policiesListView = new ListView();
            policyNumberColumnHeader = new ColumnHeader();
            typeColumnHeader = new ColumnHeader();
            codeColumnHeader = new ColumnHeader();
            descriptionColumnHeader = new ColumnHeader();
            startingDateColumnHeader = new ColumnHeader();
            endDateColumnHeader = new ColumnHeader();
            textBoxResultLastName = new TextBox();
            textBoxResultLastNamePrefix = new TextBox();
            textBoxResultInitials = new TextBox();
            labelResultGender = new Label();
            labelResultBirthDate = new Label();
            textBoxResultBirthDate = new TextBox();
            labelResultLastName = new Label();
            labelResultLastNamePrefix = new Label();
            labelResultInitials = new Label();
            labelResultBsn = new Label();
            textBoxResultBsn = new TextBox();
            radioButtonBsn = new RadioButton();
            labelBirthDate = new Label();
            textBoxPolicyNumber = new TextBox();
            textBoxHouseNumberExt = new TextBox();
            textBoxHouseNumber = new TextBox();
            textBoxPostalCode = new TextBox();
            labelPostalCode = new Label();
            labelHouseNumber = new Label();
            textBoxBsn = new TextBox();
            radioButtonPolicyNumber = new RadioButton();
            radioButtonAddress = new RadioButton();
            labelSearchPath = new Label();
            groupBoxCriteria = new GroupBox();
            birthDatePicker = new DateTimePicker();
            buttonSearch = new Button();

            groupBoxResults.SuspendLayout();
            ((ISupportInitialize)pictureBoxGender).BeginInit();
            groupBoxCriteria.SuspendLayout();
            SuspendLayout();

            buttonCancel.Anchor = AnchorStyles.Bottom;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(405, 628);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(110, 30);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "&Annuleren";

            buttonAccept.Anchor = AnchorStyles.Bottom;
            buttonAccept.DialogResult = DialogResult.OK;
            buttonAccept.Enabled = false;
            buttonAccept.Location = new System.Drawing.Point(289, 628);
            buttonAccept.Name = "buttonAccept";
            buttonAccept.Size = new System.Drawing.Size(110, 30);
            buttonAccept.TabIndex = 2;
            buttonAccept.Text = "&Overnemen";

            groupBoxResults.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            groupBoxResults.Controls.Add(labelDeceased);
            groupBoxResults.Controls.Add(pictureBoxGender);
            groupBoxResults.Controls.Add(label3);
            groupBoxResults.Controls.Add(policiesListView);
            groupBoxResults.Controls.Add(textBoxResultLastName);
            groupBoxResults.Controls.Add(textBoxResultLastNamePrefix);
            groupBoxResults.Controls.Add(textBoxResultInitials);
            groupBoxResults.Controls.Add(labelResultGender);
            groupBoxResults.Controls.Add(labelResultBirthDate);
            groupBoxResults.Controls.Add(textBoxResultBirthDate);
            groupBoxResults.Controls.Add(labelResultLastName);
            groupBoxResults.Controls.Add(labelResultLastNamePrefix);
            groupBoxResults.Controls.Add(labelResultInitials);
            groupBoxResults.Controls.Add(labelResultBsn);
            groupBoxResults.Controls.Add(textBoxResultBsn);
            groupBoxResults.Location = new System.Drawing.Point(13, 184);
            groupBoxResults.Name = "groupBoxResults";
            groupBoxResults.Size = new System.Drawing.Size(778, 438);
            groupBoxResults.TabIndex = 1;
            groupBoxResults.TabStop = false;
            groupBoxResults.Text = "Resultaat";

            labelDeceased.Anchor = AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;
            labelDeceased.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            labelDeceased.ForeColor = System.Drawing.Color.Red;
            labelDeceased.Location = new System.Drawing.Point(6, 415);
            labelDeceased.Name = "labelDeceased";
            labelDeceased.Size = new System.Drawing.Size(766, 20);
            labelDeceased.TabIndex = 13;
            labelDeceased.Text = "Deze patiënt is overleden";
            labelDeceased.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            labelDeceased.Visible = false;

            pictureBoxGender.Location = new System.Drawing.Point(714, 45);
            pictureBoxGender.Name = "pictureBoxGender";
            pictureBoxGender.Size = new System.Drawing.Size(16, 16);
            pictureBoxGender.TabIndex = 30;
            pictureBoxGender.TabStop = false;

            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(6, 77);
            label3.Margin = new Padding(3, 10, 3, 5);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(259, 15);
            label3.TabIndex = 11;
            label3.Text = "Deze patiënt beschikt over de volgende polissen";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            policiesListView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            policiesListView.Columns.AddRange(new ColumnHeader[] { policyNumberColumnHeader, typeColumnHeader, codeColumnHeader, descriptionColumnHeader, startingDateColumnHeader, endDateColumnHeader });
            policiesListView.FullRowSelect = true;
            policiesListView.GridLines = true;
            policiesListView.HideSelection = false;
            policiesListView.Location = new System.Drawing.Point(6, 100);
            policiesListView.Name = "policiesListView";
            policiesListView.Size = new System.Drawing.Size(766, 312);
            policiesListView.TabIndex = 12;
            policiesListView.UseCompatibleStateImageBehavior = false;
            policiesListView.View = View.Details;

            policyNumberColumnHeader.Text = "Polisnummer";
            policyNumberColumnHeader.Width = 120;

            typeColumnHeader.Text = "Soort";
            typeColumnHeader.Width = 100;

            codeColumnHeader.Text = "Code";
            codeColumnHeader.Width = 80;

            descriptionColumnHeader.Text = "Omschrijving";
            descriptionColumnHeader.Width = 200;

            startingDateColumnHeader.Text = "Startdatum";
            startingDateColumnHeader.Width = 100;

            endDateColumnHeader.Text = "Einddatum";
            endDateColumnHeader.Width = 100;

            textBoxResultLastName.Location = new System.Drawing.Point(323, 41);
            textBoxResultLastName.Name = "textBoxResultLastName";
            textBoxResultLastName.ReadOnly = true;
            textBoxResultLastName.Size = new System.Drawing.Size(250, 23);
            textBoxResultLastName.TabIndex = 7;
            textBoxResultLastName.TabStop = false;

            textBoxResultLastNamePrefix.Location = new System.Drawing.Point(217, 41);
            textBoxResultLastNamePrefix.Name = "textBoxResultLastNamePrefix";
            textBoxResultLastNamePrefix.ReadOnly = true;
            textBoxResultLastNamePrefix.Size = new System.Drawing.Size(100, 23);
            textBoxResultLastNamePrefix.TabIndex = 5;
            textBoxResultLastNamePrefix.TabStop = false;

            textBoxResultInitials.Location = new System.Drawing.Point(111, 41);
            textBoxResultInitials.Name = "textBoxResultInitials";
            textBoxResultInitials.ReadOnly = true;
            textBoxResultInitials.Size = new System.Drawing.Size(100, 23);
            textBoxResultInitials.TabIndex = 3;
            textBoxResultInitials.TabStop = false;

            labelResultGender.AutoSize = true;
            labelResultGender.Location = new System.Drawing.Point(696, 23);
            labelResultGender.Name = "labelResultGender";
            labelResultGender.Size = new System.Drawing.Size(52, 15);
            labelResultGender.TabIndex = 10;
            labelResultGender.Text = "Geslacht";
            labelResultGender.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            labelResultBirthDate.AutoSize = true;
            labelResultBirthDate.Location = new System.Drawing.Point(576, 23);
            labelResultBirthDate.Name = "labelResultBirthDate";
            labelResultBirthDate.Size = new System.Drawing.Size(91, 15);
            labelResultBirthDate.TabIndex = 8;
            labelResultBirthDate.Text = "Geboortedatum";
            labelResultBirthDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            textBoxResultBirthDate.Location = new System.Drawing.Point(579, 41);
            textBoxResultBirthDate.Name = "textBoxResultBirthDate";
            textBoxResultBirthDate.ReadOnly = true;
            textBoxResultBirthDate.Size = new System.Drawing.Size(100, 23);
            textBoxResultBirthDate.TabIndex = 9;
            textBoxResultBirthDate.TabStop = false;

            labelResultLastName.AutoSize = true;
            labelResultLastName.Location = new System.Drawing.Point(320, 23);
            labelResultLastName.Name = "labelResultLastName";
            labelResultLastName.Size = new System.Drawing.Size(72, 15);
            labelResultLastName.TabIndex = 6;
            labelResultLastName.Text = "Achternaam";
            labelResultLastName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            labelResultLastNamePrefix.AutoSize = true;
            labelResultLastNamePrefix.Location = new System.Drawing.Point(214, 23);
            labelResultLastNamePrefix.Name = "labelResultLastNamePrefix";
            labelResultLastNamePrefix.Size = new System.Drawing.Size(83, 15);
            labelResultLastNamePrefix.TabIndex = 4;
            labelResultLastNamePrefix.Text = "Tussenvoegsel";
            labelResultLastNamePrefix.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            labelResultInitials.AutoSize = true;
            labelResultInitials.Location = new System.Drawing.Point(108, 23);
            labelResultInitials.Name = "labelResultInitials";
            labelResultInitials.Size = new System.Drawing.Size(49, 15);
            labelResultInitials.TabIndex = 2;
            labelResultInitials.Text = "Initialen";
            labelResultInitials.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            labelResultBsn.AutoSize = true;
            labelResultBsn.Location = new System.Drawing.Point(6, 23);
            labelResultBsn.Name = "labelResultBsn";
            labelResultBsn.Size = new System.Drawing.Size(29, 15);
            labelResultBsn.TabIndex = 0;
            labelResultBsn.Text = "BSN";
            labelResultBsn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            textBoxResultBsn.Location = new System.Drawing.Point(6, 41);
            textBoxResultBsn.Name = "textBoxResultBsn";
            textBoxResultBsn.ReadOnly = true;
            textBoxResultBsn.Size = new System.Drawing.Size(100, 23);
            textBoxResultBsn.TabIndex = 1;
            textBoxResultBsn.TabStop = false;

            radioButtonBsn.AutoSize = true;
            radioButtonBsn.Checked = true;
            radioButtonBsn.Location = new System.Drawing.Point(120, 60);
            radioButtonBsn.Margin = new Padding(3, 0, 3, 3);
            radioButtonBsn.Name = "radioButtonBsn";
            radioButtonBsn.Size = new System.Drawing.Size(47, 19);
            radioButtonBsn.TabIndex = 3;
            radioButtonBsn.TabStop = true;
            radioButtonBsn.Text = "BSN";
            radioButtonBsn.UseVisualStyleBackColor = true;
            radioButtonBsn.CheckedChanged += RadioButtonBsn_CheckedChanged;

            labelBirthDate.AutoSize = true;
            labelBirthDate.Location = new System.Drawing.Point(23, 30);
            labelBirthDate.Name = "labelBirthDate";
            labelBirthDate.Size = new System.Drawing.Size(91, 15);
            labelBirthDate.TabIndex = 0;
            labelBirthDate.Text = "Geboortedatum";
            labelBirthDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            textBoxPolicyNumber.Enabled = false;
            textBoxPolicyNumber.Location = new System.Drawing.Point(246, 85);
            textBoxPolicyNumber.MaxLength = 15;
            textBoxPolicyNumber.Name = "textBoxPolicyNumber";
            textBoxPolicyNumber.Size = new System.Drawing.Size(140, 23);
            textBoxPolicyNumber.TabIndex = 6;

            textBoxHouseNumberExt.Enabled = false;
            textBoxHouseNumberExt.Location = new System.Drawing.Point(561, 114);
            textBoxHouseNumberExt.MaxLength = 6;
            textBoxHouseNumberExt.Name = "textBoxHouseNumberExt";
            textBoxHouseNumberExt.Size = new System.Drawing.Size(60, 23);
            textBoxHouseNumberExt.TabIndex = 12;

            textBoxHouseNumber.Enabled = false;
            textBoxHouseNumber.Location = new System.Drawing.Point(505, 114);
            textBoxHouseNumber.MaxLength = 5;
            textBoxHouseNumber.Name = "textBoxHouseNumber";
            textBoxHouseNumber.Size = new System.Drawing.Size(50, 23);
            textBoxHouseNumber.TabIndex = 11;
            textBoxHouseNumber.KeyPress += TextBoxHouseNumber_KeyPress;

            textBoxPostalCode.Enabled = false;
            textBoxPostalCode.Location = new System.Drawing.Point(505, 85);
            textBoxPostalCode.MaxLength = 9;
            textBoxPostalCode.Name = "textBoxPostalCode";
            textBoxPostalCode.Size = new System.Drawing.Size(70, 23);
            textBoxPostalCode.TabIndex = 9;

            labelPostalCode.AutoSize = true;
            labelPostalCode.Location = new System.Drawing.Point(443, 88);
            labelPostalCode.Name = "labelPostalCode";
            labelPostalCode.Size = new System.Drawing.Size(56, 15);
            labelPostalCode.TabIndex = 8;
            labelPostalCode.Text = "Postcode";
            labelPostalCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            labelHouseNumber.AutoSize = true;
            labelHouseNumber.Location = new System.Drawing.Point(422, 117);
            labelHouseNumber.Name = "labelHouseNumber";
            labelHouseNumber.Size = new System.Drawing.Size(77, 15);
            labelHouseNumber.TabIndex = 10;
            labelHouseNumber.Text = "Huisnummer";
            labelHouseNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            textBoxBsn.Location = new System.Drawing.Point(120, 85);
            textBoxBsn.MaxLength = 9;
            textBoxBsn.Name = "textBoxBsn";
            textBoxBsn.Size = new System.Drawing.Size(90, 23);
            textBoxBsn.TabIndex = 4;
            textBoxBsn.KeyPress += TextBoxBsn_KeyPress;

            radioButtonPolicyNumber.AutoSize = true;
            radioButtonPolicyNumber.Location = new System.Drawing.Point(246, 60);
            radioButtonPolicyNumber.Margin = new Padding(3, 0, 3, 3);
            radioButtonPolicyNumber.Name = "radioButtonPolicyNumber";
            radioButtonPolicyNumber.Size = new System.Drawing.Size(96, 19);
            radioButtonPolicyNumber.TabIndex = 5;
            radioButtonPolicyNumber.Text = "Polisnummer";
            radioButtonPolicyNumber.UseVisualStyleBackColor = true;
            radioButtonPolicyNumber.CheckedChanged += RadioButtonPolicyNumber_CheckedChanged;

            radioButtonAddress.AutoSize = true;
            radioButtonAddress.Location = new System.Drawing.Point(505, 60);
            radioButtonAddress.Margin = new Padding(3, 0, 3, 3);
            radioButtonAddress.Name = "radioButtonAddress";
            radioButtonAddress.Size = new System.Drawing.Size(55, 19);
            radioButtonAddress.TabIndex = 7;
            radioButtonAddress.Text = "Adres";
            radioButtonAddress.UseVisualStyleBackColor = true;
            radioButtonAddress.CheckedChanged += RadioButtonAddress_CheckedChanged;

            labelSearchPath.AutoSize = true;
            labelSearchPath.Location = new System.Drawing.Point(42, 88);
            labelSearchPath.Margin = new Padding(3, 10, 3, 0);
            labelSearchPath.Name = "labelSearchPath";
            labelSearchPath.Size = new System.Drawing.Size(72, 15);
            labelSearchPath.TabIndex = 2;
            labelSearchPath.Text = "Zoeken naar";
            labelSearchPath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            groupBoxCriteria.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxCriteria.Controls.Add(radioButtonBsn);
            groupBoxCriteria.Controls.Add(birthDatePicker);
            groupBoxCriteria.Controls.Add(radioButtonPolicyNumber);
            groupBoxCriteria.Controls.Add(radioButtonAddress);
            groupBoxCriteria.Controls.Add(buttonSearch);
            groupBoxCriteria.Controls.Add(labelBirthDate);
            groupBoxCriteria.Controls.Add(labelSearchPath);
            groupBoxCriteria.Controls.Add(textBoxPolicyNumber);
            groupBoxCriteria.Controls.Add(textBoxHouseNumberExt);
            groupBoxCriteria.Controls.Add(textBoxPostalCode);
            groupBoxCriteria.Controls.Add(textBoxBsn);
            groupBoxCriteria.Controls.Add(textBoxHouseNumber);
            groupBoxCriteria.Controls.Add(labelHouseNumber);
            groupBoxCriteria.Controls.Add(labelPostalCode);
            groupBoxCriteria.Location = new System.Drawing.Point(13, 18);
            groupBoxCriteria.Name = "groupBoxCriteria";
            groupBoxCriteria.Size = new System.Drawing.Size(778, 160);
            groupBoxCriteria.TabIndex = 0;
            groupBoxCriteria.TabStop = false;
            groupBoxCriteria.Text = "Zoekcriteria";

            birthDatePicker.Format = DateTimePickerFormat.Short;
            birthDatePicker.Location = new System.Drawing.Point(120, 27);
            birthDatePicker.Margin = new Padding(3, 3, 3, 10);
            birthDatePicker.Name = "birthDatePicker";
            birthDatePicker.Size = new System.Drawing.Size(116, 23);
            birthDatePicker.TabIndex = 1;

            buttonSearch.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonSearch.Location = new System.Drawing.Point(662, 85);
            buttonSearch.Name = "buttonSearch";
            buttonSearch.Size = new System.Drawing.Size(110, 52);
            buttonSearch.TabIndex = 13;
            buttonSearch.Text = "Zoeken";
            buttonSearch.Click += ButtonSearch_Click;

            AcceptButton = (IButtonControl)buttonSearch;
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = (IButtonControl)buttonCancel;
            ClientSize = new System.Drawing.Size(804, 671);
            Controls.Add(groupBoxCriteria);
            Controls.Add(groupBoxResults);
            Controls.Add(buttonAccept);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormCov";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Controle op verzekeringsgegevens (COV)";
            Load += FormCov_Load;
            groupBoxResults.ResumeLayout(false);
            groupBoxResults.PerformLayout();
            ((ISupportInitialize)pictureBoxGender).EndInit();
            groupBoxCriteria.ResumeLayout(false);
            groupBoxCriteria.PerformLayout();
            ResumeLayout(false);
        }
    }
}
