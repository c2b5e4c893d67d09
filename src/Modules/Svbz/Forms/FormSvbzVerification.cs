/*
 * A modal dialog that loads an optional patient into editable person and address fields, sends
 * those fields to _client.Verify and shows the returned values in read-only labels beside each
 * field. Blue labels mark values reported as different and green ones values reported as matching.
 * Arrow buttons copy a single label, or a whole group, back into the inputs, and the search button
 * can replace the BSN. On OK, UpdatePatient writes the inputs back into the patient and only then
 * closes the dialog with DialogResult.OK. The text boxes are the only source for both the request
 * and the update, and combo index 0 means male everywhere in the form.
 */
using System;
using System.Windows.Forms;
using Dalritor.Data.Dental;
using Dalritor.Modules.Svbz.Dtos;

namespace Dalritor.Modules.Svbz.Forms
{
    public class FormSvbzVerification : FormBase
    {
        /// <summary>
        /// The patient may be null; in that case the designer's initial texts stay in the inputs
        /// and accepting writes nothing. The border and maximize settings must come after
        /// InitializeComponent, which sets FixedDialog and MaximizeBox false and would otherwise
        /// override them.
        /// </summary>
        public FormSvbzVerification(IPatient patient)
        {
            InitializeComponent();

            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = true;
            MinimumSize = new System.Drawing.Size(860, 540);

            comboBoxGender.SelectedIndex = 0;

            _patient = patient;
        }

        /// <summary>
        /// Runs on Load rather than in the constructor, so it fills the controls after they exist
        /// and replaces the designer's initial texts. Any gender other than Male selects index 1,
        /// "Vrouw".
        /// </summary>
        private void FormSvbzVerification_Load(object sender, EventArgs e)
        {
            if (_patient != null)
            {
                textBoxBsn.Text = _patient.SSN;
                textBoxFirstName.Text = _patient.FirstName;
                textBoxInitials.Text = _patient.Initials;
                textBoxLastNamePrefix.Text = _patient.LastNamePrefix;
                textBoxLastName.Text = _patient.LastName;
                textBoxBirthDate.Text = _patient.BirthDate.ToShortDateString();
                comboBoxGender.SelectedIndex = (_patient.Gender == PatientGender.Male) ? 0: 1;

                textBoxStreetName.Text = _patient.StreetName;
                textBoxHouseNumber.Text = _patient.HouseNumber;
                textBoxHouseNumberExt.Text = _patient.HouseNumberExtra;
                textBoxPostalCode.Text = _patient.PostalCode;
                textBoxCity.Text = _patient.City;
            }
        }

