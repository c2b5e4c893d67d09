/*
 * Settings page for the clinic's bank details: bank name, account, owner, address and SWIFT code,
 * each kept as a preference string. The constructor builds the designer controls and then lets
 * ModernizeUi replace their placement with a themed SettingsLayout. Initialize loads the five
 * values, empty when unset, and OnSave trims them and writes them back under the same keys, so a
 * key renamed in one method must be renamed in the other.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalritor
{
    [ToolboxItem(false)]
    public class SettingsPageBank : SettingsPage
    {
        private IContainer components;
        private TextBox bankAddressTextBox;
        private TextBox bankNameTextBox;
        private TextBox swiftTextBox;
        private TextBox bankAccountTextBox;
        private TextBox ownerTextBox;
        private Label bankAddressLabel;
        private Label swiftLabel;
        private Label bankAccountLabel;
        private Label bankNameLabel;
        private Label ownerLabel;

        /// <summary>
        /// ModernizeUi has to run after InitializeComponent, because it reads the labels' resource
        /// text and re-adds the text boxes.
        /// </summary>
        public SettingsPageBank()
        {
            InitializeComponent();
            SetIcon(Resources.bank);
            SetTitle(Strings.settings_bank);
            ModernizeUi();
        }

        // One uniformly styled section for the bank account fields.
        private void ModernizeUi()
        {
            // Clearing drops the designer positions; the labels are not re-added and serve only as
            // the source of each row's caption.
            Controls.Clear();
            StyleInput(bankNameTextBox, bankAccountTextBox, ownerTextBox,
                       bankAddressTextBox, swiftTextBox);
            var layout = new Dalritor.Theme.SettingsLayout(this);
            layout.Section(Strings.settings_bank);
            layout.AddRow(bankNameLabel.Text, bankNameTextBox, 32);
            layout.AddRow(bankAccountLabel.Text, bankAccountTextBox, 32);
            layout.AddRow(ownerLabel.Text, ownerTextBox, 32);
            layout.AddRow(bankAddressLabel.Text, bankAddressTextBox, 32);
            layout.AddRow(swiftLabel.Text, swiftTextBox, 32);
        }

        /// <summary>
        /// Gives each box a single border, the theme's paper and ink colors and a new 10 pt Segoe
        /// UI font.
        /// </summary>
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

        public override void Initialize()
        {
            bankNameTextBox.Text    = Preferences.GetString("clinic.bank.name",    "");
            bankAccountTextBox.Text = Preferences.GetString("clinic.bank.account", "");
            ownerTextBox.Text       = Preferences.GetString("clinic.bank.owner",   "");
            bankAddressTextBox.Text = Preferences.GetString("clinic.bank.address", "");
            swiftTextBox.Text       = Preferences.GetString("clinic.bank.swift",   "");
        }

        /// <summary>
        /// Trimming means values of only whitespace are saved as empty strings.
        /// </summary>
        protected override void OnSave()
        {
            Preferences.Set("clinic.bank.name",    bankNameTextBox.Text.Trim());
            Preferences.Set("clinic.bank.account", bankAccountTextBox.Text.Trim());
            Preferences.Set("clinic.bank.owner",   ownerTextBox.Text.Trim());
            Preferences.Set("clinic.bank.address", bankAddressTextBox.Text.Trim());
            Preferences.Set("clinic.bank.swift",   swiftTextBox.Text.Trim());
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsPageBank));
            bankAddressTextBox = new TextBox();
            bankNameTextBox = new TextBox();
            swiftTextBox = new TextBox();
            bankAccountTextBox = new TextBox();
            ownerTextBox = new TextBox();
            bankAddressLabel = new Label();
            swiftLabel = new Label();
            bankAccountLabel = new Label();
            bankNameLabel = new Label();
            ownerLabel = new Label();
            SuspendLayout();

            resources.ApplyResources(bankAddressLabel, "bankAddressLabel");
            bankAddressLabel.Name = "bankAddressLabel";
            resources.ApplyResources(swiftLabel, "swiftLabel");
            swiftLabel.Name = "swiftLabel";
            resources.ApplyResources(bankAccountLabel, "bankAccountLabel");
            bankAccountLabel.Name = "bankAccountLabel";
            resources.ApplyResources(bankNameLabel, "bankNameLabel");
            bankNameLabel.Name = "bankNameLabel";
            resources.ApplyResources(ownerLabel, "ownerLabel");
            ownerLabel.Name = "ownerLabel";
            resources.ApplyResources(bankAddressTextBox, "bankAddressTextBox");
            bankAddressTextBox.Name = "bankAddressTextBox";
            resources.ApplyResources(bankNameTextBox, "bankNameTextBox");
            bankNameTextBox.Name = "bankNameTextBox";
            resources.ApplyResources(swiftTextBox, "swiftTextBox");
            swiftTextBox.Name = "swiftTextBox";
            resources.ApplyResources(bankAccountTextBox, "bankAccountTextBox");
            bankAccountTextBox.Name = "bankAccountTextBox";
            resources.ApplyResources(ownerTextBox, "ownerTextBox");
            ownerTextBox.Name = "ownerTextBox";

            resources.ApplyResources(this, "$this");
            Controls.Add(ownerLabel);
            Controls.Add(ownerTextBox);
            Controls.Add(bankAddressLabel);
            Controls.Add(swiftLabel);
            Controls.Add(bankAccountLabel);
            Controls.Add(bankAddressTextBox);
            Controls.Add(bankNameTextBox);
            Controls.Add(swiftTextBox);
            Controls.Add(bankNameLabel);
            Controls.Add(bankAccountTextBox);
            Name = "SettingsPageBank";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
