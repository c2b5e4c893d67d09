/*
 * Settings page for the clinic's phone, fax, email and website, each stored as a preference
 * string. The designer controls are cleared and laid out again in one themed SettingsLayout
 * section. Initialize fills the boxes, empty when a key is unset, and OnSave writes the trimmed
 * text back under the same keys.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalritor
{
    [ToolboxItem(false)]
    public class SettingsPageContact : SettingsPage
    {
        private IContainer components;
        private TextBox emailTextBox;
        private TextBox faxTextBox;
        private TextBox phoneTextBox;
        private Label emailLabel;
        private Label faxLabel;
        private Label phoneLabel;
        /// <summary>
        /// Caption for the website box; its text labels the website row.
        /// </summary>
        private Label label1;
        private TextBox txtWebsite;

        public SettingsPageContact()
        {
            // InitializeComponent has to come first so ModernizeUi finds the labels' text and the
            // boxes.
            InitializeComponent();
            SetIcon(Resources.default_address);
            SetTitle(Strings.settings_contact);
            ModernizeUi();
        }

        // One uniformly styled section for the clinic's contact details.
        private void ModernizeUi()
        {
            // The labels are not re-added; only their Text becomes the row captions.
            Controls.Clear();
            StyleInput(phoneTextBox, faxTextBox, emailTextBox, txtWebsite);
            var layout = new Dalritor.Theme.SettingsLayout(this);
            layout.Section(Strings.settings_contact);
            layout.AddRow(phoneLabel.Text, phoneTextBox, 32);
            layout.AddRow(faxLabel.Text, faxTextBox, 32);
            layout.AddRow(emailLabel.Text, emailTextBox, 32);
            layout.AddRow(label1.Text, txtWebsite, 32);
        }

        private static void StyleInput(params TextBox[] boxes)
        {
            foreach (TextBox t in boxes)
            {
                t.BorderStyle = BorderStyle.FixedSingle;
                t.BackColor = Dalritor.Theme.ThemeManager.PaperHigh;
                t.ForeColor = Dalritor.Theme.ThemeManager.Ink;
                t.Font = new System.Drawing.Font("Segoe UI", 10f);
            }
        }

        /// <summary>
        /// These keys must match the ones OnSave writes.
        /// </summary>
        public override void Initialize()
        {
            phoneTextBox.Text = Preferences.GetString("clinic.phone", "");
            faxTextBox.Text   = Preferences.GetString("clinic.fax", "");
            emailTextBox.Text = Preferences.GetString("clinic.email", "");
            txtWebsite.Text   = Preferences.GetString("clinic.website", "");
        }

        /// <summary>
        /// Text is trimmed before saving, so leading and trailing spaces are never stored.
        /// </summary>
        protected override void OnSave()
        {
            Preferences.Set("clinic.phone", phoneTextBox.Text.Trim());
            Preferences.Set("clinic.fax",   faxTextBox.Text.Trim());
            Preferences.Set("clinic.email", emailTextBox.Text.Trim());
            Preferences.Set("clinic.website", txtWebsite.Text.Trim());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsPageContact));
            emailLabel = new Label();
            faxLabel = new Label();
            phoneLabel = new Label();
            emailTextBox = new TextBox();
            faxTextBox = new TextBox();
            phoneTextBox = new TextBox();
            label1 = new Label();
            txtWebsite = new TextBox();
            SuspendLayout();

            resources.ApplyResources(emailLabel, "emailLabel");
            emailLabel.Name = "emailLabel";
            resources.ApplyResources(faxLabel, "faxLabel");
            faxLabel.Name = "faxLabel";
            resources.ApplyResources(phoneLabel, "phoneLabel");
            phoneLabel.Name = "phoneLabel";
            resources.ApplyResources(emailTextBox, "emailTextBox");
            emailTextBox.Name = "emailTextBox";
            resources.ApplyResources(faxTextBox, "faxTextBox");
            faxTextBox.Name = "faxTextBox";
            resources.ApplyResources(phoneTextBox, "phoneTextBox");
            phoneTextBox.Name = "phoneTextBox";
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            resources.ApplyResources(txtWebsite, "txtWebsite");
            txtWebsite.Name = "txtWebsite";

            Controls.Add(label1);
            Controls.Add(txtWebsite);
            Controls.Add(emailLabel);
            Controls.Add(faxLabel);
            Controls.Add(phoneLabel);
            Controls.Add(emailTextBox);
            Controls.Add(faxTextBox);
            Controls.Add(phoneTextBox);
            Name = "SettingsPageContact";
            resources.ApplyResources(this, "$this");
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