        /// <summary>
        /// async void handler, so any exception thrown after the await would be lost; the try/catch
        /// turns those exceptions into an error message instead.
        /// </summary>
        private async void ButtonVerify_Click(object sender, EventArgs e)
        {
            // An empty birth date is allowed and is sent as null. Text that does not parse under
            // the current culture stops the request before any call is made. .Date drops any time
            // part, so "1-2-1950 13:00" is sent as midnight.
            var birthDate = default(DateTime?);
            if (!String.IsNullOrEmpty(textBoxBirthDate.Text))
            {
                if (!DateTime.TryParse(textBoxBirthDate.Text, out DateTime birthDateValue))
                {
                    Error("Voer een geldige geboortedatum in of laat dit veld leeg.");
                    return;
                }
                birthDate = birthDateValue.Date;
            }

            var gender = (comboBoxGender.SelectedIndex == 0) ? SvbzGender.Male : SvbzGender.Female;

            try
            {
                // Disabling the button prevents a second request from starting while the first is
                // awaited; finally re-enables it on success and on failure.
                Cursor = Cursors.WaitCursor;
                buttonVerify.Enabled = false;

                var result = await _client.Verify(new SvbzVerifyRequest
                {
                    Bsn = textBoxBsn.Text,
                    FirstName = textBoxFirstName.Text,
                    Initials = textBoxInitials.Text,
                    LastNamePrefix = textBoxLastNamePrefix.Text,
                    LastName = textBoxLastName.Text,
                    BirthDate = birthDate,
                    Gender = gender,
                    StreetName = textBoxStreetName.Text,
                    HouseNumber = textBoxHouseNumber.Text,
                    HouseLetter = textBoxHouseLetter.Text,
                    HouseNumberExt = textBoxHouseNumberExt.Text,
                    PostalCode = textBoxPostalCode.Text
                });

                // The await resumes on the UI thread, so ShowResult can update the labels
                // directly.
                ShowResult(result);
            }
            catch (Exception ex)
            {
                // The cursor is reset before Error so that the message is not shown with a wait
                // cursor; finally resets it again on every path.
                Cursor = Cursors.Default;
                Error(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
                buttonVerify.Enabled = true;
            }
        }

        /// <summary>
        /// The three overloads share one colour rule: blue when IsDifferent is true, green
        /// otherwise. They differ only in how the value is turned into label text.
        /// </summary>
        private void ShowResult(Label label, SvbzVerifiedField<string> result)
        {
            label.Text = result.Value;
            label.ForeColor = result.IsDifferent ? System.Drawing.Color.Blue : System.Drawing.Color.Green;
        }

        private void ShowResult(Label label, SvbzVerifiedField<DateTime?> result)
        {
            // A null date shows as an empty label. ButtonBirthDate_Click's Copy then leaves the
            // birth-date box unchanged.
            label.Text = result.Value?.ToShortDateString() ?? String.Empty;
            label.ForeColor = result.IsDifferent ? System.Drawing.Color.Blue : System.Drawing.Color.Green;
        }

        private void ShowResult(Label label, SvbzVerifiedField<SvbzGender> result)
        {
            // Writes "V" only for Female and "M" for every other value. CopyGender reads the label
            // back by comparing with "V", so both methods must change together.
            label.Text = (result.Value == SvbzGender.Female) ? "V" : "M";
            label.ForeColor = result.IsDifferent ? System.Drawing.Color.Blue : System.Drawing.Color.Green;
        }

        /// <summary>
        /// BSN and city are assigned as plain strings and keep their existing colour. The two
        /// investigation labels take their text straight from the result and keep the red colour
        /// set in the designer.
        /// </summary>
        private void ShowResult(SvbzVerifyResult result)
        {
            labelBsnResult.Text = result.Bsn;
            ShowResult(labelFirstNameResult, result.FirstName);
            ShowResult(labelInitialsResult, result.Initials);
            ShowResult(labelLastNamePrefixResult, result.LastNamePrefix);
            ShowResult(labelLastNameResult, result.LastName);
            ShowResult(labelBirthDateResult, result.BirthDate);
            ShowResult(labelGenderResult, result.Gender);

            ShowResult(labelStreetNameResult, result.StreetName);
            ShowResult(labelHouseNumberResult, result.HouseNumber);
            ShowResult(labelHouseLetterResult, result.HouseLetter);
            ShowResult(labelHouseNumberExtResult, result.HouseNumberExt);
            ShowResult(labelPostalCodeResult, result.PostalCode);
            labelCityResult.Text = result.City;

            labelPersonInvestigation.Text = result.IndicationPersonalInformationUnderInvestigation;
            labelAddressInvestigation.Text = result.IndicationAddressUnderInvestigation;
        }

        /// <summary>
        /// Trims the label text and copies it only when something is left. A blank or
        /// whitespace-only result therefore never clears what the user typed. Example: a label of "
        /// " leaves the box as it is.
        /// </summary>
        private static void Copy(TextBox dest, Label src)
        {
            var value = src.Text.Trim();
            if (value.Length > 0)
            {
                dest.Text = value;
            }
        }

        /// <summary>
        /// The comparison ignores case, so "v" selects index 1 as well. Any other text, including
        /// an empty label before the first verification, selects index 0.
        /// </summary>
        private static void CopyGender(ComboBox dest, Label src)
        {
            dest.SelectedIndex = (src.Text.ToUpper() == "V") ? 1 : 0;
        }

        private void ButtonBsn_Click(object sender, EventArgs e)
        {
            Copy(textBoxBsn, labelBsnResult);
        }

        private void ButtonFirstName_Click(object sender, EventArgs e)
        {
            Copy(textBoxFirstName, labelFirstNameResult);
        }

        private void ButtonInitials_Click(object sender, EventArgs e)
        {
            Copy(textBoxInitials, labelInitialsResult);
        }

        private void ButtonLastNamePrefix_Click(object sender, EventArgs e)
        {
            Copy(textBoxLastNamePrefix, labelLastNamePrefixResult);
        }

        private void ButtonLastName_Click(object sender, EventArgs e)
        {
            Copy(textBoxLastName, labelLastNameResult);
        }

        private void ButtonBirthDate_Click(object sender, EventArgs e)
        {
            Copy(textBoxBirthDate, labelBirthDateResult);
        }

        private void ButtonGender_Click(object sender, EventArgs e)
        {
            CopyGender(comboBoxGender, labelGenderResult);
        }

        /// <summary>
        /// Copies every person field in the same way as the single-field buttons, including their
        /// rule that empty values are skipped.
        /// </summary>
        private void ButtonPerson_Click(object sender, EventArgs e)
        {
            Copy(textBoxBsn, labelBsnResult);
            Copy(textBoxFirstName, labelFirstNameResult);
            Copy(textBoxInitials, labelInitialsResult);
            Copy(textBoxLastNamePrefix, labelLastNamePrefixResult);
            Copy(textBoxLastName, labelLastNameResult);
            Copy(textBoxBirthDate, labelBirthDateResult);
            CopyGender(comboBoxGender, labelGenderResult);
        }

        private void ButtonStreetName_Click(object sender, EventArgs e)
        {
            Copy(textBoxStreetName, labelStreetNameResult);
        }

        private void ButtonHouseNumber_Click(object sender, EventArgs e)
        {
            Copy(textBoxHouseNumber, labelHouseNumberResult);
        }

        private void ButtonHouseLetter_Click(object sender, EventArgs e)
        {
            Copy(textBoxHouseLetter, labelHouseLetterResult);
        }

        private void ButtonHouseNumberExt_Click(object sender, EventArgs e)
        {
            Copy(textBoxHouseNumberExt, labelHouseNumberExtResult);
        }

        private void ButtonPostalCode_Click(object sender, EventArgs e)
        {
            Copy(textBoxPostalCode, labelPostalCodeResult);
        }

        private void ButtonCity_Click(object sender, EventArgs e)
        {
            Copy(textBoxCity, labelCityResult);
        }

        /// <summary>
        /// Copies every address field. The city comes from labelCityResult, which ShowResult fills
        /// without a colour.
        /// </summary>
        private void ButtonAddress_Click(object sender, EventArgs e)
        {
            Copy(textBoxStreetName, labelStreetNameResult);
            Copy(textBoxHouseNumber, labelHouseNumberResult);
            Copy(textBoxHouseLetter, labelHouseLetterResult);
            Copy(textBoxHouseNumberExt, labelHouseNumberExtResult);
            Copy(textBoxPostalCode, labelPostalCodeResult);
            Copy(textBoxCity, labelCityResult);
        }

        private void ButtonSearch_Click(object sender, EventArgs e)
        {
            // The search dialog starts from the current BSN. Only an OK result changes the box,
            // and a null Result passes a null BSN.
            using (var form = new FormSvbzSearch(textBoxBsn.Text))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    textBoxBsn.Text = form.Result?.Bsn;
                }
            }
        }

        /// <summary>
        /// Returns false only when the birth date cannot be parsed. The dialog then stays open with
        /// an error shown. A null patient counts as success, so OK still closes the dialog.
        /// </summary>
        private bool UpdatePatient()
        {
            if (_patient == null)
            {
                return true;
            }

            // Uses the same parsing rule as ButtonVerify_Click, but an empty box keeps the
            // patient's existing birth date instead of sending null.
            var birthDate = default(DateTime?);
            if (!String.IsNullOrEmpty(textBoxBirthDate.Text))
            {
                if (!DateTime.TryParse(textBoxBirthDate.Text, out DateTime birthDateValue))
                {
                    Error("Voer een geldige geboortedatum in of laat dit veld leeg.");
                    return false;
                }
                birthDate = birthDateValue.Date;
            }

            // Gender goes from the combo index to SvbzGender and then to PatientGender, so index 0
            // becomes Male and index 1 becomes Female.
            var gender = (comboBoxGender.SelectedIndex == 0) ? SvbzGender.Male : SvbzGender.Female;

            _patient.SSN = textBoxBsn.Text;
            _patient.FirstName = textBoxFirstName.Text;
            _patient.Initials = textBoxInitials.Text;
            _patient.LastNamePrefix = textBoxLastNamePrefix.Text;
            _patient.LastName = textBoxLastName.Text;
            _patient.BirthDate = birthDate ?? _patient.BirthDate;
            _patient.Gender = (gender == SvbzGender.Male) ? PatientGender.Male : PatientGender.Female;

            _patient.StreetName = textBoxStreetName.Text;
            _patient.HouseNumber = textBoxHouseNumber.Text;
            _patient.HouseNumberExtra = textBoxHouseNumberExt.Text;
            _patient.PostalCode = textBoxPostalCode.Text;
            _patient.City = textBoxCity.Text;
            return true;
        }

