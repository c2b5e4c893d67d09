/*
 * Edits the clinic's identity, address, company details, two feature toggles and the UI language
 * on one settings page. InitializeComponent creates the controls from resources, and ModernizeUi
 * then regroups them into themed sections through SettingsLayout, using only the text of the
 * designer labels. Initialize copies stored values into the controls, and OnSave writes them back.
 * Every value goes through Preferences under "clinic.*" keys except the language, which is stored
 * in Properties.Settings.Default.Culture. The constructor must finish before Initialize, because
 * the language picker and the company-details card only exist once ModernizeUi has run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using Dalritor;
using Dalritor.Theme;
using Dalritor.Theme.Controls;

namespace Dalritor
{
    /// <summary>
    /// ToolboxItem(false) keeps this page out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class SettingsPageGeneral : SettingsPage
    {
        /// <summary>
        /// Owns toolTip1 and is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label contactLabel;
        private TextBox contactTextBox;
        private Label codeLabel;
        private TextBox codeTextBox;
        private Label businessRegistrationLabel;
        private TextBox businessRegistrationTextBox;
        private Label taxIdLabel;
        private TextBox taxIdTextBox;
        private Label nameLabel;
        private TextBox nameTextBox;
        /// <summary>
        /// label1 to label5 and textBox1 to textBox5 hold the company-detail fields that are saved
        /// under the clinic keys read in Initialize.
        /// </summary>
        private Label label1;
        private TextBox textBox1;
        private Label label2;
        private TextBox textBox2;
        private Label label3;
        private TextBox textBox3;
        private Label label4;
        private TextBox textBox4;
        private Label label5;
        private TextBox textBox5;
        private RadioButton clinicRadioButton;
        private RadioButton institutionRadioButton;
        private CheckBox cbModifyProcedureCodes;
        private TextBox postalCodeTextBox;
        private Label postalCodeLabel;
        private Label label15;
        private TextBox houseNrExtTextBox;
        private Label houseNrLabel;
        private TextBox streetTextBox;
        private TextBox houseNrTextBox;
        private Label streetLabel;
        private TextBox cityTextBox;
        private Label cityLabel;
        private CheckBox cbMultipleAgenda;
        /// <summary>
        /// Created with components so that it is disposed along with them; it holds the hints for
        /// cbMultipleAgenda and the language picker.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>The General settings page — clinic / organisation identity.</summary>
        public SettingsPageGeneral()
        {
            // Must come first: ModernizeUi reads the label texts and moves the text boxes that
            // this call creates.
            InitializeComponent();
            SetIcon(Resources.building);
            SetTitle(Strings.settings_general);
            ModernizeUi();
        }

        /// <summary>
        /// Reorganises the legacy SettingsPage field layout into rows.
        /// </summary>
        private void ModernizeUi()
        {
            // Each Section call starts a new group, and the rows that follow are added in the
            // order of the calls below.
            var layout = new Dalritor.Theme.SettingsLayout(this);
            // Gives every text box the same border, colours and font; each box gets its own Font
            // instance.
            StyleInput(nameTextBox, codeTextBox, taxIdTextBox, businessRegistrationTextBox,
                contactTextBox, streetTextBox, houseNrTextBox, houseNrExtTextBox,
                cityTextBox, postalCodeTextBox, textBox1, textBox2, textBox3, textBox4, textBox5);

            layout.Section(Strings.settings_general);
            // Only the Text of each designer label is used, because InitializeComponent never adds
            // those labels to the page.
            layout.AddRow(nameLabel.Text, nameTextBox, 32);
            layout.AddRow(codeLabel.Text, codeTextBox, 32);
            // Both radio buttons end up in one panel, so checking one unchecks the other.
            layout.AddFull(BuildClinicTypeRow(), true, 28);
            layout.AddRow(taxIdLabel.Text, taxIdTextBox, 32);
            layout.AddRow(businessRegistrationLabel.Text, businessRegistrationTextBox, 32);
            layout.AddRow(contactLabel.Text, contactTextBox, 32);

            layout.Section(Strings.settings_address);
            layout.AddRow(streetLabel.Text, streetTextBox, 32);
            // The house number and its extension share one row, joined by a dash.
            layout.AddRow(houseNrLabel.Text, BuildHouseNrRow(), 32);
            layout.AddRow(cityLabel.Text, cityTextBox, 32);
            // Wrap fixes the postal code box at 140 px wide inside a 144 by 32 panel.
            layout.AddRow(postalCodeLabel.Text, Wrap(postalCodeTextBox, 140), 32);

            // The returned card is kept so that Initialize can hide this whole section at once.
            var details = layout.Section("Company details");
            this.extraCard = details;
            layout.AddRow(label1.Text, textBox1, 32);
            layout.AddRow(label2.Text, textBox2, 32);
            layout.AddRow(label3.Text, textBox3, 32);
            layout.AddRow(label4.Text, textBox4, 32);
            layout.AddRow(label5.Text, textBox5, 32);

            // Preferences — the UI-language picker. The selection is
            // persisted to Properties.Settings.Culture.
            layout.Section("Preferences");
            // Built here rather than in the designer, so it stays null until this method runs;
            // InitializeLanguagePicker and SaveLanguage both check for that.
            languageComboBox = new Dalritor.Theme.Controls.ModernComboBox { Width = 240 };
            layout.AddRow(Strings.settings_language, languageComboBox, 32);

            // Procedure / agenda toggles sit full-width under the fields.
            StyleCheck(cbModifyProcedureCodes);
            StyleCheck(cbMultipleAgenda);
            // The two toggles are added last, at full width and without a label column.
            layout.AddFull(cbModifyProcedureCodes, false, 28);
            layout.AddFull(cbMultipleAgenda, false, 28);
        }

        /// <summary>
        /// Lays the two radio buttons side by side in a non-wrapping flow panel. The 24 px right
        /// margin on clinicRadioButton separates them, and the 4 px top margin lines them up with
        /// the other rows.
        /// </summary>
        private Control BuildClinicTypeRow()
        {
            var row = new FlowLayoutPanel
            {
                AutoSize      = true,
                WrapContents  = false,
                BackColor     = ThemeManager.PaperHigh,
                Margin        = new Padding(0),
            };
            clinicRadioButton.AutoSize = true;
            institutionRadioButton.AutoSize = true;
            clinicRadioButton.ForeColor = ThemeManager.Ink;
            institutionRadioButton.ForeColor = ThemeManager.Ink;
            clinicRadioButton.Margin = new Padding(0, 4, 24, 0);
            institutionRadioButton.Margin = new Padding(0, 4, 0, 0);
            row.Controls.Add(clinicRadioButton);
            row.Controls.Add(institutionRadioButton);
            return row;
        }

        /// <summary>
        /// Builds number box, dash, extension box in a row that shrinks to fit them. With the
        /// widths and margins set here, that comes to 100 + 6 for the number, the dash plus 8, then
        /// 100.
        /// </summary>
        private Control BuildHouseNrRow()
        {
            var row = new FlowLayoutPanel
            {
                AutoSize     = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                WrapContents = false,
                BackColor    = ThemeManager.PaperHigh,
                Margin       = new Padding(0),
            };
            houseNrTextBox.Width = 100;
            houseNrExtTextBox.Width = 100;
            houseNrTextBox.Margin = new Padding(0, 4, 6, 4);
            houseNrExtTextBox.Margin = new Padding(0, 4, 0, 4);
            var dash = new Label
            {
                Text = "-", AutoSize = true, ForeColor = ThemeManager.InkSoft,
                Margin = new Padding(4, 8, 4, 0),
            };
            row.Controls.Add(houseNrTextBox);
            row.Controls.Add(dash);
            row.Controls.Add(houseNrExtTextBox);
            return row;
        }

        /// <summary>
        /// Puts a control in a fixed panel so it keeps a set width inside a layout row. For
        /// example, a width of 140 gives a 144 by 32 panel with the control at 0,0, sized 140 by
        /// 32.
        /// </summary>
        private static Control Wrap(Control inner, int width)
        {
            var p = new Panel
            {
                AutoSize = false, Height = 32, Width = width + 4,
                BackColor = ThemeManager.PaperHigh, Margin = new Padding(0),
            };
            inner.Width = width; inner.Location = new Point(0, 0);
            inner.Height = 32;
            p.Controls.Add(inner);
            return p;
        }

        private static void StyleInput(params TextBox[] boxes)
        {
            foreach (var tb in boxes)
            {
                tb.BorderStyle = BorderStyle.FixedSingle;
                tb.BackColor = ThemeManager.PaperHigh;
                tb.ForeColor = ThemeManager.Ink;
                tb.Font = new Font("Segoe UI", 10);
            }
        }

        /// <summary>
        /// Sets auto size, the ink colour and a 9.75 pt font on a checkbox.
        /// </summary>
        private static void StyleCheck(CheckBox cb)
        {
            cb.AutoSize = true;
            cb.ForeColor = ThemeManager.Ink;
            cb.Font = new Font("Segoe UI", 9.75f);
        }

        /// <summary>
        /// Loads every field from Preferences. Missing keys default to an empty string or false, so
        /// a first run shows an empty form with "clinic" selected.
        /// </summary>
        public override void Initialize()
        {
            bool instit = Preferences.GetBool("clinic.institution", false);

            // The check is an exact name match: only "nl-NL" hides the card, so other Dutch
            // cultures such as "nl-BE" still show it.
            if (CultureInfo.CurrentUICulture.Name == "nl-NL" && extraCard != null)
            {
                // The company-details card is hidden under the Dutch UI culture.
                extraCard.Visible = false;
            }

            nameTextBox.Text = Preferences.GetString("clinic.name", "");
            codeTextBox.Text = Preferences.GetString("clinic.code", "");
            // Both buttons are set from the one stored flag, so exactly one of them ends up
            // checked.
            clinicRadioButton.Checked = !instit;
            institutionRadioButton.Checked = instit;
            taxIdTextBox.Text = Preferences.GetString("clinic.tax_id", "");
            businessRegistrationTextBox.Text = Preferences.GetString("clinic.registration", "");
            contactTextBox.Text = Preferences.GetString("clinic.contact", "");
            textBox1.Text = Preferences.GetString("clinic.inregistrata_in_anul", "");
            textBox2.Text = Preferences.GetString("clinic.tip_societate", "");
            textBox3.Text = Preferences.GetString("clinic.caen", "");
            textBox4.Text = Preferences.GetString("clinic.adresa", "");
            textBox5.Text = Preferences.GetString("clinic.localitatea", "");
            // Setting Checked in code raises CheckedChanged when the value changes, so the
            // handlers write the just-loaded value straight back to Preferences.
            cbModifyProcedureCodes.Checked = Preferences.GetBool("clinic.modify.procedure.code.enabled", false);
            cbMultipleAgenda.Checked = Preferences.GetBool("clinic.multiple.agenda", false);
            streetTextBox.Text = Preferences.GetString("clinic.address.street", "");
            houseNrTextBox.Text = Preferences.GetString("clinic.address.house_no", "");
            houseNrExtTextBox.Text = Preferences.GetString("clinic.address.house_no_ext", "");
            cityTextBox.Text = Preferences.GetString("clinic.address.city", "");
            postalCodeTextBox.Text = Preferences.GetString("clinic.address.postal_code", "");
            toolTip1.SetToolTip(cbMultipleAgenda, "If you change the value you have to close and open again the application.");
            // Runs last and does nothing if ModernizeUi has not created the picker.
            InitializeLanguagePicker();
        }

        /// <summary>
        /// Fills the language picker with the available languages and
        /// selects the one matching the persisted culture.
        /// </summary>
        private void InitializeLanguagePicker()
        {
            if (languageComboBox == null) return;
            languages = LanguageRegistry.Available();
            // The stored culture becomes the baseline that SaveLanguage compares the selection
            // against.
            initialCulture = Dalritor.Properties.Settings.Default.Culture;
            // Clearing first stops repeated Initialize calls from listing languages twice.
            languageComboBox.Items.Clear();
            foreach (var l in languages) languageComboBox.Items.Add(l);
            // Resolve chooses the entry that matches the stored culture, and that entry becomes
            // the current selection.
            LanguageRegistry.Language resolved = LanguageRegistry.Resolve(languages, initialCulture);
            languageComboBox.SelectedItem = resolved;
            toolTip1.SetToolTip(languageComboBox, Strings.language_restart_hint);
        }

        /// <summary>
        /// Writes every control back to Preferences. Most text fields are trimmed, but textBox1 to
        /// textBox5 are stored exactly as typed. The clinic type is stored only as the state of
        /// institutionRadioButton. The language is saved last, which may show a message box.
        /// </summary>
        protected override void OnSave()
        {
            Preferences.Set("clinic.name", nameTextBox.Text.Trim());
            Preferences.Set("clinic.code", codeTextBox.Text.Trim());
            Preferences.Set("clinic.tax_id", taxIdTextBox.Text.Trim());
            Preferences.Set("clinic.institution", institutionRadioButton.Checked);
            Preferences.Set("clinic.registration", businessRegistrationTextBox.Text.Trim());
            Preferences.Set("clinic.contact", contactTextBox.Text.Trim());
            Preferences.Set("clinic.inregistrata_in_anul", textBox1.Text);
            Preferences.Set("clinic.tip_societate", textBox2.Text);
            Preferences.Set("clinic.caen", textBox3.Text);
            Preferences.Set("clinic.adresa", textBox4.Text);
            Preferences.Set("clinic.localitatea", textBox5.Text);
            Preferences.Set("clinic.modify.procedure.code.enabled", cbModifyProcedureCodes.Checked);
            Preferences.Set("clinic.multiple.agenda", cbMultipleAgenda.Checked);
            Preferences.Set("clinic.address.street", streetTextBox.Text.Trim());
            Preferences.Set("clinic.address.house_no", houseNrTextBox.Text.Trim());
            Preferences.Set("clinic.address.house_no_ext", houseNrExtTextBox.Text.Trim());
            Preferences.Set("clinic.address.city", cityTextBox.Text.Trim());
            Preferences.Set("clinic.address.postal_code", postalCodeTextBox.Text.Trim());
            SaveLanguage();
        }

        /// <summary>
        /// Persist the language selection and tell the user a restart is needed.
        /// </summary>
        private void SaveLanguage()
        {
            // chosen is null when there is no picker, no selection, or a selected item that is not
            // a Language; in each case nothing is saved.
            var chosen = languageComboBox == null ? null : languageComboBox.SelectedItem as LanguageRegistry.Language;
            if (chosen == null) return;
            // The comparison ignores case, so a baseline of "en-us" and a choice of "en-US" count
            // as no change: nothing is written and no message is shown.
            if (!string.Equals(chosen.Code, initialCulture, StringComparison.OrdinalIgnoreCase))
            {
                Dalritor.Properties.Settings.Default.Culture = chosen.Code;
                Dalritor.Properties.Settings.Default.Save();
                // Moving the baseline means a second save without a new choice does not show the
                // restart message again.
                initialCulture = chosen.Code;
                MessageBox.Show(Strings.language_restart_hint, Strings.settings_language,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Saves the toggle as soon as it changes, even if the page is never saved; OnSave writes
        /// the same key again.
        /// </summary>
        private void cbModifyProcedureCodes_CheckedChanged(object sender, EventArgs e)
        {
            Preferences.Set("clinic.modify.procedure.code.enabled", cbModifyProcedureCodes.Checked);
        }

        /// <summary>Handles the CheckedChanged event of the cbMultipleAgenda control.</summary>
        private void cbMultipleAgenda_CheckedChanged(object sender, System.EventArgs e)
        {
            Preferences.Set("clinic.multiple.agenda", cbMultipleAgenda.Checked);
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // components is released only when disposing is true, that is, from Dispose() and not
            // from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support.</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsPageGeneral));
            this.contactLabel = new System.Windows.Forms.Label();
            this.contactTextBox = new System.Windows.Forms.TextBox();
            this.codeLabel = new System.Windows.Forms.Label();
            this.codeTextBox = new System.Windows.Forms.TextBox();
            this.businessRegistrationLabel = new System.Windows.Forms.Label();
            this.businessRegistrationTextBox = new System.Windows.Forms.TextBox();
            this.taxIdLabel = new System.Windows.Forms.Label();
            this.taxIdTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.clinicRadioButton = new System.Windows.Forms.RadioButton();
            this.institutionRadioButton = new System.Windows.Forms.RadioButton();
            this.cbModifyProcedureCodes = new System.Windows.Forms.CheckBox();
            this.postalCodeTextBox = new System.Windows.Forms.TextBox();
            this.postalCodeLabel = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.houseNrExtTextBox = new System.Windows.Forms.TextBox();
            this.houseNrLabel = new System.Windows.Forms.Label();
            this.streetTextBox = new System.Windows.Forms.TextBox();
            this.houseNrTextBox = new System.Windows.Forms.TextBox();
            this.streetLabel = new System.Windows.Forms.Label();
            this.cityTextBox = new System.Windows.Forms.TextBox();
            this.cityLabel = new System.Windows.Forms.Label();
            this.cbMultipleAgenda = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // contactLabel
            // 
            resources.ApplyResources(this.contactLabel, "contactLabel");
            this.contactLabel.Name = "contactLabel";
            // 
            // contactTextBox
            // 
            resources.ApplyResources(this.contactTextBox, "contactTextBox");
            this.contactTextBox.Name = "contactTextBox";
            // 
            // codeLabel
            // 
            resources.ApplyResources(this.codeLabel, "codeLabel");
            this.codeLabel.Name = "codeLabel";
            // 
            // codeTextBox
            // 
            resources.ApplyResources(this.codeTextBox, "codeTextBox");
            this.codeTextBox.Name = "codeTextBox";
            // 
            // businessRegistrationLabel
            // 
            resources.ApplyResources(this.businessRegistrationLabel, "businessRegistrationLabel");
            this.businessRegistrationLabel.Name = "businessRegistrationLabel";
            // 
            // businessRegistrationTextBox
            // 
            resources.ApplyResources(this.businessRegistrationTextBox, "businessRegistrationTextBox");
            this.businessRegistrationTextBox.Name = "businessRegistrationTextBox";
            // 
            // taxIdLabel
            // 
            resources.ApplyResources(this.taxIdLabel, "taxIdLabel");
            this.taxIdLabel.Name = "taxIdLabel";
            // 
            // taxIdTextBox
            // 
            resources.ApplyResources(this.taxIdTextBox, "taxIdTextBox");
            this.taxIdTextBox.Name = "taxIdTextBox";
            // 
            // nameLabel
            // 
            resources.ApplyResources(this.nameLabel, "nameLabel");
            this.nameLabel.Name = "nameLabel";
            // 
            // nameTextBox
            // 
            resources.ApplyResources(this.nameTextBox, "nameTextBox");
            this.nameTextBox.Name = "nameTextBox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBox2
            // 
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.Name = "textBox2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // textBox3
            // 
            resources.ApplyResources(this.textBox3, "textBox3");
            this.textBox3.Name = "textBox3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // textBox4
            // 
            resources.ApplyResources(this.textBox4, "textBox4");
            this.textBox4.Name = "textBox4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // textBox5
            // 
            resources.ApplyResources(this.textBox5, "textBox5");
            this.textBox5.Name = "textBox5";
            // 
            // clinicRadioButton
            // 
            resources.ApplyResources(this.clinicRadioButton, "clinicRadioButton");
            this.clinicRadioButton.Name = "clinicRadioButton";
            this.clinicRadioButton.TabStop = true;
            this.clinicRadioButton.UseVisualStyleBackColor = true;
            // 
            // institutionRadioButton
            // 
            resources.ApplyResources(this.institutionRadioButton, "institutionRadioButton");
            this.institutionRadioButton.Name = "institutionRadioButton";
            this.institutionRadioButton.TabStop = true;
            this.institutionRadioButton.UseVisualStyleBackColor = true;
            // 
            // cbModifyProcedureCodes
            // 
            resources.ApplyResources(this.cbModifyProcedureCodes, "cbModifyProcedureCodes");
            this.cbModifyProcedureCodes.Name = "cbModifyProcedureCodes";
            this.cbModifyProcedureCodes.UseVisualStyleBackColor = true;
            this.cbModifyProcedureCodes.CheckedChanged += new System.EventHandler(this.cbModifyProcedureCodes_CheckedChanged);
            // 
            // postalCodeTextBox
            // 
            resources.ApplyResources(this.postalCodeTextBox, "postalCodeTextBox");
            this.postalCodeTextBox.Name = "postalCodeTextBox";
            // 
            // postalCodeLabel
            // 
            resources.ApplyResources(this.postalCodeLabel, "postalCodeLabel");
            this.postalCodeLabel.Name = "postalCodeLabel";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // houseNrExtTextBox
            // 
            resources.ApplyResources(this.houseNrExtTextBox, "houseNrExtTextBox");
            this.houseNrExtTextBox.Name = "houseNrExtTextBox";
            // 
            // houseNrLabel
            // 
            resources.ApplyResources(this.houseNrLabel, "houseNrLabel");
            this.houseNrLabel.Name = "houseNrLabel";
            // 
            // streetTextBox
            // 
            resources.ApplyResources(this.streetTextBox, "streetTextBox");
            this.streetTextBox.Name = "streetTextBox";
            // 
            // houseNrTextBox
            // 
            resources.ApplyResources(this.houseNrTextBox, "houseNrTextBox");
            this.houseNrTextBox.Name = "houseNrTextBox";
            // 
            // streetLabel
            // 
            resources.ApplyResources(this.streetLabel, "streetLabel");
            this.streetLabel.Name = "streetLabel";
            // 
            // cityTextBox
            // 
            resources.ApplyResources(this.cityTextBox, "cityTextBox");
            this.cityTextBox.Name = "cityTextBox";
            // 
            // cityLabel
            // 
            resources.ApplyResources(this.cityLabel, "cityLabel");
            this.cityLabel.Name = "cityLabel";
            // 
            // cbMultipleAgenda
            // 
            resources.ApplyResources(this.cbMultipleAgenda, "cbMultipleAgenda");
            this.cbMultipleAgenda.Name = "cbMultipleAgenda";
            this.cbMultipleAgenda.UseVisualStyleBackColor = true;
            this.cbMultipleAgenda.CheckedChanged += new System.EventHandler(this.cbMultipleAgenda_CheckedChanged);
            // 
            // SettingsPageGeneral
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "SettingsPageGeneral";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Created in ModernizeUi, filled in InitializeLanguagePicker, and read by SaveLanguage.
        /// </summary>
        private ModernComboBox languageComboBox;
        private IList<LanguageRegistry.Language> languages;
        private string initialCulture;

        // The "Company details" card; hidden under the Dutch UI culture.
        private Dalritor.Theme.Controls.CardPanel extraCard;
    }
}
