/*
 * Shows a lookup result as a read-only dialog: person details at the top, address below, with
 * accept and cancel buttons. The constructor first builds the controls, then copies each property
 * of the result into its box, replacing the designer's sample texts. The buttons close the dialog
 * with OK or Cancel, and Enter and Escape trigger them as well, so the caller reads the user's
 * choice from the dialog result.
 */
using System.Windows.Forms;

using Dalritor.Modules.Svbz.Dtos;

namespace Dalritor.Modules.Svbz.Forms
{
    public class FormSvbzLookupResult
        : FormBase
    {
        #region private class members

        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxAddress;
        private Label labelPostalCode;
        private TextBox textBoxPostalCode;
        private Label labelHouseNumberIndication;
        private TextBox textBoxHouseNumberIndication;
        private Label labelHouseNumberExt;
        private TextBox textBoxHouseNumberExt;
        private Label labelHouseLetter;
        private TextBox textBoxHouseLetter;
        private Label labelHouseNumber;
        private Label labelStreetName;
        private Label labelMunicipalityOfRegistration;
        private TextBox textBoxHouseNumber;
        private TextBox textBoxStreetName;
        private TextBox textBoxMunicipalityOfRegistration;
        private GroupBox groupBoxPerson;
        private ComboBox comboBoxGender;
        private Label labelGender;
        private Label labelBirthCountry;
        private TextBox textBoxBirthCountry;
        private Label labelBirthPlace;
        private TextBox textBoxBirthPlace;
        private Label labelBirthDate;
        private Label labelLastName;
        private Label labelLastNamePrefix;
        private TextBox textBoxBirthDate;
        private TextBox textBoxLastName;
        private TextBox textBoxLastNamePrefix;
        private Label labelInitials;
        private TextBox textBoxInitials;
        private Label labelFirstName;
        private TextBox textBoxFirstName;
        private Label labelBsn;
        private TextBox textBoxBsn;
        private Label labelInfo;
        private Button buttonCancel;
        private Button buttonAccept;
        private PictureBox pictureBoxIcon;
        private Label labelInfo2;
        private Label labelCity;
        private TextBox textBoxCity;

        #endregion

        #region life cycle constructors

        /// <summary>
        /// The result is read straight away with no null check, so a null argument throws before
        /// the form is shown.
        /// </summary>
        public FormSvbzLookupResult
        (
            SvbzLookupResult result
        )
        {
            // Must come first, because every control field is null until this creates it.
            InitializeComponent();

            // Bind alle result dingen aan het formulier
            textBoxBsn.Text = result.Bsn;
            textBoxFirstName.Text = result.FirstName;
            textBoxInitials.Text = result.Initials;
            textBoxLastNamePrefix.Text = result.LastnamePrefix;
            textBoxLastName.Text = result.Lastname;
            // A missing birth date shows the fixed text "(Onbekend)". A present date is shown in
            // the current culture's short date format.
            textBoxBirthDate.Text = result.BirthDate?.ToShortDateString()
                                    ?? "(Onbekend)";
            textBoxBirthPlace.Text = result.BirthPlace;
            textBoxBirthCountry.Text = result.BirthCountry;
            // Index 0 is "Man" and index 1 is "Vrouw", matching the order of the Items list. Any
            // value other than Male, not only Female, selects index 1.
            comboBoxGender.SelectedIndex = result.Gender == SvbzGender.Male ? 0 : 1;

            textBoxMunicipalityOfRegistration.Text = result.MunicipalityOfRegistration;
            textBoxStreetName.Text = result.StreetName;
            textBoxHouseNumber.Text = result.HouseNumber;
            textBoxHouseLetter.Text = result.HouseLetter;
            textBoxHouseNumberExt.Text = result.HouseNumberExt;
            textBoxHouseNumberIndication.Text = result.HouseNumberIndication;
            textBoxPostalCode.Text = result.PostalCode;
            textBoxCity.Text = result.City;
        }

        protected override void Dispose
        (
            bool disposing
        )
        {
            // The base call still disposes the child controls, so only the components container
            // needs handling here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout stays suspended while the controls are added and positioned, then resumes once at
        /// the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSvbzLookupResult));
            groupBoxAddress = new GroupBox();
            labelPostalCode = new Label();
            textBoxPostalCode = new TextBox();
            labelHouseNumberIndication = new Label();
            textBoxHouseNumberIndication = new TextBox();
            labelHouseNumberExt = new Label();
            textBoxHouseNumberExt = new TextBox();
            labelHouseLetter = new Label();
            textBoxHouseLetter = new TextBox();
            labelHouseNumber = new Label();
            labelStreetName = new Label();
            labelMunicipalityOfRegistration = new Label();
            textBoxHouseNumber = new TextBox();
            textBoxStreetName = new TextBox();
            textBoxMunicipalityOfRegistration = new TextBox();
            groupBoxPerson = new GroupBox();
            comboBoxGender = new ComboBox();
            labelGender = new Label();
            labelBirthCountry = new Label();
            textBoxBirthCountry = new TextBox();
            labelBirthPlace = new Label();
            textBoxBirthPlace = new TextBox();
            labelBirthDate = new Label();
            labelLastName = new Label();
            labelLastNamePrefix = new Label();
            textBoxBirthDate = new TextBox();
            textBoxLastName = new TextBox();
            textBoxLastNamePrefix = new TextBox();
            labelInitials = new Label();
            textBoxInitials = new TextBox();
            labelFirstName = new Label();
            textBoxFirstName = new TextBox();
            labelBsn = new Label();
            textBoxBsn = new TextBox();
            labelInfo = new Label();
            buttonCancel = new Button();
            buttonAccept = new Button();
            pictureBoxIcon = new PictureBox();
            labelInfo2 = new Label();
            textBoxCity = new TextBox();
            labelCity = new Label();
            groupBoxAddress.SuspendLayout();
            groupBoxPerson.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxIcon)).BeginInit();
            SuspendLayout();
            // 
            // groupBoxAddress
            // 
            groupBoxAddress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxAddress.Controls.Add(labelCity);
            groupBoxAddress.Controls.Add(labelPostalCode);
            groupBoxAddress.Controls.Add(textBoxPostalCode);
            groupBoxAddress.Controls.Add(labelHouseNumberIndication);
            groupBoxAddress.Controls.Add(textBoxHouseNumberIndication);
            groupBoxAddress.Controls.Add(labelHouseNumberExt);
            groupBoxAddress.Controls.Add(textBoxHouseNumberExt);
            groupBoxAddress.Controls.Add(labelHouseLetter);
            groupBoxAddress.Controls.Add(textBoxHouseLetter);
            groupBoxAddress.Controls.Add(labelHouseNumber);
            groupBoxAddress.Controls.Add(labelStreetName);
            groupBoxAddress.Controls.Add(labelMunicipalityOfRegistration);
            groupBoxAddress.Controls.Add(textBoxHouseNumber);
            groupBoxAddress.Controls.Add(textBoxCity);
            groupBoxAddress.Controls.Add(textBoxStreetName);
            groupBoxAddress.Controls.Add(textBoxMunicipalityOfRegistration);
            groupBoxAddress.Location = new System.Drawing.Point(13, 379);
            groupBoxAddress.Name = "groupBoxAddress";
            groupBoxAddress.Size = new System.Drawing.Size(558, 260);
            groupBoxAddress.TabIndex = 3;
            groupBoxAddress.TabStop = false;
            groupBoxAddress.Text = "Adres";
            // 
            // labelPostalCode
            // 
            labelPostalCode.AutoSize = true;
            labelPostalCode.Location = new System.Drawing.Point(158, 199);
            labelPostalCode.Name = "labelPostalCode";
            labelPostalCode.Size = new System.Drawing.Size(56, 15);
            labelPostalCode.TabIndex = 12;
            labelPostalCode.Text = "Postcode";
            labelPostalCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxPostalCode
            // 
            textBoxPostalCode.Location = new System.Drawing.Point(220, 196);
            textBoxPostalCode.Name = "textBoxPostalCode";
            textBoxPostalCode.ReadOnly = true;
            textBoxPostalCode.Size = new System.Drawing.Size(70, 23);
            textBoxPostalCode.TabIndex = 13;
            textBoxPostalCode.Text = "1234AB";
            // 
            // labelHouseNumberIndication
            // 
            labelHouseNumberIndication.AutoSize = true;
            labelHouseNumberIndication.Location = new System.Drawing.Point(58, 170);
            labelHouseNumberIndication.Name = "labelHouseNumberIndication";
            labelHouseNumberIndication.Size = new System.Drawing.Size(156, 15);
            labelHouseNumberIndication.TabIndex = 10;
            labelHouseNumberIndication.Text = "Aanduiding bij huisnummer";
            labelHouseNumberIndication.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxHouseNumberIndication
            // 
            textBoxHouseNumberIndication.Location = new System.Drawing.Point(220, 167);
            textBoxHouseNumberIndication.Name = "textBoxHouseNumberIndication";
            textBoxHouseNumberIndication.ReadOnly = true;
            textBoxHouseNumberIndication.Size = new System.Drawing.Size(120, 23);
            textBoxHouseNumberIndication.TabIndex = 11;
            // 
            // labelHouseNumberExt
            // 
            labelHouseNumberExt.AutoSize = true;
            labelHouseNumberExt.Location = new System.Drawing.Point(77, 141);
            labelHouseNumberExt.Name = "labelHouseNumberExt";
            labelHouseNumberExt.Size = new System.Drawing.Size(137, 15);
            labelHouseNumberExt.TabIndex = 8;
            labelHouseNumberExt.Text = "Huisnummertoevoeging";
            labelHouseNumberExt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxHouseNumberExt
            // 
            textBoxHouseNumberExt.Location = new System.Drawing.Point(220, 138);
            textBoxHouseNumberExt.Name = "textBoxHouseNumberExt";
            textBoxHouseNumberExt.ReadOnly = true;
            textBoxHouseNumberExt.Size = new System.Drawing.Size(120, 23);
            textBoxHouseNumberExt.TabIndex = 9;
            // 
            // labelHouseLetter
            // 
            labelHouseLetter.AutoSize = true;
            labelHouseLetter.Location = new System.Drawing.Point(156, 112);
            labelHouseLetter.Name = "labelHouseLetter";
            labelHouseLetter.Size = new System.Drawing.Size(58, 15);
            labelHouseLetter.TabIndex = 6;
            labelHouseLetter.Text = "Huisletter";
            labelHouseLetter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxHouseLetter
            // 
            textBoxHouseLetter.Location = new System.Drawing.Point(220, 109);
            textBoxHouseLetter.Name = "textBoxHouseLetter";
            textBoxHouseLetter.ReadOnly = true;
            textBoxHouseLetter.Size = new System.Drawing.Size(50, 23);
            textBoxHouseLetter.TabIndex = 7;
            // 
            // labelHouseNumber
            // 
            labelHouseNumber.AutoSize = true;
            labelHouseNumber.Location = new System.Drawing.Point(137, 83);
            labelHouseNumber.Name = "labelHouseNumber";
            labelHouseNumber.Size = new System.Drawing.Size(77, 15);
            labelHouseNumber.TabIndex = 4;
            labelHouseNumber.Text = "Huisnummer";
            labelHouseNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelStreetName
            // 
            labelStreetName.AutoSize = true;
            labelStreetName.Location = new System.Drawing.Point(147, 54);
            labelStreetName.Name = "labelStreetName";
            labelStreetName.Size = new System.Drawing.Size(67, 15);
            labelStreetName.TabIndex = 2;
            labelStreetName.Text = "Straatnaam";
            labelStreetName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMunicipalityOfRegistration
            // 
            labelMunicipalityOfRegistration.AutoSize = true;
            labelMunicipalityOfRegistration.Location = new System.Drawing.Point(67, 25);
            labelMunicipalityOfRegistration.Name = "labelMunicipalityOfRegistration";
            labelMunicipalityOfRegistration.Size = new System.Drawing.Size(147, 15);
            labelMunicipalityOfRegistration.TabIndex = 0;
            labelMunicipalityOfRegistration.Text = "Gemeente van Inschrijving";
            labelMunicipalityOfRegistration.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxHouseNumber
            // 
            textBoxHouseNumber.Location = new System.Drawing.Point(220, 80);
            textBoxHouseNumber.Name = "textBoxHouseNumber";
            textBoxHouseNumber.ReadOnly = true;
            textBoxHouseNumber.Size = new System.Drawing.Size(50, 23);
            textBoxHouseNumber.TabIndex = 5;
            // 
            // textBoxStreetName
            // 
            textBoxStreetName.Location = new System.Drawing.Point(220, 51);
            textBoxStreetName.Name = "textBoxStreetName";
            textBoxStreetName.ReadOnly = true;
            textBoxStreetName.Size = new System.Drawing.Size(332, 23);
            textBoxStreetName.TabIndex = 3;
            textBoxStreetName.Text = "Alderstraat";
            // 
            // textBoxMunicipalityOfRegistration
            // 
            textBoxMunicipalityOfRegistration.Location = new System.Drawing.Point(220, 22);
            textBoxMunicipalityOfRegistration.Name = "textBoxMunicipalityOfRegistration";
            textBoxMunicipalityOfRegistration.ReadOnly = true;
            textBoxMunicipalityOfRegistration.Size = new System.Drawing.Size(332, 23);
            textBoxMunicipalityOfRegistration.TabIndex = 1;
            // 
            // groupBoxPerson
            // 
            groupBoxPerson.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxPerson.Controls.Add(comboBoxGender);
            groupBoxPerson.Controls.Add(labelGender);
            groupBoxPerson.Controls.Add(labelBirthCountry);
            groupBoxPerson.Controls.Add(textBoxBirthCountry);
            groupBoxPerson.Controls.Add(labelBirthPlace);
            groupBoxPerson.Controls.Add(textBoxBirthPlace);
            groupBoxPerson.Controls.Add(labelBirthDate);
            groupBoxPerson.Controls.Add(labelLastName);
            groupBoxPerson.Controls.Add(labelLastNamePrefix);
            groupBoxPerson.Controls.Add(textBoxBirthDate);
            groupBoxPerson.Controls.Add(textBoxLastName);
            groupBoxPerson.Controls.Add(textBoxLastNamePrefix);
            groupBoxPerson.Controls.Add(labelInitials);
            groupBoxPerson.Controls.Add(textBoxInitials);
            groupBoxPerson.Controls.Add(labelFirstName);
            groupBoxPerson.Controls.Add(textBoxFirstName);
            groupBoxPerson.Controls.Add(labelBsn);
            groupBoxPerson.Controls.Add(textBoxBsn);
            groupBoxPerson.Location = new System.Drawing.Point(13, 73);
            groupBoxPerson.Name = "groupBoxPerson";
            groupBoxPerson.Size = new System.Drawing.Size(558, 300);
            groupBoxPerson.TabIndex = 2;
            groupBoxPerson.TabStop = false;
            groupBoxPerson.Text = "Persoon";
            // 
            // comboBoxGender
            // 
            comboBoxGender.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxGender.FormattingEnabled = true;
            comboBoxGender.Items.AddRange(new object[] { "Man", "Vrouw" });
            comboBoxGender.Location = new System.Drawing.Point(220, 254);
            comboBoxGender.Name = "comboBoxGender";
            comboBoxGender.Size = new System.Drawing.Size(160, 23);
            comboBoxGender.TabIndex = 17;
            // 
            // labelGender
            // 
            labelGender.AutoSize = true;
            labelGender.Location = new System.Drawing.Point(162, 257);
            labelGender.Name = "labelGender";
            labelGender.Size = new System.Drawing.Size(52, 15);
            labelGender.TabIndex = 16;
            labelGender.Text = "Geslacht";
            labelGender.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelBirthCountry
            // 
            labelBirthCountry.AutoSize = true;
            labelBirthCountry.Location = new System.Drawing.Point(135, 228);
            labelBirthCountry.Name = "labelBirthCountry";
            labelBirthCountry.Size = new System.Drawing.Size(79, 15);
            labelBirthCountry.TabIndex = 14;
            labelBirthCountry.Text = "Geboorteland";
            labelBirthCountry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxBirthCountry
            // 
            textBoxBirthCountry.Location = new System.Drawing.Point(220, 225);
            textBoxBirthCountry.Name = "textBoxBirthCountry";
            textBoxBirthCountry.ReadOnly = true;
            textBoxBirthCountry.Size = new System.Drawing.Size(332, 23);
            textBoxBirthCountry.TabIndex = 15;
            // 
            // labelBirthPlace
            // 
            labelBirthPlace.AutoSize = true;
            labelBirthPlace.Location = new System.Drawing.Point(127, 199);
            labelBirthPlace.Name = "labelBirthPlace";
            labelBirthPlace.Size = new System.Drawing.Size(87, 15);
            labelBirthPlace.TabIndex = 12;
            labelBirthPlace.Text = "Geboorteplaats";
            labelBirthPlace.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxBirthPlace
            // 
            textBoxBirthPlace.Location = new System.Drawing.Point(220, 196);
            textBoxBirthPlace.Name = "textBoxBirthPlace";
            textBoxBirthPlace.ReadOnly = true;
            textBoxBirthPlace.Size = new System.Drawing.Size(332, 23);
            textBoxBirthPlace.TabIndex = 13;
            // 
            // labelBirthDate
            // 
            labelBirthDate.AutoSize = true;
            labelBirthDate.Location = new System.Drawing.Point(123, 170);
            labelBirthDate.Name = "labelBirthDate";
            labelBirthDate.Size = new System.Drawing.Size(91, 15);
            labelBirthDate.TabIndex = 10;
            labelBirthDate.Text = "Geboortedatum";
            labelBirthDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelLastName
            // 
            labelLastName.AutoSize = true;
            labelLastName.Location = new System.Drawing.Point(142, 141);
            labelLastName.Name = "labelLastName";
            labelLastName.Size = new System.Drawing.Size(72, 15);
            labelLastName.TabIndex = 8;
            labelLastName.Text = "Achternaam";
            labelLastName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelLastNamePrefix
            // 
            labelLastNamePrefix.AutoSize = true;
            labelLastNamePrefix.Location = new System.Drawing.Point(131, 112);
            labelLastNamePrefix.Name = "labelLastNamePrefix";
            labelLastNamePrefix.Size = new System.Drawing.Size(83, 15);
            labelLastNamePrefix.TabIndex = 6;
            labelLastNamePrefix.Text = "Tussenvoegsel";
            labelLastNamePrefix.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxBirthDate
            // 
            textBoxBirthDate.Location = new System.Drawing.Point(220, 167);
            textBoxBirthDate.Name = "textBoxBirthDate";
            textBoxBirthDate.ReadOnly = true;
            textBoxBirthDate.Size = new System.Drawing.Size(120, 23);
            textBoxBirthDate.TabIndex = 11;
            textBoxBirthDate.Text = "19500101";
            // 
            // textBoxLastName
            // 
            textBoxLastName.Location = new System.Drawing.Point(220, 138);
            textBoxLastName.Name = "textBoxLastName";
            textBoxLastName.ReadOnly = true;
            textBoxLastName.Size = new System.Drawing.Size(332, 23);
            textBoxLastName.TabIndex = 9;
            textBoxLastName.Text = "Adelaar";
            // 
            // textBoxLastNamePrefix
            // 
            textBoxLastNamePrefix.Location = new System.Drawing.Point(220, 109);
            textBoxLastNamePrefix.Name = "textBoxLastNamePrefix";
            textBoxLastNamePrefix.ReadOnly = true;
            textBoxLastNamePrefix.Size = new System.Drawing.Size(120, 23);
            textBoxLastNamePrefix.TabIndex = 7;
            // 
            // labelInitials
            // 
            labelInitials.AutoSize = true;
            labelInitials.Location = new System.Drawing.Point(143, 83);
            labelInitials.Name = "labelInitials";
            labelInitials.Size = new System.Drawing.Size(71, 15);
            labelInitials.TabIndex = 4;
            labelInitials.Text = "Voorletter(s)";
            labelInitials.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInitials
            // 
            textBoxInitials.Location = new System.Drawing.Point(220, 80);
            textBoxInitials.Name = "textBoxInitials";
            textBoxInitials.ReadOnly = true;
            textBoxInitials.Size = new System.Drawing.Size(70, 23);
            textBoxInitials.TabIndex = 5;
            // 
            // labelFirstName
            // 
            labelFirstName.AutoSize = true;
            labelFirstName.Location = new System.Drawing.Point(153, 54);
            labelFirstName.Name = "labelFirstName";
            labelFirstName.Size = new System.Drawing.Size(61, 15);
            labelFirstName.TabIndex = 2;
            labelFirstName.Text = "Voornaam";
            labelFirstName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxFirstName
            // 
            textBoxFirstName.Location = new System.Drawing.Point(220, 51);
            textBoxFirstName.Name = "textBoxFirstName";
            textBoxFirstName.ReadOnly = true;
            textBoxFirstName.Size = new System.Drawing.Size(332, 23);
            textBoxFirstName.TabIndex = 3;
            textBoxFirstName.Text = "Aaltje";
            // 
            // labelBsn
            // 
            labelBsn.AutoSize = true;
            labelBsn.Location = new System.Drawing.Point(185, 25);
            labelBsn.Name = "labelBsn";
            labelBsn.Size = new System.Drawing.Size(29, 15);
            labelBsn.TabIndex = 0;
            labelBsn.Text = "BSN";
            labelBsn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxBsn
            // 
            textBoxBsn.Location = new System.Drawing.Point(220, 22);
            textBoxBsn.MaxLength = 9;
            textBoxBsn.Name = "textBoxBsn";
            textBoxBsn.ReadOnly = true;
            textBoxBsn.Size = new System.Drawing.Size(120, 23);
            textBoxBsn.TabIndex = 1;
            textBoxBsn.Text = "999999011";
            // 
            // labelInfo
            // 
            labelInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelInfo.AutoSize = true;
            labelInfo.Location = new System.Drawing.Point(52, 18);
            labelInfo.Margin = new Padding(4, 0, 4, 12);
            labelInfo.Name = "labelInfo";
            labelInfo.Size = new System.Drawing.Size(341, 15);
            labelInfo.TabIndex = 0;
            labelInfo.Text = "Het BSN nummer is gevonden met de onderstaande gegevens. ";
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(295, 666);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(120, 30);
            buttonCancel.TabIndex = 5;
            buttonCancel.Text = "&Annuleren";
            // 
            // buttonAccept
            // 
            buttonAccept.Anchor = AnchorStyles.Bottom;
            buttonAccept.DialogResult = DialogResult.OK;
            buttonAccept.Location = new System.Drawing.Point(169, 666);
            buttonAccept.Name = "buttonAccept";
            buttonAccept.Size = new System.Drawing.Size(120, 30);
            buttonAccept.TabIndex = 4;
            buttonAccept.Text = "&Overnemen";
            // 
            // pictureBoxIcon
            // 
            pictureBoxIcon.Image = (System.Drawing.Image)resources.GetObject("pictureBoxIcon.Image");
            pictureBoxIcon.Location = new System.Drawing.Point(13, 18);
            pictureBoxIcon.Name = "pictureBoxIcon";
            pictureBoxIcon.Size = new System.Drawing.Size(32, 32);
            pictureBoxIcon.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBoxIcon.TabIndex = 14;
            pictureBoxIcon.TabStop = false;
            // 
            // labelInfo2
            // 
            labelInfo2.AutoSize = true;
            labelInfo2.Location = new System.Drawing.Point(52, 45);
            labelInfo2.Margin = new Padding(3, 0, 3, 10);
            labelInfo2.Name = "labelInfo2";
            labelInfo2.Size = new System.Drawing.Size(309, 15);
            labelInfo2.TabIndex = 1;
            labelInfo2.Text = "Controleer de gegevens goed alvorens u deze overneemt.";
            // 
            // textBoxCity
            // 
            textBoxCity.Location = new System.Drawing.Point(220, 225);
            textBoxCity.Name = "textBoxCity";
            textBoxCity.ReadOnly = true;
            textBoxCity.Size = new System.Drawing.Size(332, 23);
            textBoxCity.TabIndex = 15;
            // 
            // labelCity
            // 
            labelCity.AutoSize = true;
            labelCity.Location = new System.Drawing.Point(144, 228);
            labelCity.Name = "labelCity";
            labelCity.Size = new System.Drawing.Size(70, 15);
            labelCity.TabIndex = 14;
            labelCity.Text = "Woonplaats";
            labelCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FormSvbzLookupResult
            // 
            AcceptButton = buttonAccept;
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(584, 709);
            Controls.Add(labelInfo2);
            Controls.Add(pictureBoxIcon);
            Controls.Add(buttonAccept);
            Controls.Add(buttonCancel);
            Controls.Add(labelInfo);
            Controls.Add(groupBoxAddress);
            Controls.Add(groupBoxPerson);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(4, 3, 4, 3);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormSvbzLookupResult";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "SBV-Z zoek resultaat";
            groupBoxAddress.ResumeLayout(false);
            groupBoxAddress.PerformLayout();
            groupBoxPerson.ResumeLayout(false);
            groupBoxPerson.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxIcon)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
