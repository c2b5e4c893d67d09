/*
 * Looks up a patient's insurance coverage by birth date plus one of three criteria (BSN, policy
 * number or address) and shows the person data and policies that come back. On load, the request
 * is copied into the criteria fields and a search runs at once. The radio-button handlers enable
 * only the inputs for the chosen criterion. The search handler reads those inputs, awaits the
 * client and passes any non-null result to ShowResult, which stores it in Result and enables the
 * accept button.
 */
using Dalritor.Modules.Vecozo.Dtos;
using Dalritor.Modules.Vecozo.Properties;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Dalritor.Modules.Vecozo.Forms
{
    public partial class FormCov : FormBase
    {
        /// <summary>
        /// Set only in ShowResult, so it stays null until a search returns data.
        /// </summary>
        public CovResult Result { get; private set; }

        private readonly ICovClient _client = new CovClient();
        private readonly CovRequest _request;

        public FormCov(CovRequest request)
        {
            InitializeComponent();
            _request = request;
        }

        private void FormCov_Load(object sender, EventArgs e)
        {
            // Makes the form visible before the first search below starts awaiting.
            Show();
            birthDatePicker.Value = _request.BirthDate;
            textBoxBsn.Text = $"{_request.Bsn}";
            textBoxPostalCode.Text = _request.PostalCode;
            // A null house number sets Text to null, which the TextBox shows as empty.
            textBoxHouseNumber.Text = _request.HouseNumber?.ToString();
            textBoxHouseNumberExt.Text = _request.HouseNumberExt;
            textBoxPolicyNumber.Text = _request.InsurancePolicy;
            // Reuses the click handler so the first search takes the same path as a manual one.
            // The designer leaves the BSN radio button checked, so this first search is by BSN.
            ButtonSearch_Click(sender, e);
        }

        private void ShowResult(CovResult result)
        {
            Result = result;
            // A missing BSN is shown as the "<Onbekend>" placeholder.
            textBoxResultBsn.Text = result.Bsn?.ToString() ?? "<Onbekend>";
            textBoxResultInitials.Text = CovHelper.FormatInitials(result.Initials);
            textBoxResultLastNamePrefix.Text = result.LastNamePrefix.ToLower();
            textBoxResultLastName.Text = CovHelper.FormatLastName(result.LastName);
            textBoxResultBirthDate.Text = result.BirthDate.ToShortDateString();
            // Gender code 1 shows the male icon and 2 the female icon; any other value clears the
            // picture.
            switch (result.Gender)
            {
                case 1:
                    pictureBoxGender.Image = Resources.gender_male;
                    break;
                case 2:
                    pictureBoxGender.Image = Resources.gender_female;
                    break;
                default:
                    pictureBoxGender.Image = null;
                    break;
            }
            labelDeceased.Visible = result.Deceased;
            // Suspends repainting while the list is rebuilt; Clear drops the rows of any earlier
            // search.
            policiesListView.BeginUpdate();
            policiesListView.Items.Clear();
            foreach (var policy in result.Policies)
            {
                // The policy number fills the first column; the sub-items follow in the designer's
                // column order: type, code, description, start date, end date.
                var item = policiesListView.Items.Add(policy.PolicyNumber);
                item.SubItems.Add(policy.Type.ToString());
                item.SubItems.Add(policy.Code);
                item.SubItems.Add(policy.Name);
                item.SubItems.Add(policy.StartDate);
                item.SubItems.Add(policy.EndDate);
            }
            policiesListView.EndUpdate();
            // The accept button carries DialogResult.OK, so the dialog can only be accepted once a
            // result is shown.
            buttonAccept.Enabled = true;
        }

        private void RadioButtonBsn_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for both the button that gets checked and the one that loses
            // it, so only the newly checked button acts.
            if (radioButtonBsn.Checked)
            {
                textBoxBsn.Enabled = true;
                textBoxPolicyNumber.Enabled = false;
                textBoxPostalCode.Enabled = false;
                textBoxHouseNumber.Enabled = false;
                textBoxHouseNumberExt.Enabled = false;
            }
        }

        private void RadioButtonPolicyNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonPolicyNumber.Checked)
            {
                textBoxBsn.Enabled = false;
                textBoxPolicyNumber.Enabled = true;
                textBoxPostalCode.Enabled = false;
                textBoxHouseNumber.Enabled = false;
                textBoxHouseNumberExt.Enabled = false;
            }
        }

        private void RadioButtonAddress_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonAddress.Checked)
            {
                textBoxBsn.Enabled = false;
                textBoxPolicyNumber.Enabled = false;
                textBoxPostalCode.Enabled = true;
                textBoxHouseNumber.Enabled = true;
                textBoxHouseNumberExt.Enabled = true;
            }
        }

        private void TextBoxBsn_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Blocks typed characters other than digits while letting control keys such as
            // Backspace through.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void TextBoxHouseNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Because this is async void, exceptions are caught here and passed to Error.
        /// </summary>
        private async void ButtonSearch_Click(object sender, EventArgs e)
        {
            var birthDate = birthDatePicker.Value;
            try
            {
                Cursor = Cursors.WaitCursor;
                buttonSearch.Enabled = false;
                CovResult result = null;
                if (radioButtonBsn.Checked)
                {
                    // An empty or non-numeric BSN (for example "") sends no request, and result
                    // stays null.
                    if (int.TryParse(textBoxBsn.Text, out var bsn))
                    {
                        result = await _client.CheckByBsn(birthDate, bsn);
                    }
                }
                else if (radioButtonPolicyNumber.Checked)
                {
                    result = await _client.CheckByInsurancePolicy(birthDate, textBoxPolicyNumber.Text);
                }
                else if (radioButtonAddress.Checked)
                {
                    int? houseNumber = null;
                    // An empty or non-numeric house number is sent as null.
                    if (int.TryParse(textBoxHouseNumber.Text, out var hn))
                    {
                        houseNumber = hn;
                    }
                    result = await _client.CheckByAddress(birthDate, textBoxPostalCode.Text, houseNumber, textBoxHouseNumberExt.Text);
                }
                // A null result leaves the shown data and Result unchanged.
                if (result != null)
                {
                    ShowResult(result);
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                Error(ex.Message, null);
            }
            finally
            {
                // Runs on every path, so the search button is enabled again even after an error.
                Cursor = Cursors.Default;
                buttonSearch.Enabled = true;
            }
        }
    }
}
