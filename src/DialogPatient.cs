/*
 * Shows and edits one patient's record in a form, exposing each field as a property that reads
 * from and writes to its control, so other code can fill or read the window through the IPatient
 * members. The constructor builds the controls, adds a name header above the tab control, wires
 * the name boxes and the insurance buttons, then fills the user, country, insurer, referrer and
 * patient-type lists through one connection before restyling the Details tab. Setting PatientId to
 * a different id hands off to LoadPatient. The COV and UZI buttons first pass a plugin gate and
 * then call the Vecozo and Svbz modules, which push their results back into this window through
 * the same properties.
 */
using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.Data.Dental;
using Dalritor.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Dalritor
{
    public partial class DialogPatient : FormBase, IPatient
    {
    	
    	/// <summary>
    	/// The setter does nothing when the id equals the current one, so setting the same id again
    	/// never reloads. It does not assign patientId itself.
    	/// </summary>
    	public int PatientId 
    	{
    		get { return patientId; }
    		set
    		{
    			if (value != patientId)
    			{
    				// A failure while loading is passed on to the caller.
    				LoadPatient(value);
    			}
    		}
    	}

    	
        /// <summary>
        /// Returns 0 when no user is selected. The setter selects the first list item with that id;
        /// an id not in the list, including 0, leaves the current selection as it was.
        /// </summary>
        public int UserId
        {
            get 
            { 
                User user = userComboBox.SelectedItem as User;
                if (user == null)
                    return 0;
                return user.Id;
            }
            set
            {
                foreach (User user in userComboBox.Items)
                {
                    if (user.Id == value)
                    {
                        userComboBox.SelectedItem = user;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The getter returns the trimmed text while the setter stores the value unchanged; the
        /// other text properties below follow the same pattern.
        /// </summary>
        public string SSN
        {
            get { return ssnTextBox.Text.Trim(); }
            set { ssnTextBox.Text = value; }
        }

        public DateTime BirthDate
        {
            get { return dateOfBirthDateTimePicker.Value; }
            set { dateOfBirthDateTimePicker.Value = value; }
        }
        
        public string FirstName
        {
            get { return firstNameTextBox.Text.Trim(); }
            set { firstNameTextBox.Text = value; }
        }

        public string LastName
        {
            get { return lastNameTextBox.Text.Trim(); }
            set { lastNameTextBox.Text = value; }
        }

        public string LastNamePrefix
        {
            get { return lastNamePrefixTextBox.Text.Trim(); }
            set { lastNamePrefixTextBox.Text = value; }
        }

        public string Initials 
        { 
            get { return initialsTextBox.Text.Trim(); }
            set { initialsTextBox.Text = value; }
        }

        public bool Deceased
        {
            get {return deceasedCheckBox.Checked; }
            set { deceasedCheckBox.Checked = value; }
        }

        /// <summary>
        /// Initials stand in only when the first name is blank, and the inner Trim drops the gap
        /// left by an empty prefix. For example, first name "", initials "J.", prefix "", last name
        /// "Dijk" gives "J. Dijk", and all fields empty gives "".
        /// </summary>
        public string DisplayName
        {
            get
            {
                string firstNamePart = string.IsNullOrWhiteSpace(FirstName) ? Initials : FirstName;
                string lastNamePart = (LastNamePrefix + " " + LastName).Trim();
                return (firstNamePart + " " + lastNamePart).Trim();
            }
        }
        
        public Dalritor.Data.Dental.PatientGender Gender 
        {
        	// The enum is one higher than the list index. With no selection the index is -1, so
        	// the getter returns 0. The setter ignores values outside 1 to the item count: with 3
        	// items, 2 selects index 1 and 4 changes nothing.
        	get { return (PatientGender) genderComboBox.SelectedIndex + 1;  }
        	set { if ((int)value > 0 && (int)value <= genderComboBox.Items.Count) 
        	genderComboBox.SelectedIndex = (int)value - 1 ;}
        }
        
        public string StreetName
        {
            get { return streetNameTextBox.Text.Trim(); }
            set { streetNameTextBox.Text = value; }
        }

        public string HouseNumber
        {
            get { return streetHouseNrTextBox.Text.Trim(); }
            set { streetHouseNrTextBox.Text = value; }
        }

        public string HouseNumberExtra
        {
            get { return streetHouseNrExtTextBox.Text.Trim(); }
            set { streetHouseNrExtTextBox.Text = value; }
        }

        public string AddressLine1
        {
            // Empty parts collapse through the nested Trims, so street "Main", number "12" and an
            // empty extra give "Main 12" with no trailing space.
            get { return (StreetName + " " + (HouseNumber + " " + HouseNumberExtra).Trim()).Trim(); }
        }

        public string PostalCode
        {
            get { return postalCodeTextBox.Text.Trim(); }
            set { postalCodeTextBox.Text = value; }
        }

        public string City
        {
            get { return cityTextBox.Text.Trim(); }
            set { cityTextBox.Text = value; }
        }

        public string MobileNumber
        {
            get { return phoneMobileTextBox.Text.Trim(); }
            set { phoneMobileTextBox.Text = value; }
        }


        public string Email
        {
            get { return emailPrivateTextBox.Text.Trim(); }
            set { emailPrivateTextBox.Text = value; }
        }

        public int CountryId
        {
            get 
            { 
                Country _country = countryComboBox.SelectedItem as Country;
                if (_country == null)
                    return 0;
                return _country.Id; 
            }
            set
            {
                foreach (Country _country in countryComboBox.Items)
                {
                    if (_country.Id == value)
                    {
                        countryComboBox.SelectedItem = _country;
                        break;
                    }
                }
            }
        }

        public string PhoneNumber
        {
            get { return phonePrivateTextBox.Text.Trim(); }
            set { phonePrivateTextBox.Text = value; }
        }

        public string WorkNumber
        {
            get { return phoneWorkTextBox.Text.Trim(); }
            set { phoneWorkTextBox.Text = value; }
        }

        public string EmailCc
        {
            get { return emailCCTextBox.Text.Trim(); }
            set { emailCCTextBox.Text = value; }
        }

        /// <summary>
        /// The getter parses the untrimmed box text and returns 0 for empty or non-numeric text.
        /// </summary>
        public Int32 UZOVI
        {
            get
            {
                int uzovi;
                if (int.TryParse(uzoviTextBox.Text, out uzovi))
                    return uzovi;
                return 0;
            }
            set
            {
                // Zero clears the box instead of showing "0", so the getter gives 0 back for it.
                // Any other value is written and the validating handler is run at once with a
                // fresh CancelEventArgs whose Cancel result is not read here.
                if (value == 0)
                {
                    uzoviTextBox.Text = "";
                }
                else
                {
                    uzoviTextBox.Text = value.ToString();
                    insurerUzoviTextBox_Validating(this, new CancelEventArgs());
                }
            }
        }

        public string InsurancePolicy
        {
            get { return insurancePolicyNumberTextBox.Text.Trim(); }
            set { insurancePolicyNumberTextBox.Text = value; }
        }

        /// <summary>
        /// Stored inverted: the control is an "inactive" check box, so true here means unchecked.
        /// </summary>
        public bool Active
        {
            get { return !inactiveCheckBox.Checked; }
            set { inactiveCheckBox.Checked = !value; }
        }

        public string Remarks
        {
            get { return remarksTextBox.Text.Trim(); }
            set { remarksTextBox.Text = value; }
        }

        /// <summary>
        /// Reads the combo box Text, so it returns either a listed item's text or whatever was
        /// typed.
        /// </summary>
        public string IdentityType
        {
            get { return identificationComboBox.Text.Trim(); }
            set { identificationComboBox.Text = value;}
        }

        public string IdentityNumber
        {
            get { return identityNumberTextBox.Text.Trim();}
            set { identityNumberTextBox.Text = value; }
        }

        public string IdentitySerial
        {
            get { return identitySerialTextBox.Text.Trim(); }
            set { identitySerialTextBox.Text = value; }
        }

        public int ReferrerId
        {
            get
            {
                Referrer referrer = referrerComboBox.SelectedItem as Referrer;
                if (referrer == null)
                    return 0;
                return referrer.Id;
            }
            set
            {
                foreach (Referrer referrer in referrerComboBox.Items)
                {
                    if (referrer.Id == value)
                    {
                        referrerComboBox.SelectedItem = referrer;
                        break;
                    }
                }
            }
        }
        
        public int PatientTypeId
        {
            get
            {
                PatientType type = patientTypeComboBox.SelectedItem as PatientType;
                if (type == null)
                    return 0;
                return type.Id;
            }
            set
            {
                foreach (PatientType type in patientTypeComboBox.Items)
                {
                    if (type.Id == value)
                    {
                        patientTypeComboBox.SelectedItem = type;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Per-patient tables and state used by the dialog's tabs and handlers.
        /// </summary>
        List<MedicalControl> medicalControlsList;
        DataTable patientNotesTable;
        DataTable patientParodontalTable;
        DataTable patientDocumentsTable;
        DataTable invoicesTable;
        DataTable communicationTable;
        DataTable appointmentsTable;
        DataTable patientRecallsTable;
        /// <summary>
        /// Backing field for PatientId; 0 or less means no saved patient, which CovButton_Click
        /// checks before contacting Vecozo.
        /// </summary>
        int patientId;
        int patientParodontalId;
        /// <summary>
        /// Time of the last COV check kept by the window; CovButton_Click sets it to the current
        /// time after a successful check.
        /// </summary>
        DateTime? covCheck;
        Bitmap bitmap;

        IContainer components;
        ComboBox countryComboBox;
        TextBox lastNameTextBox;
        TextBox firstNameTextBox;
        TextBox initialsTextBox;
        ComboBox userComboBox;
        TextBox ssnTextBox;
        TextBox emailPrivateTextBox;
        TextBox phoneMobileTextBox;
        TextBox phonePrivateTextBox;
        TextBox phoneWorkTextBox;
        ImageList iconsImageList;
        Label ageLabel;
        TabPage medicalTabPage;
        TabPage financialTabPage;
        Label billedThisYearKpiLabel;
        TabPage parodontalTabPage;
        TextBox insurancePolicyNumberTextBox;
        ComboBox insurerComboBox;
        DataGridView patientInvoicesDataGridView;
        Button reminderButton;
        CheckBox inactiveCheckBox;
        OpenFileDialog openFileDialog;
        TabPage documentsTabPage;
        TabPage communicationTabPage;
        TextBox emailCCTextBox;
        DataGridView patientDocumentsDataGridView;
        TextBox uzoviTextBox;
        ComboBox patientTypeComboBox;
        DataGridView communicationDataGridView;
        TextBox identityNumberTextBox;
        ComboBox identificationComboBox;
        PictureBox photoPictureBox;
        TextBox identitySerialTextBox;
        TabControl medicalTabControl;
        ContextMenuStrip patientDocumentsContextMenuStrip;
        ToolStripMenuItem patientDocumentDeleteToolStripMenuItem;
        Button parodontalNewButton;
        Paro.ParoControl parodontalControl;
        DataGridView patientParodontalDataGridView;
        Button parodontalSaveButton;
        BindingSource patientParodontalBindingSource;
        Label plaqueIndexLabel;
        Label bleedingIndexLabel;
        TextBox parodontalNotesTextBox;
        TextBox remarksTextBox;
        TabPage notesTabPage;
        CheckBox deceasedCheckBox;
        SlButtonStatus covButton;
        SlButton selectImageButton;
        SlButton cancelButton;
        SlButton acceptButton;
        SlButton addressLabelButton;
        SlButton newPatientNoteButton;
        SlButton invoicePrintButton;
        SlButton invoiceCreditButton;
        SlButton invoicePaymentButton;
        SlButton patientDocumentNewButton;
        SlButton emailButton;
        SlButton smsButton;
        Label appointmentsLabel;
        DataGridView appointmentsDataGridView;
        Label appointmentToLabel;
        Label appointmentFromLabel;
        TextBox appointmentToTextBox;
        TextBox appointmentFromTextBox;
        CheckBox sundayCheckBox;
        CheckBox saturdayCheckBox;
        CheckBox fridayCheckBox;
        CheckBox thursdayCheckBox;
        CheckBox wednesdayCheckBox;
        CheckBox tuesdayCheckBox;
        CheckBox mondayCheckBox;
        SlButton prescriptionButton;
        TextBox streetHouseNrExtTextBox;
        TextBox cityTextBox;
        TextBox streetNameTextBox;
        TextBox streetHouseNrTextBox;
        TextBox postalCodeTextBox;
        CheckBox smsAppointmentReminderCheckBox;
        CheckBox emailAppointmentReminderCheckBox;
        CheckBox smsAppointmentCheckBox;
        CheckBox emailAppointmentCheckBox;
        DataGridView recallsDataGridView;
        LinkLabel addRecallLinkLabel;
        SlButton patientDocumentImportButton;
        DateTimePicker dateOfBirthDateTimePicker;
        ComboBox referrerComboBox;
        TextBox lastNamePrefixTextBox;
        TabControl patientTabControl;
        ComboBox genderComboBox;
        CheckBox emergencyCheckBox;
        CheckBox accidentCheckBox;
        TextBox dentistEmailTextBox;
        TextBox dentistAddressTextBox;
        TextBox dentistNameTextBox;
        BindingSource communicationBindingSource;
        BindingSource appointmentsBindingSource;
        BindingSource patientRecallsBindingSource;
        BindingSource invoicesBindingSource;
        DataGridViewTextBoxColumn recallDateTextBoxColumn;
        DataGridViewTextBoxColumn recallTypeTextBoxColumn;
        DataGridViewTextBoxColumn appointmentDateTextBoxColumn;
        DataGridViewTextBoxColumn appointmentUserTextBoxColumn;
        DataGridViewTextBoxColumn appointmentCategoryTextBoxColumn;
        DataGridViewTextBoxColumn appointmentStatusTextBoxColumn;
        DataGridViewTextBoxColumn communicationDateTextBoxColumn;
        DataGridViewTextBoxColumn communicationUserTextBoxColumn;
        DataGridViewTextBoxColumn communicationTypeTextBoxColumn;
        DataGridViewTextBoxColumn communicationDescriptionTextBoxColumn;
        DataGridViewTextBoxColumn parodontalDateTextBoxColumn;
        DataGridViewTextBoxColumn parodontalUserTextBoxColumn;
        ImageList stateImageList;
        Label lastNamePrefixLabel;
        DataGridViewTextBoxColumn invoiceNumberTextBoxColumn;
        DataGridViewTextBoxColumn invoiceDateTextBoxColumn;
        DataGridViewTextBoxColumn dueDateTextBoxColumn;
        DataGridViewTextBoxColumn statusTextBoxColumn;
        DataGridViewTextBoxColumn invoiceTotalTextBoxColumn;
        DataGridViewTextBoxColumn invoiceTotalPaidTextBoxColumn;
        TextBox notesTextBox;
        Button printButton;
        BindingSource patientDocumentsBindingSource;
        DataGridViewTextBoxColumn documentDateTextBoxColumn;
        DataGridViewTextBoxColumn documentDescriptionTextBoxColumn;
        DataGridViewTextBoxColumn createByUserNameColumn;
        DataGridViewCheckBoxColumn includeInPatientFilesColumn;
        ToolStripMenuItem includeInPatientFilesToolStripMenuItem;
        System.Drawing.Printing.PrintDocument parodontalPrintDocument;
        PrintPreviewDialog parodontalPrintDialog;
        TabPage xRayPhotoTab;
        DataGridView xRayPhotoGrid;
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        SlButton importXRayPhotoBtn;
        Button buttonUzi;
        SlButton btnPrintPatientFiles;
        /// <summary>
        /// Created in the constructor, not in the control fields above, and shown inside the header
        /// bar.
        /// </summary>
        Label nameHeaderLabel;
        /// <summary>
        /// Assigned by ModernizeDetails; stays null when no avatar could be built.
        /// </summary>
        Theme.Controls.AvatarControl modernAvatar;
        DataTable xRayPhotosTable;

        /// <summary>
        /// InitializeComponent must run first, because every step below uses the controls it
        /// creates.
        /// </summary>
        public DialogPatient()
        {
            InitializeComponent();

            // Resizable and maximisable, with a minimum size.
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = true;
            // The window can be resized but not made smaller than 1096 by 640 pixels.
            MinimumSize = new Size(1096, 640);

            // Header band with the patient name, full width so the
            // long "First [Prefix] Last" string has room.
            Panel nameHeaderBar = new Panel()
            {
                BackColor = Theme.ThemeManager.HeaderBand,
                Bounds = new Rectangle(0, 14, ClientSize.Width, 38),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
            };
            // Inset from the tab control's left edge by 4 pixels and shortened by the same margin
            // on the right: with Left 12 and a client width of 1080, it starts at 16 and is 1048
            // wide, ending 16 pixels from the right edge.
            nameHeaderLabel = new Label()
            {
                Name = "nameHeaderLabel",
                AutoEllipsis = true,
                TextAlign = ContentAlignment.MiddleLeft,
                Font = new Font("Segoe UI", 13F, FontStyle.Bold),
                ForeColor = Color.White,
                BackColor = Color.Transparent,
                Bounds = new Rectangle(patientTabControl.Left + 4, 0, ClientSize.Width - patientTabControl.Left * 2 - 8, 38),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
            };
            nameHeaderBar.Controls.Add(nameHeaderLabel);
            // Moves the tab control down by the 14 pixel offset, the 38 pixel bar and a 6 pixel
            // gap (58 in all) and shortens it by the same amount, so its bottom edge stays where
            // it was.
            patientTabControl.Bounds = new Rectangle(
                patientTabControl.Left,
                patientTabControl.Top + 14 + 38 + 6,
                patientTabControl.Width,
                patientTabControl.Height - 14 - 38 - 6);
            Controls.Add(nameHeaderBar);
            // Puts the bar on top of the other controls so nothing overlaps the name.
            nameHeaderBar.BringToFront();

            // Wire name TextBoxes → refresh the header label.
            firstNameTextBox.TextChanged += (_, _2) => UpdateNameHeader();
            lastNameTextBox.TextChanged += (_, _2) => UpdateNameHeader();
            lastNamePrefixTextBox.TextChanged += (_, _2) => UpdateNameHeader();
            // Runs once so the header matches the boxes' current text before any edit.
            UpdateNameHeader();

            // Anchor the "Print patient files" button to the bottom-left of the
            // form and add a photo placeholder.
            btnPrintPatientFiles.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            // The placeholder silhouette is drawn only while Image is null; ModernizeDetails later
            // removes this Paint handler again.
            photoPictureBox.Image = null;
            photoPictureBox.BackColor = Theme.ThemeManager.PaperHigh;
            photoPictureBox.Paint += PhotoPlaceholder_Paint;
            // The label and the box share one preference and are hidden unless it is set to true.
            lastNamePrefixLabel.Visible = Preferences.GetBool("extra.fields.lastname_prefix", false);
            lastNamePrefixTextBox.Visible = Preferences.GetBool("extra.fields.lastname_prefix", false);

            // The COV button shows when COV is enabled in the Vecozo settings.
            covButton.Visible = Preferences.GetBool("vecozo.cov.enabled", false);

            // The COV and UZI handlers are attached here, once per dialog.
            WireNlInsuranceButtons();

            // X-ray & photo tab: import radiographs and clinical photos.
            importXRayPhotoBtn.Click += ImportXRayPhoto_Click;
            xRayPhotoGrid.CellMouseDoubleClick += XRayPhotoGrid_CellMouseDoubleClick;

            // Any exception while connecting or loading the lists is caught with no message, so
            // the dialog still opens with whatever lists were filled before the failure.
            try
            {
                using (MySqlConnection connection = Database.Connection)
                {
                    LoadAll(connection);
                }
            }
            catch (Exception)
            {
            }

            // Restyle the details tab.
            ModernizeDetails();
        }

        /// <summary>
        /// Each button is checked for null before its Click handler is attached.
        /// </summary>
        private void WireNlInsuranceButtons()
        {
            if (covButton != null)
            {
                covButton.Click += CovButton_Click;
            }

            if (buttonUzi != null)
            {
                buttonUzi.Click += ButtonUzi_Click;
            }
        }

        /// <summary>
        /// Stops at the first unmet condition: the Vecozo plugin must be available, the patient
        /// must already have an id, and the check must return a result (null means it produced
        /// none).
        /// </summary>
        private void CovButton_Click(object sender, EventArgs e)
        {
            if (!Theme.Controls.PluginGate.Ensure(this, "vecozo", "Vecozo COV"))
            {
                return;
            }

            if (patientId <= 0)
            {
                return;
            }

            var covResult = Dalritor.Modules.Vecozo.CovUI.Check(this);
            if (covResult == null)
            {
                return;
            }

            // The insurer and policy found are taken into the window (saved with the patient), and
            // the window keeps the new check time so its save does not write back the old one.
            var policy = covResult.Policies.FirstOrDefault(x => x.Type == Dalritor.Modules.Vecozo.Dtos.CovInsurancePolicyType.Primary);
            // Uses only the first primary policy. When there is none, UZOVI becomes 0 (box
            // cleared) and the policy number empty, so a COV without a primary policy clears the
            // stored insurance.
            UZOVI = policy?.Uzovi ?? 0;
            InsurancePolicy = policy?.PolicyNumber ?? string.Empty;
            // The window keeps the time of this check, so a later save of the window writes the
            // new time and not the one it was opened with.
            covCheck = DateTime.Now;

            // The check time is written straight to the patients row, apart from the dialog's own
            // save. The button turns green only after the update succeeds. On failure the message
            // is shown, but the fields and covCheck set above stay changed.
            try
            {
                using (MySqlConnection connection = Database.Connection)
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "UPDATE `patients` " +
                        "SET `cov_check` = ?now WHERE `id` = ?id";
                    command.Parameters.Add("?now", MySqlDbType.DateTime).Value = DateTime.Now;
                    command.Parameters.Add("?id", MySqlDbType.Int32).Value = patientId;
                    command.ExecuteNonQuery();
                    covButton.Color = Color.FromArgb(0, 192, 0);
                }
            }
            catch (Exception covException)
            {
                Error(covException.Message, null);
            }
        }

        /// <summary>
        /// Does nothing unless the UZI / SBV-Z plugin is available.
        /// </summary>
        private void ButtonUzi_Click(object sender, EventArgs e)
        {
            if (!Theme.Controls.PluginGate.Ensure(this, "uzipass", "UZI / SBV-Z"))
            {
                return;
            }

            // A patient with a BSN is verified (corrections land in the window and are saved with
            // it); without one, the person looked up by BSN is taken into the window.
            if (SSN.Length > 0)
            {
                Dalritor.Modules.Svbz.SvbzUI.Verify(this);
                return;
            }

            // Reached only when the trimmed SSN is empty; the box text is passed unchanged, and a
            // null result leaves the window as it was.
            var person = Dalritor.Modules.Svbz.SvbzUI.Lookup(ssnTextBox.Text);
            if (person != null)
            {
                Dalritor.Modules.Svbz.SvbzUI.TakeOver(person, this);
            }
        }

        // =========================================================
        // Modern restyle of the Details tab. Field names, values, saving
        // and validation are untouched; this only restyles the controls.
        // =========================================================
        void ModernizeDetails()
        {
            try
            {
                var details = patientTabControl == null ? null : patientTabControl.Controls["detailsTabPage"];
                if (details == null) return;

                // Photo: circular avatar built from the existing photo
                // (the placeholder paint is removed so it is not doubled).
                photoPictureBox.Paint -= PhotoPlaceholder_Paint;
                // The placeholder Paint handler is removed first so it is not drawn under the
                // avatar. The name is taken once from the current text, and a click on the avatar
                // opens the same image picker as selectImageButton.
                modernAvatar = Dalritor.Theme.Modern2A.AvatarFromPhoto(photoPictureBox, BuildDisplayName());
                if (modernAvatar != null)
                {
                    modernAvatar.Click += selectImageButton_Click;
                    modernAvatar.Cursor = Cursors.Hand;
                }

                Dalritor.Theme.Modern2A.SkinInput(firstNameTextBox, lastNameTextBox, lastNamePrefixTextBox,
                    initialsTextBox, ssnTextBox, postalCodeTextBox, streetHouseNrTextBox, streetHouseNrExtTextBox,
                    streetNameTextBox, cityTextBox, phonePrivateTextBox, phoneWorkTextBox, phoneMobileTextBox,
                    emailPrivateTextBox, emailCCTextBox, userComboBox, genderComboBox, countryComboBox);

                // Each group is restyled only when a direct child of the tab page carries that
                // exact name.
                var generalGroup = FindGroup(details, "generalInformationGroupBox");
                var addressGroup = FindGroup(details, "addressGroupBox");
                if (generalGroup != null) Dalritor.Theme.Modern2A.CardFromGroup(generalGroup, "General", 14);
                if (addressGroup != null) Dalritor.Theme.Modern2A.CardFromGroup(addressGroup, "Address", 14);

                // Actions: one column of full-width pills, each with a glyph,
                // for Reminder, Label, SMS, E-mail and Prescription.
                var actions = new System.Collections.Generic.List<Dalritor.Theme.Modern2A.ActionRow>
                {
                    new Dalritor.Theme.Modern2A.ActionRow { Source = reminderButton, Glyph = Dalritor.Theme.Modern2A.GlyphFor("reminder"), Label = "Reminder" },
                    new Dalritor.Theme.Modern2A.ActionRow { Source = addressLabelButton, Glyph = Dalritor.Theme.Modern2A.GlyphFor("label"), Label = "Label" },
                    new Dalritor.Theme.Modern2A.ActionRow { Source = smsButton, Glyph = Dalritor.Theme.Modern2A.GlyphFor("sms"), Label = "SMS" },
                    new Dalritor.Theme.Modern2A.ActionRow { Source = emailButton, Glyph = Dalritor.Theme.Modern2A.GlyphFor("email"), Label = "E-mail" },
                    new Dalritor.Theme.Modern2A.ActionRow { Source = prescriptionButton, Glyph = Dalritor.Theme.Modern2A.GlyphFor("prescription"), Label = "Prescription" },
                };
                // Placed around the reminder button's position, at least
                // 168 pixels wide and 266 pixels high.
                int actionsLeft = reminderButton.Left - 12;
                int actionsTop = reminderButton.Top - 10;
                int actionsWidth = Math.Max(reminderButton.Width + 24, 168);
                int actionsHeight = 266;
                Dalritor.Theme.Modern2A.ActionColumn(this,
                    new Rectangle(actionsLeft, actionsTop, actionsWidth, actionsHeight), "Actions", actions);

                // Footer: secondary Cancel + primary OK.
                Dalritor.Theme.Modern2A.PrimaryPill(acceptButton, "OK");
                Dalritor.Theme.Modern2A.SecondaryPill(cancelButton, "Cancel");
            }
            catch (Exception)
            {
                // Purely cosmetic — never block the patient dialog.
            }
        }

        /// <summary>
        /// Searches only the direct children of parent, not nested controls, and returns the first
        /// GroupBox with that name or null.
        /// </summary>
        static GroupBox FindGroup(Control parent, string name)
        {
            foreach (Control row in parent.Controls)
            {
                var group = row as GroupBox;
                if (group != null && group.Name == name) return group;
            }
            return null;
        }

        /// <summary>
        /// Unlike DisplayName, uses only the first and last name, without initials or prefix, and
        /// treats a missing text box as empty.
        /// </summary>
        string BuildDisplayName()
        {
            string firstPart = firstNameTextBox == null ? "" : firstNameTextBox.Text.Trim();
            string lastPart = lastNameTextBox == null ? "" : lastNameTextBox.Text.Trim();
            string full = (firstPart + " " + lastPart).Trim();
            return full.Length > 0 ? full : "";
        }

        /// <summary>
        /// Returns early when the label has not been created. A blank DisplayName shows "New
        /// patient". Only the first name, last name and prefix boxes call this, so editing initials
        /// alone does not refresh the header.
        /// </summary>
        void UpdateNameHeader()
        {
            if (nameHeaderLabel == null) return;
            string display = DisplayName;
            nameHeaderLabel.Text = display.Length > 0 ? display : "New patient";
        }

        // Simple "person silhouette" placeholder drawn over the photoPictureBox
        // when no photo is currently assigned. Used in the Details tab.
        void PhotoPlaceholder_Paint(object sender, PaintEventArgs e)
        {
            // Only draw when the PictureBox is empty.
            if (photoPictureBox.Image != null) return;

            // Geometry for a 120 by 140 box: 26 pixels at the bottom are kept for the label,
            // leaving 114. The head starts at 114 × 0.18 ≈ 20.5 with a diameter of min(120, 114) ×
            // 0.42 ≈ 47.9. The shoulders ellipse is 1.7 × 47.9 ≈ 81.4 wide, starts about 55 pixels
            // lower, and only its top arc is drawn.
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Rectangle r = photoPictureBox.ClientRectangle;
            Color stroke = Theme.ThemeManager.Line;

            float cx = r.Left + r.Width / 2f;
            float labelH = 26f;
            float headY = r.Top + (r.Height - labelH) * 0.18f;
            float headD = Math.Min(r.Width, r.Height - labelH) * 0.42f;
            // Keeps the head at least 8 pixels across on very small boxes.
            if (headD < 8) headD = 8;
            RectangleF head = new RectangleF(cx - headD / 2f, headY, headD, headD);

            float shoulderW = headD * 1.7f;
            float shoulderH = headD * 1.25f;
            RectangleF shoulders = new RectangleF(cx - shoulderW / 2f, headY + headD * 1.15f,
                                                  shoulderW, shoulderH);

            using (Pen pen = new Pen(stroke, 2f))
            {
                g.DrawEllipse(pen, head);
                // Upper arc of the shoulders ellipse.
                g.DrawArc(pen, shoulders, 200f, 140f);
            }

            // Uses the form's font family at a smaller size, and each GDI object is disposed after
            // the caption is drawn.
            using (Font f = new Font(Font.FontFamily, 8.25f, FontStyle.Regular))
            using (SolidBrush br = new SolidBrush(Theme.ThemeManager.InkSoft))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                RectangleF labelR = new RectangleF(r.Left, r.Bottom - labelH, r.Width, labelH);
                g.DrawString("Add photo", f, br, labelR, sf);
            }
        }

        /// <summary>
        /// Also selects the first page of the inner medical tab control, so it needs at least one
        /// medical page.
        /// </summary>
        public void GotoAnamnesis()
        {
            patientTabControl.SelectedTab = medicalTabPage;
            medicalTabControl.SelectedTab = medicalTabControl.TabPages[0];
        }

        public void GotoDocuments()
        {
            patientTabControl.SelectedTab = documentsTabPage;
        }

        /// <summary>
        /// Selection is skipped when the periodontal page is not currently in the tab control.
        /// </summary>
        public void GotoParo()
        {
            if (patientTabControl.TabPages.Contains(parodontalTabPage))
            {
                patientTabControl.SelectedTab = parodontalTabPage;
            }
        }

        /// <summary>
        /// All lists are loaded on the caller's connection, one after another. An exception in one
        /// of them stops the rest, and the constructor swallows it.
        /// </summary>
        void LoadAll(MySqlConnection connection)
        {
            LoadUsers(connection);
            LoadCountries(connection);
            LoadInsurers(connection);
            LoadReferrers(connection);
            LoadBridges(connection);
            LoadPatientTypes(connection);
        }

        /// <summary>
        /// The list is cleared first, so calling this again does not duplicate users. Only rows
        /// flagged both active and provider are added. The direct casts throw on a NULL id or name,
        /// which stops this and every later load in LoadAll.
        /// </summary>
        void LoadUsers(MySqlConnection connection)
        {
            userComboBox.Items.Clear();
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `id`, `name` FROM `users` " +
                "WHERE `active` = 1 AND `provider` = 1";
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        userComboBox.Items.Add(new User((int)reader["id"], (string)reader["name"]));
                    }
                }
            }
        }

        /// <summary>
        /// Countries appear in description order. Each default row becomes the selection as it is
        /// read, so with several defaults the last one wins, and with none nothing is selected and
        /// CountryId returns 0.
        /// </summary>
        void LoadCountries(MySqlConnection connection)
        {
            countryComboBox.Items.Clear();
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `id`, `description`, `default` " +
                    "FROM `countries` WHERE `active` = 1 ORDER BY `description`";
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Country _country = new Country
                        (
                            (int)reader["id"],
                            (string)reader["description"], 
                            (bool)reader["default"]
                        );
                        countryComboBox.Items.Add(_country);
                        if (_country.Default)
                            countryComboBox.SelectedItem = _country;
                    }
                }
            }
        }
    }
}