        /// <summary>
        /// buttonAccept is the form's AcceptButton, so Enter also runs this handler. Setting
        /// DialogResult closes the modal dialog, which happens only after the patient has been
        /// updated.
        /// </summary>
        private void ButtonAccept_Click(object sender, EventArgs e)
        {
            if (!UpdatePatient())
            {
                return;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Disposes the designer components container when it exists, then defers to the base form.
        /// </summary>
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
        /// Builds both group boxes and wires the Click handlers and the Load handler. The texts set
        /// here are what the inputs show when no patient is passed. The sizing choices made here
        /// are overridden by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxPerson = new System.Windows.Forms.GroupBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.comboBoxGender = new System.Windows.Forms.ComboBox();
            this.labelPersonInvestigation = new System.Windows.Forms.Label();
            this.labelGenderResult = new System.Windows.Forms.Label();
            this.buttonPerson = new System.Windows.Forms.Button();
            this.buttonLastNamePrefix = new System.Windows.Forms.Button();
            this.labelBirthDateResult = new System.Windows.Forms.Label();
            this.buttonLastName = new System.Windows.Forms.Button();
            this.buttonBirthDate = new System.Windows.Forms.Button();
            this.labelLastNameResult = new System.Windows.Forms.Label();
            this.buttonGender = new System.Windows.Forms.Button();
            this.labelLastNamePrefixResult = new System.Windows.Forms.Label();
            this.labelBsnResult = new System.Windows.Forms.Label();
            this.labelInitialsResult = new System.Windows.Forms.Label();
            this.labelFirstNameResult = new System.Windows.Forms.Label();
            this.buttonInitials = new System.Windows.Forms.Button();
            this.buttonFirstName = new System.Windows.Forms.Button();
            this.buttonBsn = new System.Windows.Forms.Button();
            this.labelGender = new System.Windows.Forms.Label();
            this.labelBirthDate = new System.Windows.Forms.Label();
            this.labelLastName = new System.Windows.Forms.Label();
            this.labelLastNamePrefix = new System.Windows.Forms.Label();
            this.textBoxBirthDate = new System.Windows.Forms.TextBox();
            this.textBoxLastName = new System.Windows.Forms.TextBox();
            this.textBoxLastNamePrefix = new System.Windows.Forms.TextBox();
            this.labelInitials = new System.Windows.Forms.Label();
            this.textBoxInitials = new System.Windows.Forms.TextBox();
            this.labelFirstName = new System.Windows.Forms.Label();
            this.textBoxFirstName = new System.Windows.Forms.TextBox();
            this.labelBsn = new System.Windows.Forms.Label();
            this.textBoxBsn = new System.Windows.Forms.TextBox();
            this.groupBoxAddress = new System.Windows.Forms.GroupBox();
            this.labelAddressInvestigation = new System.Windows.Forms.Label();
            this.labelCityResult = new System.Windows.Forms.Label();
            this.labelPostalCodeResult = new System.Windows.Forms.Label();
            this.buttonAddress = new System.Windows.Forms.Button();
            this.buttonCity = new System.Windows.Forms.Button();
            this.labelHouseNumberExtResult = new System.Windows.Forms.Label();
            this.buttonPostalCode = new System.Windows.Forms.Button();
            this.labelCity = new System.Windows.Forms.Label();
            this.labelHouseLetterResult = new System.Windows.Forms.Label();
            this.labelPostalCode = new System.Windows.Forms.Label();
            this.textBoxPostalCode = new System.Windows.Forms.TextBox();
            this.labelHouseNumberResult = new System.Windows.Forms.Label();
            this.buttonStreetName = new System.Windows.Forms.Button();
            this.buttonHouseNumber = new System.Windows.Forms.Button();
            this.labelStreetNameResult = new System.Windows.Forms.Label();
            this.buttonHoouseLetter = new System.Windows.Forms.Button();
            this.buttonHouseNumberExt = new System.Windows.Forms.Button();
            this.labelHouseNumberExt = new System.Windows.Forms.Label();
            this.textBoxHouseNumberExt = new System.Windows.Forms.TextBox();
            this.labelHouseLetter = new System.Windows.Forms.Label();
            this.textBoxHouseLetter = new System.Windows.Forms.TextBox();
            this.labelHouseNumber = new System.Windows.Forms.Label();
            this.labelStreetName = new System.Windows.Forms.Label();
            this.textBoxHouseNumber = new System.Windows.Forms.TextBox();
            this.textBoxCity = new System.Windows.Forms.TextBox();
            this.textBoxStreetName = new System.Windows.Forms.TextBox();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonVerify = new System.Windows.Forms.Button();
            this.groupBoxPerson.SuspendLayout();
            this.groupBoxAddress.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxPerson
            // 
            this.groupBoxPerson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxPerson.Controls.Add(this.buttonSearch);
            this.groupBoxPerson.Controls.Add(this.comboBoxGender);
            this.groupBoxPerson.Controls.Add(this.labelPersonInvestigation);
            this.groupBoxPerson.Controls.Add(this.labelGenderResult);
            this.groupBoxPerson.Controls.Add(this.buttonPerson);
            this.groupBoxPerson.Controls.Add(this.buttonLastNamePrefix);
            this.groupBoxPerson.Controls.Add(this.labelBirthDateResult);
            this.groupBoxPerson.Controls.Add(this.buttonLastName);
            this.groupBoxPerson.Controls.Add(this.buttonBirthDate);
            this.groupBoxPerson.Controls.Add(this.labelLastNameResult);
            this.groupBoxPerson.Controls.Add(this.buttonGender);
            this.groupBoxPerson.Controls.Add(this.labelLastNamePrefixResult);
            this.groupBoxPerson.Controls.Add(this.labelBsnResult);
            this.groupBoxPerson.Controls.Add(this.labelInitialsResult);
            this.groupBoxPerson.Controls.Add(this.labelFirstNameResult);
            this.groupBoxPerson.Controls.Add(this.buttonInitials);
            this.groupBoxPerson.Controls.Add(this.buttonFirstName);
            this.groupBoxPerson.Controls.Add(this.buttonBsn);
            this.groupBoxPerson.Controls.Add(this.labelGender);
            this.groupBoxPerson.Controls.Add(this.labelBirthDate);
            this.groupBoxPerson.Controls.Add(this.labelLastName);
            this.groupBoxPerson.Controls.Add(this.labelLastNamePrefix);
            this.groupBoxPerson.Controls.Add(this.textBoxBirthDate);
            this.groupBoxPerson.Controls.Add(this.textBoxLastName);
            this.groupBoxPerson.Controls.Add(this.textBoxLastNamePrefix);
            this.groupBoxPerson.Controls.Add(this.labelInitials);
            this.groupBoxPerson.Controls.Add(this.textBoxInitials);
            this.groupBoxPerson.Controls.Add(this.labelFirstName);
            this.groupBoxPerson.Controls.Add(this.textBoxFirstName);
            this.groupBoxPerson.Controls.Add(this.labelBsn);
            this.groupBoxPerson.Controls.Add(this.textBoxBsn);
            this.groupBoxPerson.Location = new System.Drawing.Point(13, 18);
            this.groupBoxPerson.Name = "groupBoxPerson";
            this.groupBoxPerson.Padding = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.groupBoxPerson.Size = new System.Drawing.Size(702, 290);
            this.groupBoxPerson.TabIndex = 0;
            this.groupBoxPerson.TabStop = false;
            this.groupBoxPerson.Text = "Persoon";
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(266, 29);
            this.buttonSearch.Name = "buttonBsnSearch";
            this.buttonSearch.Size = new System.Drawing.Size(32, 27);
            this.buttonSearch.TabIndex = 2;
            this.buttonSearch.Text = "...";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.ButtonSearch_Click);
            // 
            // comboBoxGender
            // 
            this.comboBoxGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGender.FormattingEnabled = true;
            this.comboBoxGender.Items.AddRange(new object[] {
            "Man",
            "Vrouw"});
            this.comboBoxGender.Location = new System.Drawing.Point(162, 211);
            this.comboBoxGender.Name = "comboBoxGender";
            this.comboBoxGender.Size = new System.Drawing.Size(130, 23);
            this.comboBoxGender.TabIndex = 20;
            // 
            // labelPersonInvestigation
            // 
            this.labelPersonInvestigation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPersonInvestigation.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPersonInvestigation.ForeColor = System.Drawing.Color.Red;
            this.labelPersonInvestigation.Location = new System.Drawing.Point(159, 239);
            this.labelPersonInvestigation.Name = "labelPersonInvestigation";
            this.labelPersonInvestigation.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelPersonInvestigation.Size = new System.Drawing.Size(537, 40);
            this.labelPersonInvestigation.TabIndex = 30;
            this.labelPersonInvestigation.Text = "This information is currently subject to a investigation";
            this.labelPersonInvestigation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelGenderResult
            // 
            this.labelGenderResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelGenderResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelGenderResult.Location = new System.Drawing.Point(428, 211);
            this.labelGenderResult.Name = "labelGenderResult";
            this.labelGenderResult.Size = new System.Drawing.Size(268, 23);
            this.labelGenderResult.TabIndex = 29;
            // 
            // buttonPerson
            // 
            this.buttonPerson.Font = new System.Drawing.Font("Webdings", 9.75F);
            this.buttonPerson.Location = new System.Drawing.Point(394, 31);
            this.buttonPerson.Name = "buttonPerson";
            this.buttonPerson.Size = new System.Drawing.Size(28, 207);
            this.buttonPerson.TabIndex = 22;
            this.buttonPerson.Text = "3";
            this.buttonPerson.UseVisualStyleBackColor = true;
            this.buttonPerson.Click += new System.EventHandler(this.ButtonPerson_Click);
            // 
            // buttonLastNamePrefix
            // 
            this.buttonLastNamePrefix.Font = new System.Drawing.Font("Webdings", 9.75F);
            this.buttonLastNamePrefix.Location = new System.Drawing.Point(360, 119);
            this.buttonLastNamePrefix.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonLastNamePrefix.Name = "buttonLastNamePrefix";
            this.buttonLastNamePrefix.Size = new System.Drawing.Size(28, 27);
            this.buttonLastNamePrefix.TabIndex = 12;
            this.buttonLastNamePrefix.Text = "3";
            this.buttonLastNamePrefix.UseVisualStyleBackColor = true;
            this.buttonLastNamePrefix.Click += new System.EventHandler(this.ButtonLastNamePrefix_Click);
            // 
            // labelBirthDateResult
            // 
            this.labelBirthDateResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBirthDateResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelBirthDateResult.Location = new System.Drawing.Point(428, 184);
            this.labelBirthDateResult.Name = "labelBirthDateResult";
            this.labelBirthDateResult.Size = new System.Drawing.Size(268, 23);
            this.labelBirthDateResult.TabIndex = 28;
            // 
            // buttonLastName
            // 
            this.buttonLastName.Font = new System.Drawing.Font("Webdings", 9.75F);
            this.buttonLastName.Location = new System.Drawing.Point(360, 149);
            this.buttonLastName.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonLastName.Name = "buttonLastName";
            this.buttonLastName.Size = new System.Drawing.Size(28, 27);
            this.buttonLastName.TabIndex = 15;
            this.buttonLastName.Text = "3";
            this.buttonLastName.UseVisualStyleBackColor = true;
            this.buttonLastName.Click += new System.EventHandler(this.ButtonLastName_Click);
            // 
            // buttonBirthDate
            // 
            this.buttonBirthDate.Font = new System.Drawing.Font("Webdings", 9.75F);
            this.buttonBirthDate.Location = new System.Drawing.Point(360, 179);
            this.buttonBirthDate.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonBirthDate.Name = "buttonBirthDate";
            this.buttonBirthDate.Size = new System.Drawing.Size(28, 27);
            this.buttonBirthDate.TabIndex = 18;
            this.buttonBirthDate.Text = "3";
            this.buttonBirthDate.UseVisualStyleBackColor = true;
            this.buttonBirthDate.Click += new System.EventHandler(this.ButtonBirthDate_Click);
            // 
            // labelLastNameResult
            // 
            this.labelLastNameResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLastNameResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLastNameResult.Location = new System.Drawing.Point(428, 151);
            this.labelLastNameResult.Name = "labelLastNameResult";
            this.labelLastNameResult.Size = new System.Drawing.Size(268, 23);
            this.labelLastNameResult.TabIndex = 27;
            // 
            // buttonGender
            // 
            this.buttonGender.Font = new System.Drawing.Font("Webdings", 9.75F);
            this.buttonGender.Location = new System.Drawing.Point(360, 209);
            this.buttonGender.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonGender.Name = "buttonGender";
            this.buttonGender.Size = new System.Drawing.Size(28, 27);
            this.buttonGender.TabIndex = 21;
            this.buttonGender.Text = "3";
            this.buttonGender.UseVisualStyleBackColor = true;
            this.buttonGender.Click += new System.EventHandler(this.ButtonGender_Click);
            // 
            // labelLastNamePrefixResult
            // 
            this.labelLastNamePrefixResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLastNamePrefixResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLastNamePrefixResult.Location = new System.Drawing.Point(428, 121);
            this.labelLastNamePrefixResult.Name = "labelLastNamePrefixResult";
            this.labelLastNamePrefixResult.Size = new System.Drawing.Size(268, 23);
            this.labelLastNamePrefixResult.TabIndex = 26;
            // 
            // labelBsnResult
            // 
            this.labelBsnResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBsnResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelBsnResult.Location = new System.Drawing.Point(428, 31);
            this.labelBsnResult.Name = "labelBsnResult";
            this.labelBsnResult.Size = new System.Drawing.Size(268, 23);
            this.labelBsnResult.TabIndex = 23;
            // 
            // labelInitialsResult
            // 
            this.labelInitialsResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInitialsResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInitialsResult.Location = new System.Drawing.Point(428, 91);
            this.labelInitialsResult.Name = "labelInitialsResult";
            this.labelInitialsResult.Size = new System.Drawing.Size(268, 23);
            this.labelInitialsResult.TabIndex = 25;
            // 
            // labelFirstNameResult
            // 
            this.labelFirstNameResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFirstNameResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelFirstNameResult.Location = new System.Drawing.Point(428, 61);
            this.labelFirstNameResult.Name = "labelFirstNameResult";
            this.labelFirstNameResult.Size = new System.Drawing.Size(268, 23);
            this.labelFirstNameResult.TabIndex = 24;
            // 
            // buttonInitials
            // 
            this.buttonInitials.Font = new System.Drawing.Font("Webdings", 9.75F);
            this.buttonInitials.Location = new System.Drawing.Point(360, 89);
            this.buttonInitials.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonInitials.Name = "buttonInitials";
            this.buttonInitials.Size = new System.Drawing.Size(28, 27);
            this.buttonInitials.TabIndex = 9;
            this.buttonInitials.Text = "3";
            this.buttonInitials.UseVisualStyleBackColor = true;
            this.buttonInitials.Click += new System.EventHandler(this.ButtonInitials_Click);
            // 
            // buttonFirstName
            // 
            this.buttonFirstName.Font = new System.Drawing.Font("Webdings", 9.75F);
            this.buttonFirstName.Location = new System.Drawing.Point(360, 59);
            this.buttonFirstName.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonFirstName.Name = "buttonFirstName";
            this.buttonFirstName.Size = new System.Drawing.Size(28, 27);
            this.buttonFirstName.TabIndex = 6;
            this.buttonFirstName.Text = "3";
            this.buttonFirstName.UseVisualStyleBackColor = true;
            this.buttonFirstName.Click += new System.EventHandler(this.ButtonFirstName_Click);
            // 
            // buttonBsn
            // 
            this.buttonBsn.Font = new System.Drawing.Font("Webdings", 9.75F);
            this.buttonBsn.Location = new System.Drawing.Point(360, 29);
            this.buttonBsn.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonBsn.Name = "buttonBsn";
            this.buttonBsn.Size = new System.Drawing.Size(28, 27);
            this.buttonBsn.TabIndex = 3;
            this.buttonBsn.Text = "3";
            this.buttonBsn.UseVisualStyleBackColor = true;
            this.buttonBsn.Click += new System.EventHandler(this.ButtonBsn_Click);
            // 
            // labelGender
            // 
            this.labelGender.AutoSize = true;
            this.labelGender.Location = new System.Drawing.Point(104, 214);
            this.labelGender.Name = "labelGender";
            this.labelGender.Size = new System.Drawing.Size(52, 15);
            this.labelGender.TabIndex = 19;
            this.labelGender.Text = "Geslacht";
            // 
            // labelBirthDate
            // 
            this.labelBirthDate.AutoSize = true;
            this.labelBirthDate.Location = new System.Drawing.Point(65, 184);
            this.labelBirthDate.Name = "labelBirthDate";
            this.labelBirthDate.Size = new System.Drawing.Size(91, 15);
            this.labelBirthDate.TabIndex = 16;
            this.labelBirthDate.Text = "Geboortedatum";
            // 
            // labelLastName
            // 
            this.labelLastName.AutoSize = true;
            this.labelLastName.Location = new System.Drawing.Point(84, 154);
            this.labelLastName.Name = "labelLastName";
            this.labelLastName.Size = new System.Drawing.Size(72, 15);
            this.labelLastName.TabIndex = 13;
            this.labelLastName.Text = "Achternaam";
            // 
            // labelLastNamePrefix
            // 
            this.labelLastNamePrefix.AutoSize = true;
            this.labelLastNamePrefix.Location = new System.Drawing.Point(73, 124);
            this.labelLastNamePrefix.Name = "labelLastNamePrefix";
            this.labelLastNamePrefix.Size = new System.Drawing.Size(83, 15);
            this.labelLastNamePrefix.TabIndex = 10;
            this.labelLastNamePrefix.Text = "Tussenvoegsel";
            // 
            // textBoxBirthDate
            // 
            this.textBoxBirthDate.Location = new System.Drawing.Point(162, 181);
            this.textBoxBirthDate.Name = "textBoxBirthDate";
            this.textBoxBirthDate.Size = new System.Drawing.Size(100, 23);
            this.textBoxBirthDate.TabIndex = 17;
            this.textBoxBirthDate.Text = "19500101";
            // 
            // textBoxLastName
            // 
            this.textBoxLastName.Location = new System.Drawing.Point(162, 151);
            this.textBoxLastName.Name = "textBoxLastName";
            this.textBoxLastName.Size = new System.Drawing.Size(192, 23);
            this.textBoxLastName.TabIndex = 14;
            this.textBoxLastName.Text = "Adelaar";
            // 
            // textBoxLastNamePrefix
            // 
            this.textBoxLastNamePrefix.Location = new System.Drawing.Point(162, 121);
            this.textBoxLastNamePrefix.Name = "textBoxLastNamePrefix";
            this.textBoxLastNamePrefix.Size = new System.Drawing.Size(100, 23);
            this.textBoxLastNamePrefix.TabIndex = 11;
            // 
            // labelInitials
            // 
            this.labelInitials.AutoSize = true;
            this.labelInitials.Location = new System.Drawing.Point(85, 94);
            this.labelInitials.Name = "labelInitials";
            this.labelInitials.Size = new System.Drawing.Size(71, 15);
            this.labelInitials.TabIndex = 7;
            this.labelInitials.Text = "Voorletter(s)";
            // 
            // textBoxInitials
            // 
            this.textBoxInitials.Location = new System.Drawing.Point(162, 91);
            this.textBoxInitials.Name = "textBoxInitials";
            this.textBoxInitials.Size = new System.Drawing.Size(60, 23);
            this.textBoxInitials.TabIndex = 8;
            // 
            // labelFirstName
            // 
            this.labelFirstName.AutoSize = true;
            this.labelFirstName.Location = new System.Drawing.Point(95, 64);
            this.labelFirstName.Name = "labelFirstName";
            this.labelFirstName.Size = new System.Drawing.Size(61, 15);
            this.labelFirstName.TabIndex = 4;
            this.labelFirstName.Text = "Voornaam";
            // 
            // textBoxFirstName
            // 
            this.textBoxFirstName.Location = new System.Drawing.Point(162, 61);
            this.textBoxFirstName.Name = "textBoxFirstName";
            this.textBoxFirstName.Size = new System.Drawing.Size(192, 23);
            this.textBoxFirstName.TabIndex = 5;
            this.textBoxFirstName.Text = "Aaltje";
            // 
            // labelBsn
            // 
            this.labelBsn.AutoSize = true;
            this.labelBsn.Location = new System.Drawing.Point(127, 34);
            this.labelBsn.Name = "labelBsn";
            this.labelBsn.Size = new System.Drawing.Size(29, 15);
            this.labelBsn.TabIndex = 0;
            this.labelBsn.Text = "BSN";
            // 
            // textBoxBsn
            // 
            this.textBoxBsn.Location = new System.Drawing.Point(162, 31);
            this.textBoxBsn.MaxLength = 9;
            this.textBoxBsn.Name = "textBoxBsn";
            this.textBoxBsn.Size = new System.Drawing.Size(100, 23);
            this.textBoxBsn.TabIndex = 1;
            this.textBoxBsn.Text = "999999011";
            // 
            // groupBoxAddress
            // 
            this.groupBoxAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAddress.Controls.Add(this.labelAddressInvestigation);
            this.groupBoxAddress.Controls.Add(this.labelCityResult);
            this.groupBoxAddress.Controls.Add(this.labelPostalCodeResult);
            this.groupBoxAddress.Controls.Add(this.buttonAddress);
            this.groupBoxAddress.Controls.Add(this.buttonCity);
            this.groupBoxAddress.Controls.Add(this.labelHouseNumberExtResult);
            this.groupBoxAddress.Controls.Add(this.buttonPostalCode);
            this.groupBoxAddress.Controls.Add(this.labelCity);
            this.groupBoxAddress.Controls.Add(this.labelHouseLetterResult);
            this.groupBoxAddress.Controls.Add(this.labelPostalCode);
            this.groupBoxAddress.Controls.Add(this.textBoxPostalCode);
            this.groupBoxAddress.Controls.Add(this.labelHouseNumberResult);
            this.groupBoxAddress.Controls.Add(this.buttonStreetName);
            this.groupBoxAddress.Controls.Add(this.buttonHouseNumber);
            this.groupBoxAddress.Controls.Add(this.labelStreetNameResult);
            this.groupBoxAddress.Controls.Add(this.buttonHoouseLetter);
            this.groupBoxAddress.Controls.Add(this.buttonHouseNumberExt);
            this.groupBoxAddress.Controls.Add(this.labelHouseNumberExt);
            this.groupBoxAddress.Controls.Add(this.textBoxHouseNumberExt);
            this.groupBoxAddress.Controls.Add(this.labelHouseLetter);
            this.groupBoxAddress.Controls.Add(this.textBoxHouseLetter);
            this.groupBoxAddress.Controls.Add(this.labelHouseNumber);
            this.groupBoxAddress.Controls.Add(this.labelStreetName);
            this.groupBoxAddress.Controls.Add(this.textBoxHouseNumber);
            this.groupBoxAddress.Controls.Add(this.textBoxCity);
            this.groupBoxAddress.Controls.Add(this.textBoxStreetName);
            this.groupBoxAddress.Location = new System.Drawing.Point(13, 314);
            this.groupBoxAddress.Name = "groupBoxAddress";
            this.groupBoxAddress.Padding = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.groupBoxAddress.Size = new System.Drawing.Size(702, 264);
            this.groupBoxAddress.TabIndex = 1;
            this.groupBoxAddress.TabStop = false;
            this.groupBoxAddress.Text = "Adres";
            // 
            // labelAddressInvestigation
            // 
            this.labelAddressInvestigation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAddressInvestigation.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAddressInvestigation.ForeColor = System.Drawing.Color.Red;
            this.labelAddressInvestigation.Location = new System.Drawing.Point(159, 209);
            this.labelAddressInvestigation.Name = "labelAddressInvestigation";
            this.labelAddressInvestigation.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelAddressInvestigation.Size = new System.Drawing.Size(537, 40);
            this.labelAddressInvestigation.TabIndex = 25;
            this.labelAddressInvestigation.Text = "This information is currently subject to a investigation";
            this.labelAddressInvestigation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCityResult
            // 
            this.labelCityResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCityResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelCityResult.Location = new System.Drawing.Point(428, 181);
            this.labelCityResult.Name = "labelCityResult";
            this.labelCityResult.Size = new System.Drawing.Size(268, 23);
            this.labelCityResult.TabIndex = 24;
            // 
            // labelPostalCodeResult
            // 
            this.labelPostalCodeResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPostalCodeResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPostalCodeResult.Location = new System.Drawing.Point(428, 151);
            this.labelPostalCodeResult.Name = "labelPostalCodeResult";
            this.labelPostalCodeResult.Size = new System.Drawing.Size(268, 23);
            this.labelPostalCodeResult.TabIndex = 23;
            // 
            // buttonAddress
            // 
            this.buttonAddress.Font = new System.Drawing.Font("Webdings", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonAddress.Location = new System.Drawing.Point(394, 29);
            this.buttonAddress.Name = "buttonAddress";
            this.buttonAddress.Size = new System.Drawing.Size(28, 177);
            this.buttonAddress.TabIndex = 18;
            this.buttonAddress.Text = "3";
            this.buttonAddress.UseVisualStyleBackColor = true;
            this.buttonAddress.Click += new System.EventHandler(this.ButtonAddress_Click);
            // 
            // buttonCity
            // 
            this.buttonCity.Font = new System.Drawing.Font("Webdings", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonCity.Location = new System.Drawing.Point(360, 179);
            this.buttonCity.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonCity.Name = "buttonCity";
            this.buttonCity.Size = new System.Drawing.Size(28, 27);
            this.buttonCity.TabIndex = 17;
            this.buttonCity.Text = "3";
            this.buttonCity.UseVisualStyleBackColor = true;
            this.buttonCity.Click += new System.EventHandler(this.ButtonCity_Click);
            // 
            // labelHouseNumberExtResult
            // 
            this.labelHouseNumberExtResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHouseNumberExtResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelHouseNumberExtResult.Location = new System.Drawing.Point(428, 121);
            this.labelHouseNumberExtResult.Name = "labelHouseNumberExtResult";
            this.labelHouseNumberExtResult.Size = new System.Drawing.Size(268, 23);
            this.labelHouseNumberExtResult.TabIndex = 22;
            // 
            // buttonPostalCode
            // 
            this.buttonPostalCode.Font = new System.Drawing.Font("Webdings", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonPostalCode.Location = new System.Drawing.Point(360, 149);
            this.buttonPostalCode.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonPostalCode.Name = "buttonPostalCode";
            this.buttonPostalCode.Size = new System.Drawing.Size(28, 27);
            this.buttonPostalCode.TabIndex = 14;
            this.buttonPostalCode.Text = "3";
            this.buttonPostalCode.UseVisualStyleBackColor = true;
            this.buttonPostalCode.Click += new System.EventHandler(this.ButtonPostalCode_Click);
            // 
            // labelCity
            // 
            this.labelCity.AutoSize = true;
            this.labelCity.Location = new System.Drawing.Point(127, 184);
            this.labelCity.Name = "labelCity";
            this.labelCity.Size = new System.Drawing.Size(28, 15);
            this.labelCity.TabIndex = 15;
            this.labelCity.Text = "City";
            // 
            // labelHouseLetterResult
            // 
            this.labelHouseLetterResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHouseLetterResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelHouseLetterResult.Location = new System.Drawing.Point(428, 91);
            this.labelHouseLetterResult.Name = "labelHouseLetterResult";
            this.labelHouseLetterResult.Size = new System.Drawing.Size(268, 23);
            this.labelHouseLetterResult.TabIndex = 21;
            // 
            // labelPostalCode
            // 
            this.labelPostalCode.AutoSize = true;
            this.labelPostalCode.Location = new System.Drawing.Point(99, 154);
            this.labelPostalCode.Name = "labelPostalCode";
            this.labelPostalCode.Size = new System.Drawing.Size(56, 15);
            this.labelPostalCode.TabIndex = 12;
            this.labelPostalCode.Text = "Postcode";
            // 
            // textBoxPostalCode
            // 
            this.textBoxPostalCode.Location = new System.Drawing.Point(161, 151);
            this.textBoxPostalCode.Name = "textBoxPostalCode";
            this.textBoxPostalCode.Size = new System.Drawing.Size(60, 23);
            this.textBoxPostalCode.TabIndex = 13;
            this.textBoxPostalCode.Text = "1234AB";
            // 
            // labelHouseNumberResult
            // 
            this.labelHouseNumberResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHouseNumberResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelHouseNumberResult.Location = new System.Drawing.Point(427, 61);
            this.labelHouseNumberResult.Name = "labelHouseNumberResult";
            this.labelHouseNumberResult.Size = new System.Drawing.Size(268, 23);
            this.labelHouseNumberResult.TabIndex = 20;
            // 
            // buttonStreetName
            // 
            this.buttonStreetName.Font = new System.Drawing.Font("Webdings", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonStreetName.Location = new System.Drawing.Point(360, 29);
            this.buttonStreetName.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonStreetName.Name = "buttonStreetName";
            this.buttonStreetName.Size = new System.Drawing.Size(28, 27);
            this.buttonStreetName.TabIndex = 2;
            this.buttonStreetName.Text = "3";
            this.buttonStreetName.UseVisualStyleBackColor = true;
            this.buttonStreetName.Click += new System.EventHandler(this.ButtonStreetName_Click);
            // 
            // buttonHouseNumber
            // 
            this.buttonHouseNumber.Font = new System.Drawing.Font("Webdings", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonHouseNumber.Location = new System.Drawing.Point(360, 59);
            this.buttonHouseNumber.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonHouseNumber.Name = "buttonHouseNumber";
            this.buttonHouseNumber.Size = new System.Drawing.Size(28, 27);
            this.buttonHouseNumber.TabIndex = 5;
            this.buttonHouseNumber.Text = "3";
            this.buttonHouseNumber.UseVisualStyleBackColor = true;
            this.buttonHouseNumber.Click += new System.EventHandler(this.ButtonHouseNumber_Click);
            // 
            // labelStreetNameResult
            // 
            this.labelStreetNameResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelStreetNameResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelStreetNameResult.Location = new System.Drawing.Point(428, 31);
            this.labelStreetNameResult.Name = "labelStreetNameResult";
            this.labelStreetNameResult.Size = new System.Drawing.Size(268, 23);
            this.labelStreetNameResult.TabIndex = 19;
            // 
            // buttonHoouseLetter
            // 
            this.buttonHoouseLetter.Font = new System.Drawing.Font("Webdings", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonHoouseLetter.Location = new System.Drawing.Point(360, 89);
            this.buttonHoouseLetter.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonHoouseLetter.Name = "buttonHoouseLetter";
            this.buttonHoouseLetter.Size = new System.Drawing.Size(28, 27);
            this.buttonHoouseLetter.TabIndex = 8;
            this.buttonHoouseLetter.Text = "3";
            this.buttonHoouseLetter.UseVisualStyleBackColor = true;
            this.buttonHoouseLetter.Click += new System.EventHandler(this.ButtonHouseLetter_Click);
            // 
            // buttonHouseNumberExt
            // 
            this.buttonHouseNumberExt.Font = new System.Drawing.Font("Webdings", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonHouseNumberExt.Location = new System.Drawing.Point(360, 119);
            this.buttonHouseNumberExt.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonHouseNumberExt.Name = "buttonHouseNumberExt";
            this.buttonHouseNumberExt.Size = new System.Drawing.Size(28, 27);
            this.buttonHouseNumberExt.TabIndex = 11;
            this.buttonHouseNumberExt.Text = "3";
            this.buttonHouseNumberExt.UseVisualStyleBackColor = true;
            this.buttonHouseNumberExt.Click += new System.EventHandler(this.ButtonHouseNumberExt_Click);
            // 
            // labelHouseNumberExt
            // 
            this.labelHouseNumberExt.AutoSize = true;
            this.labelHouseNumberExt.Location = new System.Drawing.Point(18, 124);
            this.labelHouseNumberExt.Name = "labelHouseNumberExt";
            this.labelHouseNumberExt.Size = new System.Drawing.Size(137, 15);
            this.labelHouseNumberExt.TabIndex = 9;
            this.labelHouseNumberExt.Text = "Huisnummertoevoeging";
            // 
            // textBoxHouseNumberExt
            // 
            this.textBoxHouseNumberExt.Location = new System.Drawing.Point(161, 121);
            this.textBoxHouseNumberExt.Name = "textBoxHouseNumberExt";
            this.textBoxHouseNumberExt.Size = new System.Drawing.Size(100, 23);
            this.textBoxHouseNumberExt.TabIndex = 10;
            // 
            // labelHouseLetter
            // 
            this.labelHouseLetter.AutoSize = true;
            this.labelHouseLetter.Location = new System.Drawing.Point(97, 94);
            this.labelHouseLetter.Name = "labelHouseLetter";
            this.labelHouseLetter.Size = new System.Drawing.Size(58, 15);
            this.labelHouseLetter.TabIndex = 6;
            this.labelHouseLetter.Text = "Huisletter";
            // 
            // textBoxHouseLetter
            // 
            this.textBoxHouseLetter.Location = new System.Drawing.Point(161, 91);
            this.textBoxHouseLetter.Name = "textBoxHouseLetter";
            this.textBoxHouseLetter.Size = new System.Drawing.Size(40, 23);
            this.textBoxHouseLetter.TabIndex = 7;
            // 
            // labelHouseNumber
            // 
            this.labelHouseNumber.AutoSize = true;
            this.labelHouseNumber.Location = new System.Drawing.Point(78, 64);
            this.labelHouseNumber.Name = "labelHouseNumber";
            this.labelHouseNumber.Size = new System.Drawing.Size(77, 15);
            this.labelHouseNumber.TabIndex = 3;
            this.labelHouseNumber.Text = "Huisnummer";
            // 
            // labelStreetName
            // 
            this.labelStreetName.AutoSize = true;
            this.labelStreetName.Location = new System.Drawing.Point(88, 34);
            this.labelStreetName.Name = "labelStreetName";
            this.labelStreetName.Size = new System.Drawing.Size(67, 15);
            this.labelStreetName.TabIndex = 0;
            this.labelStreetName.Text = "Straatnaam";
            // 
            // textBoxHouseNumber
            // 
            this.textBoxHouseNumber.Location = new System.Drawing.Point(161, 61);
            this.textBoxHouseNumber.Name = "textBoxHouseNumber";
            this.textBoxHouseNumber.Size = new System.Drawing.Size(40, 23);
            this.textBoxHouseNumber.TabIndex = 4;
            // 
            // textBoxCity
            // 
            this.textBoxCity.Location = new System.Drawing.Point(161, 181);
            this.textBoxCity.Name = "textBoxCity";
            this.textBoxCity.Size = new System.Drawing.Size(193, 23);
            this.textBoxCity.TabIndex = 16;
            this.textBoxCity.Text = "Alderstraat";
            // 
            // textBoxStreetName
            // 
            this.textBoxStreetName.Location = new System.Drawing.Point(161, 31);
            this.textBoxStreetName.Name = "textBoxStreetName";
            this.textBoxStreetName.Size = new System.Drawing.Size(193, 23);
            this.textBoxStreetName.TabIndex = 1;
            this.textBoxStreetName.Text = "Alderstraat";
            // 
            // buttonAccept
            // 
            this.buttonAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAccept.Location = new System.Drawing.Point(721, 512);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(110, 30);
            this.buttonAccept.TabIndex = 3;
            this.buttonAccept.Text = "&OK";
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.ButtonAccept_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(721, 548);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(110, 30);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "&Annuleren";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonVerify
            // 
            this.buttonVerify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonVerify.Location = new System.Drawing.Point(721, 49);
            this.buttonVerify.Name = "buttonVerify";
            this.buttonVerify.Size = new System.Drawing.Size(110, 30);
            this.buttonVerify.TabIndex = 2;
            this.buttonVerify.Text = "&Verifiëren";
            this.buttonVerify.UseVisualStyleBackColor = true;
            this.buttonVerify.Click += new System.EventHandler(this.ButtonVerify_Click);
            // 
            // FormSvbzVerification
            // 
            this.AcceptButton = this.buttonAccept;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(844, 591);
            this.Controls.Add(this.buttonVerify);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAccept);
            this.Controls.Add(this.groupBoxAddress);
            this.Controls.Add(this.groupBoxPerson);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSvbzVerification";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Opvragen en verifiëren van persoonsgegevens";
            this.Load += new System.EventHandler(this.FormSvbzVerification_Load);
            this.groupBoxPerson.ResumeLayout(false);
            this.groupBoxPerson.PerformLayout();
            this.groupBoxAddress.ResumeLayout(false);
            this.groupBoxAddress.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// May be null. It is set once in the constructor, and its properties are overwritten in
        /// place by UpdatePatient.
        /// </summary>
        private readonly IPatient _patient;
        /// <summary>
        /// Created together with the form and used for every Verify call made from this dialog.
        /// </summary>
        private readonly SvbzClient _client = new SvbzClient();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxPerson;
        private System.Windows.Forms.Label labelFirstName;
        private System.Windows.Forms.TextBox textBoxFirstName;
        private System.Windows.Forms.Label labelBsn;
        private System.Windows.Forms.TextBox textBoxBsn;
        private System.Windows.Forms.Label labelInitials;
        private System.Windows.Forms.TextBox textBoxInitials;
        private System.Windows.Forms.Label labelLastNamePrefix;
        private System.Windows.Forms.TextBox textBoxBirthDate;
        private System.Windows.Forms.TextBox textBoxLastName;
        private System.Windows.Forms.TextBox textBoxLastNamePrefix;
        private System.Windows.Forms.Label labelBirthDate;
        private System.Windows.Forms.Label labelLastName;
        private System.Windows.Forms.Label labelGender;
        private System.Windows.Forms.Button buttonLastNamePrefix;
        private System.Windows.Forms.Button buttonLastName;
        private System.Windows.Forms.Button buttonBirthDate;
        private System.Windows.Forms.Button buttonGender;
        private System.Windows.Forms.Button buttonInitials;
        private System.Windows.Forms.Button buttonFirstName;
        private System.Windows.Forms.Button buttonBsn;
        private System.Windows.Forms.GroupBox groupBoxAddress;
        private System.Windows.Forms.Button buttonPostalCode;
        private System.Windows.Forms.Label labelPostalCode;
        private System.Windows.Forms.TextBox textBoxPostalCode;
        private System.Windows.Forms.Button buttonStreetName;
        private System.Windows.Forms.Button buttonHouseNumber;
        private System.Windows.Forms.Button buttonHoouseLetter;
        private System.Windows.Forms.Button buttonHouseNumberExt;
        private System.Windows.Forms.Label labelHouseNumberExt;
        private System.Windows.Forms.TextBox textBoxHouseNumberExt;
        private System.Windows.Forms.Label labelHouseLetter;
        private System.Windows.Forms.TextBox textBoxHouseLetter;
        private System.Windows.Forms.Label labelHouseNumber;
        private System.Windows.Forms.Label labelStreetName;
        private System.Windows.Forms.TextBox textBoxHouseNumber;
        private System.Windows.Forms.TextBox textBoxStreetName;
        private System.Windows.Forms.Button buttonAccept;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonVerify;
        private System.Windows.Forms.Label labelGenderResult;
        private System.Windows.Forms.Label labelBirthDateResult;
        private System.Windows.Forms.Label labelLastNameResult;
        private System.Windows.Forms.Label labelLastNamePrefixResult;
        private System.Windows.Forms.Label labelInitialsResult;
        private System.Windows.Forms.Label labelFirstNameResult;
        private System.Windows.Forms.Label labelBsnResult;
        private System.Windows.Forms.Button buttonPerson;
        private System.Windows.Forms.Label labelPostalCodeResult;
        private System.Windows.Forms.Label labelHouseNumberExtResult;
        private System.Windows.Forms.Label labelHouseLetterResult;
        private System.Windows.Forms.Label labelHouseNumberResult;
        private System.Windows.Forms.Label labelStreetNameResult;
        private System.Windows.Forms.Button buttonAddress;
        private System.Windows.Forms.Label labelPersonInvestigation;
        private System.Windows.Forms.Label labelAddressInvestigation;
        /// <summary>
        /// Items are "Man" at index 0 and "Vrouw" at index 1. The constructor, the Load handler,
        /// ButtonVerify_Click, CopyGender and UpdatePatient all rely on this order.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxGender;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.Button buttonCity;
        private System.Windows.Forms.Label labelCity;
        private System.Windows.Forms.TextBox textBoxCity;
        private System.Windows.Forms.Label labelCityResult;
    }
}
