using Dalritor.UI;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    partial class DialogPatient
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DialogPatient));
            this.patientTabControl = new TabControl();
            TabPage detailsTabPage = new TabPage();
            TabPage appointmentsTabPage = new TabPage();
            GroupBox generalInformationGroupBox = new GroupBox();
            GroupBox addressGroupBox = new GroupBox();
            GroupBox insuranceGroupBox = new GroupBox();
            GroupBox emergencyGroupBox = new GroupBox();
            GroupBox preferencesGroupBox = new GroupBox();
            this.medicalTabPage = new TabPage();
            this.parodontalTabPage = new TabPage();
            this.financialTabPage = new TabPage();
            this.documentsTabPage = new TabPage();
            this.xRayPhotoTab = new TabPage();
            this.communicationTabPage = new TabPage();
            this.notesTabPage = new TabPage();
            this.userComboBox = new ComboBox();
            this.patientTypeComboBox = new ComboBox();
            this.firstNameTextBox = new TextBox();
            this.lastNamePrefixLabel = new Label();
            this.lastNamePrefixTextBox = new TextBox();
            this.lastNameTextBox = new TextBox();
            this.initialsTextBox = new TextBox();
            this.genderComboBox = new ComboBox();
            this.dateOfBirthDateTimePicker = new DateTimePicker();
            this.ageLabel = new Label();
            this.ssnTextBox = new TextBox();
            this.identificationComboBox = new ComboBox();
            this.identityNumberTextBox = new TextBox();
            this.identitySerialTextBox = new TextBox();
            this.referrerComboBox = new ComboBox();
            this.inactiveCheckBox = new CheckBox();
            this.deceasedCheckBox = new CheckBox();
            this.postalCodeTextBox = new TextBox();
            this.streetHouseNrTextBox = new TextBox();
            this.streetHouseNrExtTextBox = new TextBox();
            this.streetNameTextBox = new TextBox();
            this.cityTextBox = new TextBox();
            this.countryComboBox = new ComboBox();
            this.phonePrivateTextBox = new TextBox();
            this.phoneWorkTextBox = new TextBox();
            this.phoneMobileTextBox = new TextBox();
            this.emailPrivateTextBox = new TextBox();
            this.emailCCTextBox = new TextBox();
            this.insurerComboBox = new ComboBox();
            this.uzoviTextBox = new TextBox();
            this.insurancePolicyNumberTextBox = new TextBox();
            this.photoPictureBox = new PictureBox();
            this.selectImageButton = new SlButton();
            this.reminderButton = new Button();
            this.addressLabelButton = new SlButton();
            this.smsButton = new SlButton();
            this.emailButton = new SlButton();
            this.prescriptionButton = new SlButton();
            this.covButton = new SlButtonStatus();
            this.buttonUzi = new Button();
            this.acceptButton = new SlButton();
            this.cancelButton = new SlButton();
            this.btnPrintPatientFiles = new SlButton();
            this.stateImageList = new ImageList(this.components);
            this.medicalTabControl = new TabControl();
            this.patientParodontalDataGridView = new DataGridView();
            this.parodontalDateTextBoxColumn = new DataGridViewTextBoxColumn();
            this.parodontalUserTextBoxColumn = new DataGridViewTextBoxColumn();
            this.patientParodontalBindingSource = new BindingSource(this.components);
            this.parodontalNewButton = new Button();
            this.parodontalSaveButton = new Button();
            this.printButton = new Button();
            this.bleedingIndexLabel = new Label();
            this.plaqueIndexLabel = new Label();
            this.parodontalNotesTextBox = new TextBox();
            this.parodontalControl = new Paro.ParoControl();
            this.parodontalPrintDocument = new System.Drawing.Printing.PrintDocument();
            this.parodontalPrintDialog = new PrintPreviewDialog();
            this.patientInvoicesDataGridView = new DataGridView();
            this.invoiceNumberTextBoxColumn = new DataGridViewTextBoxColumn();
            this.invoiceDateTextBoxColumn = new DataGridViewTextBoxColumn();
            this.dueDateTextBoxColumn = new DataGridViewTextBoxColumn();
            this.statusTextBoxColumn = new DataGridViewTextBoxColumn();
            this.invoiceTotalTextBoxColumn = new DataGridViewTextBoxColumn();
            this.invoiceTotalPaidTextBoxColumn = new DataGridViewTextBoxColumn();
            this.invoicesBindingSource = new BindingSource(this.components);
            this.invoicePaymentButton = new SlButton();
            this.invoiceCreditButton = new SlButton();
            this.invoicePrintButton = new SlButton();
            this.patientDocumentsDataGridView = new DataGridView();
            this.documentDateTextBoxColumn = new DataGridViewTextBoxColumn();
            this.documentDescriptionTextBoxColumn = new DataGridViewTextBoxColumn();
            this.createByUserNameColumn = new DataGridViewTextBoxColumn();
            this.includeInPatientFilesColumn = new DataGridViewCheckBoxColumn();
            this.patientDocumentsBindingSource = new BindingSource(this.components);
            this.patientDocumentsContextMenuStrip = new ContextMenuStrip(this.components);
            this.patientDocumentDeleteToolStripMenuItem = new ToolStripMenuItem();
            this.includeInPatientFilesToolStripMenuItem = new ToolStripMenuItem();
            this.patientDocumentNewButton = new SlButton();
            this.patientDocumentImportButton = new SlButton();
            this.xRayPhotoGrid = new DataGridView();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            this.importXRayPhotoBtn = new SlButton();
            this.communicationDataGridView = new DataGridView();
            this.communicationDateTextBoxColumn = new DataGridViewTextBoxColumn();
            this.communicationUserTextBoxColumn = new DataGridViewTextBoxColumn();
            this.communicationTypeTextBoxColumn = new DataGridViewTextBoxColumn();
            this.communicationDescriptionTextBoxColumn = new DataGridViewTextBoxColumn();
            this.communicationBindingSource = new BindingSource(this.components);
            this.appointmentsLabel = new Label();
            this.appointmentsDataGridView = new DataGridView();
            this.appointmentDateTextBoxColumn = new DataGridViewTextBoxColumn();
            this.appointmentUserTextBoxColumn = new DataGridViewTextBoxColumn();
            this.appointmentCategoryTextBoxColumn = new DataGridViewTextBoxColumn();
            this.appointmentStatusTextBoxColumn = new DataGridViewTextBoxColumn();
            this.appointmentsBindingSource = new BindingSource(this.components);
            this.recallsDataGridView = new DataGridView();
            this.recallDateTextBoxColumn = new DataGridViewTextBoxColumn();
            this.recallTypeTextBoxColumn = new DataGridViewTextBoxColumn();
            this.patientRecallsBindingSource = new BindingSource(this.components);
            this.addRecallLinkLabel = new LinkLabel();
            this.mondayCheckBox = new CheckBox();
            this.tuesdayCheckBox = new CheckBox();
            this.wednesdayCheckBox = new CheckBox();
            this.thursdayCheckBox = new CheckBox();
            this.fridayCheckBox = new CheckBox();
            this.saturdayCheckBox = new CheckBox();
            this.sundayCheckBox = new CheckBox();
            this.appointmentFromLabel = new Label();
            this.appointmentFromTextBox = new TextBox();
            this.appointmentToLabel = new Label();
            this.appointmentToTextBox = new TextBox();
            this.emailAppointmentCheckBox = new CheckBox();
            this.emailAppointmentReminderCheckBox = new CheckBox();
            this.smsAppointmentCheckBox = new CheckBox();
            this.smsAppointmentReminderCheckBox = new CheckBox();
            this.remarksTextBox = new TextBox();
            this.notesTextBox = new TextBox();
            this.newPatientNoteButton = new SlButton();
            this.emergencyCheckBox = new CheckBox();
            this.accidentCheckBox = new CheckBox();
            this.dentistNameTextBox = new TextBox();
            this.dentistAddressTextBox = new TextBox();
            this.dentistEmailTextBox = new TextBox();
            this.SuspendLayout();
            // 
            // stateImageList: OK, Warning, Unspecified
            // 
            this.stateImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.stateImageList.ImageSize = new Size(16, 16);
            this.stateImageList.Images.Add("ok", (Image)resources.GetObject("stateOk"));
            this.stateImageList.Images.Add("warning", (Image)resources.GetObject("stateWarning"));
            this.stateImageList.Images.Add("unspecified", (Image)resources.GetObject("stateUnspecified"));
            // 
            // patientTabControl
            // 
            this.patientTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.patientTabControl.Location = new Point(12, 12);
            this.patientTabControl.Name = "patientTabControl";
            this.patientTabControl.Size = new Size(880, 540);
            this.patientTabControl.TabPages.AddRange(new TabPage[] { detailsTabPage, this.medicalTabPage, this.parodontalTabPage, this.financialTabPage, this.documentsTabPage, this.xRayPhotoTab, this.communicationTabPage, appointmentsTabPage, this.notesTabPage });
            AddPage(detailsTabPage, "detailsTabPage", "Details");
            AddPage(this.medicalTabPage, "medicalTabPage", Strings.medical);
            AddPage(this.parodontalTabPage, "parodontalTabPage", "Periodontal chart");
            AddPage(this.financialTabPage, "financialTabPage", Strings.financial);
            AddPage(this.documentsTabPage, "documentsTabPage", "Documents");
            AddPage(this.xRayPhotoTab, "xRayPhotoTab", "X-ray && photo");
            AddPage(this.communicationTabPage, "communicationTabPage", "Communication");
            AddPage(appointmentsTabPage, "appointmentsTabPage", "Appointments");
            AddPage(this.notesTabPage, "notesTabPage", Strings.notes);
            // 
            // detailsTabPage
            // 
            AddGroup(detailsTabPage, generalInformationGroupBox, "generalInformationGroupBox", "General", 8, 6, 420, 404);
            AddField(generalInformationGroupBox, Strings.provider, this.userComboBox, "userComboBox", 0);
            AddField(generalInformationGroupBox, "Patient type", this.patientTypeComboBox, "patientTypeComboBox", 1);
            AddField(generalInformationGroupBox, "First name", this.firstNameTextBox, "firstNameTextBox", 2);
            this.lastNamePrefixLabel.Name = "lastNamePrefixLabel";
            AddField(generalInformationGroupBox, this.lastNamePrefixLabel, "Prefix", this.lastNamePrefixTextBox, "lastNamePrefixTextBox", 3);
            AddField(generalInformationGroupBox, "Last name", this.lastNameTextBox, "lastNameTextBox", 4);
            AddField(generalInformationGroupBox, "Initials", this.initialsTextBox, "initialsTextBox", 5);
            AddField(generalInformationGroupBox, "Gender", this.genderComboBox, "genderComboBox", 6);
            AddField(generalInformationGroupBox, Strings.date_of_birth, this.dateOfBirthDateTimePicker, "dateOfBirthDateTimePicker", 7);
            this.dateOfBirthDateTimePicker.Format = DateTimePickerFormat.Short;
            this.dateOfBirthDateTimePicker.Width = 150;
            this.ageLabel.Name = "ageLabel";
            this.ageLabel.AutoSize = true;
            this.ageLabel.Location = new Point(285, 24 + 7 * 30 + 3);
            generalInformationGroupBox.Controls.Add(this.ageLabel);
            AddField(generalInformationGroupBox, "SSN", this.ssnTextBox, "ssnTextBox", 8);
            AddField(generalInformationGroupBox, "Identity", this.identificationComboBox, "identificationComboBox", 9);
            this.identificationComboBox.Width = 100;
            this.identificationComboBox.Items.AddRange(new object[] { "Passport", "Identity card", "Driving licence" });
            AddControl(generalInformationGroupBox, this.identityNumberTextBox, "identityNumberTextBox", 230, 24 + 9 * 30, 110);
            AddControl(generalInformationGroupBox, this.identitySerialTextBox, "identitySerialTextBox", 345, 24 + 9 * 30, 60);
            AddField(generalInformationGroupBox, "Referrer", this.referrerComboBox, "referrerComboBox", 10);
            AddCheck(generalInformationGroupBox, this.inactiveCheckBox, "inactiveCheckBox", "Inactive", 125, 24 + 11 * 30);
            AddCheck(generalInformationGroupBox, this.deceasedCheckBox, "deceasedCheckBox", "Deceased", 245, 24 + 11 * 30);
            this.userComboBox.DropDownStyle = this.patientTypeComboBox.DropDownStyle = this.genderComboBox.DropDownStyle = this.referrerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.genderComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.genderComboBox.Items.AddRange(new object[] { "M", "F" });
            AddGroup(detailsTabPage, addressGroupBox, "addressGroupBox", "Address", 436, 6, 420, 302);
            AddField(addressGroupBox, "Postal code / no.", this.postalCodeTextBox, "postalCodeTextBox", 0);
            this.postalCodeTextBox.Width = 90;
            AddControl(addressGroupBox, this.streetHouseNrTextBox, "streetHouseNrTextBox", 220, 24, 60);
            AddControl(addressGroupBox, this.streetHouseNrExtTextBox, "streetHouseNrExtTextBox", 285, 24, 50);
            AddField(addressGroupBox, "Street", this.streetNameTextBox, "streetNameTextBox", 1);
            AddField(addressGroupBox, "City", this.cityTextBox, "cityTextBox", 2);
            AddField(addressGroupBox, "Country", this.countryComboBox, "countryComboBox", 3);
            this.countryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            AddField(addressGroupBox, "Phone", this.phonePrivateTextBox, "phonePrivateTextBox", 4);
            AddField(addressGroupBox, "Phone (work)", this.phoneWorkTextBox, "phoneWorkTextBox", 5);
            AddField(addressGroupBox, "Mobile", this.phoneMobileTextBox, "phoneMobileTextBox", 6);
            AddField(addressGroupBox, Strings.email, this.emailPrivateTextBox, "emailPrivateTextBox", 7);
            AddField(addressGroupBox, "E-mail CC", this.emailCCTextBox, "emailCCTextBox", 8);
            AddGroup(detailsTabPage, insuranceGroupBox, "insuranceGroupBox", "Insurance", 436, 330, 290, 118);
            AddControl(insuranceGroupBox, this.insurerComboBox, "insurerComboBox", 10, 24, 200);
            this.insurerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            AddControl(insuranceGroupBox, this.uzoviTextBox, "uzoviTextBox", 215, 24, 65);
            AddLabel(insuranceGroupBox, "Policy number", 10, 57);
            AddControl(insuranceGroupBox, this.insurancePolicyNumberTextBox, "insurancePolicyNumberTextBox", 115, 54, 165);
            this.photoPictureBox.Name = "photoPictureBox";
            this.photoPictureBox.Bounds = new Rectangle(740, 330, 116, 100);
            this.photoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            detailsTabPage.Controls.Add(this.photoPictureBox);
            AddButton(detailsTabPage, this.selectImageButton, "selectImageButton", "Photo...", 740, 434, 116, 26);
            // 
            // actions and insurance check, right of the tabs
            // 
            AddButton(this, this.reminderButton, "reminderButton", Strings.reminders, 912, 90, 156, 34);
            AddButton(this, this.addressLabelButton, "addressLabelButton", "Label", 912, 140, 156, 34);
            AddButton(this, this.smsButton, "smsButton", Strings.sms, 912, 190, 156, 34);
            AddButton(this, this.emailButton, "emailButton", Strings.email, 912, 240, 156, 34);
            AddButton(this, this.prescriptionButton, "prescriptionButton", Strings.prescription, 912, 290, 156, 34);
            AddButton(this, this.covButton, "covButton", "COV", 912, 360, 156, 34);
            AddButton(this, this.buttonUzi, "buttonUzi", "UZI / SBV-Z", 912, 400, 156, 34);
            foreach (Control control in new Control[] { this.reminderButton, this.addressLabelButton, this.smsButton, this.emailButton, this.prescriptionButton, this.covButton, this.buttonUzi })
                control.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // 
            // medicalTabPage
            // 
            this.medicalTabControl.Dock = DockStyle.Fill;
            this.medicalTabControl.ImageList = this.stateImageList;
            this.medicalTabControl.Name = "medicalTabControl";
            this.medicalTabPage.Controls.Add(this.medicalTabControl);
            // the body chart and the dictated verslag, opened from the patient's medical part
            var medicalChartButton = new Button { Text = "Body chart…", AutoSize = true };
            medicalChartButton.Click += (s, e) => { using (var chart = new Medical.FormMedicalChart(this.PatientId)) chart.ShowDialog(this); };
            var verslagButton = new Button { Text = "Verslag…", AutoSize = true };
            verslagButton.Click += (s, e) => { using (var verslag = new Modules.Lexa.Verslag.VerslagForm()) verslag.ShowDialog(this); };
            var medicalActions = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38 };
            medicalActions.Controls.AddRange(new Control[] { medicalChartButton, verslagButton });
            this.medicalTabPage.Controls.Add(medicalActions);
            // 
            // parodontalTabPage
            // 
            this.parodontalTabPage.AutoScroll = true;
            AddGrid(this.parodontalTabPage, this.patientParodontalDataGridView, "patientParodontalDataGridView", this.patientParodontalBindingSource, 8, 8, 180, 260);
            this.patientParodontalDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            AddColumn(this.patientParodontalDataGridView, this.parodontalDateTextBoxColumn, "parodontalDateTextBoxColumn", "date", Strings.date);
            AddColumn(this.patientParodontalDataGridView, this.parodontalUserTextBoxColumn, "parodontalUserTextBoxColumn", "name", Strings.user);
            AddButton(this.parodontalTabPage, this.parodontalNewButton, "parodontalNewButton", "New", 8, 274, 88, 28);
            AddButton(this.parodontalTabPage, this.parodontalSaveButton, "parodontalSaveButton", "Save", 100, 274, 88, 28);
            AddButton(this.parodontalTabPage, this.printButton, "printButton", Strings.print, 8, 306, 180, 28);
            AddLabel(this.parodontalTabPage, "Bleeding", 8, 344);
            this.bleedingIndexLabel.Name = "bleedingIndexLabel";
            this.bleedingIndexLabel.Text = "0%";
            this.bleedingIndexLabel.Bounds = new Rectangle(100, 344, 88, 20);
            AddLabel(this.parodontalTabPage, "Plaque", 8, 366);
            this.plaqueIndexLabel.Name = "plaqueIndexLabel";
            this.plaqueIndexLabel.Text = "0%";
            this.plaqueIndexLabel.Bounds = new Rectangle(100, 366, 88, 20);
            this.parodontalTabPage.Controls.AddRange(new Control[] { this.bleedingIndexLabel, this.plaqueIndexLabel });
            this.parodontalNotesTextBox.Multiline = true;
            AddControl(this.parodontalTabPage, this.parodontalNotesTextBox, "parodontalNotesTextBox", 8, 390, 180);
            this.parodontalNotesTextBox.Height = 60;
            this.parodontalControl.Name = "parodontalControl";
            this.parodontalControl.Location = new Point(196, 0);
            this.parodontalTabPage.Controls.Add(this.parodontalControl);
            this.parodontalControl.BleedingChanged += this.parodontalControl_BleedingChanged;
            this.parodontalControl.PlaqueChanged += this.parodontalControl_PlaqueChanged;
            this.patientParodontalDataGridView.CellMouseDoubleClick += this.parodontalDataGridView_CellMouseDoubleClick;
            this.parodontalNewButton.Click += this.parodontalNewButton_Click;
            this.parodontalSaveButton.Click += this.parodontalSaveButton_Click;
            this.printButton.Click += this.printButton_Click;
            this.parodontalPrintDocument.PrintPage += this.parodontalPrintDocument_PrintPage;
            // 
            // financialTabPage
            // 
            AddGrid(this.financialTabPage, this.patientInvoicesDataGridView, "patientInvoicesDataGridView", this.invoicesBindingSource, 8, 8, 680, 498);
            AddColumn(this.patientInvoicesDataGridView, this.invoiceNumberTextBoxColumn, "invoiceNumberTextBoxColumn", "id", Strings.invoice);
            AddColumn(this.patientInvoicesDataGridView, this.invoiceDateTextBoxColumn, "invoiceDateTextBoxColumn", "date", Strings.date);
            AddColumn(this.patientInvoicesDataGridView, this.dueDateTextBoxColumn, "dueDateTextBoxColumn", "due_date", "Due date");
            AddColumn(this.patientInvoicesDataGridView, this.statusTextBoxColumn, "statusTextBoxColumn", "status", "Status");
            AddColumn(this.patientInvoicesDataGridView, this.invoiceTotalTextBoxColumn, "invoiceTotalTextBoxColumn", "amount", Strings.total);
            AddColumn(this.patientInvoicesDataGridView, this.invoiceTotalPaidTextBoxColumn, "invoiceTotalPaidTextBoxColumn", "amount_paid", Strings.payment);
            AddButton(this.financialTabPage, this.invoicePaymentButton, "invoicePaymentButton", Strings.payment, 700, 8, 150, 32);
            AddButton(this.financialTabPage, this.invoiceCreditButton, "invoiceCreditButton", "Credit", 700, 46, 150, 32);
            AddButton(this.financialTabPage, this.invoicePrintButton, "invoicePrintButton", Strings.print, 700, 84, 150, 32);
            this.invoiceCreditButton.Enabled = this.invoicePrintButton.Enabled = false;
            this.patientInvoicesDataGridView.CellDoubleClick += this.invoicesDataGridView_CellDoubleClick;
            this.patientInvoicesDataGridView.SelectionChanged += this.invoicesDataGridView_SelectionChanged;
            this.patientInvoicesDataGridView.CellFormatting += this.patientInvoicesDataGridView_CellFormatting;
            this.invoicePaymentButton.Click += this.invoicePaymentButton_Click;
            this.invoiceCreditButton.Click += this.invoiceCreditButton_Click;
            this.invoicePrintButton.Click += this.invoicePrintButton_Click;
            // 
            // documentsTabPage
            // 
            AddGrid(this.documentsTabPage, this.patientDocumentsDataGridView, "patientDocumentsDataGridView", this.patientDocumentsBindingSource, 8, 8, 700, 498);
            AddColumn(this.patientDocumentsDataGridView, this.documentDateTextBoxColumn, "documentDateTextBoxColumn", "date_added", Strings.date);
            AddColumn(this.patientDocumentsDataGridView, this.documentDescriptionTextBoxColumn, "documentDescriptionTextBoxColumn", "description", Strings.description);
            AddColumn(this.patientDocumentsDataGridView, this.createByUserNameColumn, "createByUserNameColumn", "created_by_user", Strings.user);
            AddColumn(this.patientDocumentsDataGridView, this.includeInPatientFilesColumn, "includeInPatientFilesColumn", "include_in_patient_files", "Patient file");
            this.patientDocumentDeleteToolStripMenuItem.Name = "patientDocumentDeleteToolStripMenuItem";
            this.patientDocumentDeleteToolStripMenuItem.Text = "Delete";
            this.patientDocumentDeleteToolStripMenuItem.Click += this.patientDocumentDeleteToolStripMenuItem_Click;
            this.includeInPatientFilesToolStripMenuItem.Name = "includeInPatientFilesToolStripMenuItem";
            this.includeInPatientFilesToolStripMenuItem.Text = "Include in patient files";
            this.includeInPatientFilesToolStripMenuItem.Click += this.includeInPatientFilesToolStripMenuItem_Click;
            this.patientDocumentsContextMenuStrip.Name = "patientDocumentsContextMenuStrip";
            this.patientDocumentsContextMenuStrip.Items.AddRange(new ToolStripItem[] { this.patientDocumentDeleteToolStripMenuItem, this.includeInPatientFilesToolStripMenuItem });
            AddButton(this.documentsTabPage, this.patientDocumentNewButton, "patientDocumentNewButton", Strings.document, 720, 8, 130, 32);
            AddButton(this.documentsTabPage, this.patientDocumentImportButton, "patientDocumentImportButton", "Import...", 720, 46, 130, 32);
            this.patientDocumentsDataGridView.CellMouseClick += this.patientDocumentsDataGridView_CellMouseClick;
            this.patientDocumentsDataGridView.CellMouseDoubleClick += this.patientDocumentsDataGridView_CellMouseDoubleClick;
            this.patientDocumentNewButton.Click += this.patientDocumentNewButton_Click;
            this.patientDocumentImportButton.Click += this.importButton_Click;
            // 
            // xRayPhotoTab
            // 
            AddGrid(this.xRayPhotoTab, this.xRayPhotoGrid, "xRayPhotoGrid", null, 8, 8, 700, 498);
            AddColumn(this.xRayPhotoGrid, this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1", "date_added", Strings.date);
            AddColumn(this.xRayPhotoGrid, this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2", "description", Strings.description);
            AddColumn(this.xRayPhotoGrid, this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3", "created_by_user", Strings.user);
            AddColumn(this.xRayPhotoGrid, this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1", "include_in_patient_files", "Patient file");
            AddButton(this.xRayPhotoTab, this.importXRayPhotoBtn, "importXRayPhotoBtn", "Import...", 720, 8, 130, 32);
            // 
            // communicationTabPage
            // 
            AddGrid(this.communicationTabPage, this.communicationDataGridView, "communicationDataGridView", this.communicationBindingSource, 8, 8, 850, 498);
            AddColumn(this.communicationDataGridView, this.communicationDateTextBoxColumn, "communicationDateTextBoxColumn", "date", Strings.date);
            AddColumn(this.communicationDataGridView, this.communicationUserTextBoxColumn, "communicationUserTextBoxColumn", "user_name", Strings.user);
            AddColumn(this.communicationDataGridView, this.communicationTypeTextBoxColumn, "communicationTypeTextBoxColumn", "type", "Type");
            AddColumn(this.communicationDataGridView, this.communicationDescriptionTextBoxColumn, "communicationDescriptionTextBoxColumn", "description", Strings.description);
            this.communicationDescriptionTextBoxColumn.FillWeight = 300;
            this.communicationDataGridView.CellDoubleClick += this.communicationDataGridView_CellDoubleClick;
            this.communicationDataGridView.CellPainting += this.communicationDataGridView_CellPainting;
            // 
            // appointmentsTabPage
            // 
            this.appointmentsLabel.Name = "appointmentsLabel";
            this.appointmentsLabel.Text = Strings.appointment;
            this.appointmentsLabel.Bounds = new Rectangle(8, 6, 300, 18);
            appointmentsTabPage.Controls.Add(this.appointmentsLabel);
            AddGrid(appointmentsTabPage, this.appointmentsDataGridView, "appointmentsDataGridView", this.appointmentsBindingSource, 8, 26, 500, 480);
            AddColumn(this.appointmentsDataGridView, this.appointmentDateTextBoxColumn, "appointmentDateTextBoxColumn", "date", Strings.date);
            this.appointmentDateTextBoxColumn.DefaultCellStyle.Format = "g";
            AddColumn(this.appointmentsDataGridView, this.appointmentUserTextBoxColumn, "appointmentUserTextBoxColumn", "name", Strings.provider);
            AddColumn(this.appointmentsDataGridView, this.appointmentCategoryTextBoxColumn, "appointmentCategoryTextBoxColumn", "description", Strings.category);
            AddColumn(this.appointmentsDataGridView, this.appointmentStatusTextBoxColumn, "appointmentStatusTextBoxColumn", "status", "Status");
            this.appointmentsDataGridView.CellDoubleClick += this.appointmentsDataGridView_CellDoubleClick;
            this.appointmentsDataGridView.CellFormatting += this.appointmentsDataGridView_CellFormatting;
            AddGrid(appointmentsTabPage, this.recallsDataGridView, "recallsDataGridView", this.patientRecallsBindingSource, 520, 26, 330, 150);
            this.recallsDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            AddColumn(this.recallsDataGridView, this.recallDateTextBoxColumn, "recallDateTextBoxColumn", "recall_date", Strings.date);
            AddColumn(this.recallsDataGridView, this.recallTypeTextBoxColumn, "recallTypeTextBoxColumn", "category", Strings.category);
            this.recallsDataGridView.CellMouseDoubleClick += this.recallsDataGridView_CellMouseDoubleClick;
            this.addRecallLinkLabel.Name = "addRecallLinkLabel";
            this.addRecallLinkLabel.Text = "Add recall";
            this.addRecallLinkLabel.Bounds = new Rectangle(520, 6, 200, 18);
            this.addRecallLinkLabel.LinkClicked += this.addRecallLinkLabel_LinkClicked;
            appointmentsTabPage.Controls.Add(this.addRecallLinkLabel);
            AddGroup(appointmentsTabPage, preferencesGroupBox, "preferencesGroupBox", "Preferences", 520, 182, 330, 266);
            int day = 0;
            foreach (CheckBox dayCheckBox in new CheckBox[] { this.mondayCheckBox, this.tuesdayCheckBox, this.wednesdayCheckBox, this.thursdayCheckBox, this.fridayCheckBox, this.saturdayCheckBox, this.sundayCheckBox })
            {
                AddCheck(preferencesGroupBox, dayCheckBox, ((System.DayOfWeek)((day + 1) % 7)).ToString().ToLower() + "CheckBox", ((System.DayOfWeek)((day + 1) % 7)).ToString().Substring(0, 2), 10 + day * 44, 22);
                dayCheckBox.Width = 44;
                day++;
            }
            this.appointmentFromLabel.Name = "appointmentFromLabel";
            this.appointmentFromLabel.Text = "From";
            this.appointmentFromLabel.Bounds = new Rectangle(10, 55, 40, 20);
            this.appointmentToLabel.Name = "appointmentToLabel";
            this.appointmentToLabel.Text = "To";
            this.appointmentToLabel.Bounds = new Rectangle(130, 55, 30, 20);
            preferencesGroupBox.Controls.AddRange(new Control[] { this.appointmentFromLabel, this.appointmentToLabel });
            AddControl(preferencesGroupBox, this.appointmentFromTextBox, "appointmentFromTextBox", 55, 52, 60);
            AddControl(preferencesGroupBox, this.appointmentToTextBox, "appointmentToTextBox", 165, 52, 60);
            this.appointmentFromTextBox.Validating += this.appointmentFromTextBox_Validating;
            this.appointmentToTextBox.Validating += this.appointmentToTextBox_Validating;
            AddCheck(preferencesGroupBox, this.emailAppointmentCheckBox, "emailAppointmentCheckBox", "E-mail: appointments", 10, 90);
            AddCheck(preferencesGroupBox, this.emailAppointmentReminderCheckBox, "emailAppointmentReminderCheckBox", "E-mail: reminders", 10, 116);
            AddCheck(preferencesGroupBox, this.smsAppointmentCheckBox, "smsAppointmentCheckBox", "SMS: appointments", 10, 142);
            AddCheck(preferencesGroupBox, this.smsAppointmentReminderCheckBox, "smsAppointmentReminderCheckBox", "SMS: reminders", 10, 168);
            // 
            // notesTabPage
            // 
            AddLabel(this.notesTabPage, "Remarks", 8, 8);
            this.remarksTextBox.Multiline = true;
            AddControl(this.notesTabPage, this.remarksTextBox, "remarksTextBox", 8, 28, 420);
            this.remarksTextBox.Height = 150;
            AddLabel(this.notesTabPage, Strings.notes, 8, 188);
            this.notesTextBox.Multiline = true;
            this.notesTextBox.ReadOnly = true;
            this.notesTextBox.ScrollBars = ScrollBars.Vertical;
            AddControl(this.notesTabPage, this.notesTextBox, "notesTextBox", 8, 208, 420);
            this.notesTextBox.Height = 200;
            AddButton(this.notesTabPage, this.newPatientNoteButton, "newPatientNoteButton", Strings.note, 8, 414, 130, 30);
            AddGroup(this.notesTabPage, emergencyGroupBox, "emergencyGroupBox", "Emergency", 440, 8, 420, 170);
            AddCheck(emergencyGroupBox, this.emergencyCheckBox, "emergencyCheckBox", "Emergency patient", 10, 22);
            AddCheck(emergencyGroupBox, this.accidentCheckBox, "accidentCheckBox", "Accident", 200, 22);
            this.accidentCheckBox.Enabled = false;
            AddField(emergencyGroupBox, "Own dentist", this.dentistNameTextBox, "dentistNameTextBox", 1, 28);
            this.dentistNameTextBox.Width -= 34;
            Button specialistButton = new Button();
            AddButton(emergencyGroupBox, specialistButton, "specialistButton", "...", this.dentistNameTextBox.Right + 4, this.dentistNameTextBox.Top, 30, 23);
            specialistButton.Click += this.specialistButton_Click;
            AddField(emergencyGroupBox, "Address", this.dentistAddressTextBox, "dentistAddressTextBox", 2, 28);
            AddField(emergencyGroupBox, Strings.email, this.dentistEmailTextBox, "dentistEmailTextBox", 3, 28);
            this.emergencyCheckBox.CheckedChanged += this.emergencyCheckBox_CheckedChanged;
            // 
            // details handlers
            // 
            this.firstNameTextBox.Validating += this.firstNameTextBox_Validating;
            this.lastNameTextBox.Validating += this.lastNameTextBox_Validating;
            this.initialsTextBox.KeyPress += this.initialsTextBox_KeyPress;
            this.initialsTextBox.Validating += this.initialsTextBox_Validating;
            this.dateOfBirthDateTimePicker.ValueChanged += this.birthDateTimePicker_ValueChanged;
            this.genderComboBox.DrawItem += this.genderComboBox_DrawItem;
            this.cityTextBox.Validating += this.cityTextBox_Validating;
            this.uzoviTextBox.Validating += this.insurerUzoviTextBox_Validating;
            this.insurerComboBox.SelectedIndexChanged += this.insurerComboBox_SelectedIndexChanged;
            this.selectImageButton.Click += this.selectImageButton_Click;
            this.reminderButton.Click += this.reminderButton_Click;
            this.addressLabelButton.Click += this.addressLabelButton_Click;
            this.smsButton.Click += this.smsButton_Click;
            this.emailButton.Click += this.emailButton_Click;
            this.prescriptionButton.Click += this.prescriptionButton_Click;
            this.newPatientNoteButton.Click += this.newPatientNoteButton_Click;
            // 
            // bottom buttons
            // 
            AddButton(this, this.btnPrintPatientFiles, "btnPrintPatientFiles", "Print patient files", 12, 562, 170, 32);
            AddButton(this, this.acceptButton, "acceptButton", "OK", 862, 562, 100, 32);
            AddButton(this, this.cancelButton, "cancelButton", "Cancel", 968, 562, 100, 32);
            this.acceptButton.Style = SlButtonStyle.Primary;
            this.acceptButton.Anchor = this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.acceptButton.Click += this.acceptButton_Click;
            this.btnPrintPatientFiles.Click += this.btnPrintPatientFiles_Click;
            // 
            // DialogPatient
            // 
            this.AcceptButton = this.acceptButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(1080, 606);
            this.Controls.Add(this.patientTabControl);
            this.Name = "DialogPatient";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Strings.patient;
            this.Load += this.dialogPatient_Load;
            this.ResumeLayout(false);
        }

        #endregion

        static void AddPage(TabPage page, string name, string text)
        {
            page.Name = name;
            page.Text = text;
            // The size the tab control gives its pages, so anchored controls keep their margins.
            page.Size = new Size(872, 514);
            page.UseVisualStyleBackColor = true;
        }

        static void AddGroup(Control parent, GroupBox group, string name, string text, int x, int y, int width, int height)
        {
            group.Name = name;
            group.Text = text;
            group.Bounds = new Rectangle(x, y, width, height);
            parent.Controls.Add(group);
        }

        static void AddLabel(Control parent, string text, int x, int y)
        {
            parent.Controls.Add(new Label() { Text = text, AutoSize = true, Location = new Point(x, y) });
        }

        static void AddControl(Control parent, Control control, string name, int x, int y, int width)
        {
            control.Name = name;
            control.Location = new Point(x, y);
            control.Width = width;
            parent.Controls.Add(control);
        }

        // One labelled row of a group box: caption on the left, the control 115 pixels in.
        static void AddField(Control parent, string caption, Control control, string name, int row, int top = 24)
        {
            AddField(parent, new Label(), caption, control, name, row, top);
        }

        static void AddField(Control parent, Label label, string caption, Control control, string name, int row, int top = 24)
        {
            label.Text = caption;
            label.AutoSize = true;
            label.Location = new Point(10, top + row * 30 + 3);
            parent.Controls.Add(label);
            AddControl(parent, control, name, 125, top + row * 30, parent.Width - 140);
        }

        static void AddCheck(Control parent, CheckBox checkBox, string name, string text, int x, int y)
        {
            checkBox.Text = text;
            checkBox.AutoSize = true;
            AddControl(parent, checkBox, name, x, y, checkBox.Width);
        }

        static void AddButton(Control parent, Control button, string name, string text, int x, int y, int width, int height)
        {
            button.Name = name;
            button.Text = text;
            button.Bounds = new Rectangle(x, y, width, height);
            parent.Controls.Add(button);
        }

        static void AddGrid(Control parent, DataGridView grid, string name, BindingSource source, int x, int y, int width, int height)
        {
            grid.Name = name;
            grid.Bounds = new Rectangle(x, y, width, height);
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            grid.AutoGenerateColumns = false;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.ReadOnly = true;
            grid.MultiSelect = false;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            if (source != null)
                grid.DataSource = source;
            parent.Controls.Add(grid);
        }

        static void AddColumn(DataGridView grid, DataGridViewColumn column, string name, string property, string header)
        {
            column.Name = name;
            column.DataPropertyName = property;
            column.HeaderText = header;
            column.ReadOnly = true;
            grid.Columns.Add(column);
        }
    }
}
