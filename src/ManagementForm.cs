/*
 * Builds the management module's navigation when the form loads. It adds a patients group of
 * reports and bulk-mailing dialogs, a settings group filled by plugins, a profile entry for the
 * logged-in user read from the users table, and a backup entry when the backup tool is found.
 * Settings pages write their changes back whenever one is removed from view and again when the
 * form is disposed. Focus leaving the form closes it.
 */
using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.Modules.Management;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    public class ManagementForm : ModuleForm
    {
        private System.ComponentModel.IContainer components;

        public ManagementForm()
        {
            // InitializeComponent sets a fixed Title and wires Load and Leave, so the localized
            // Title assigned next replaces the designer value.
            InitializeComponent();
            Title = Strings.management;
        }

        private void ManagementForm_Load(object sender, EventArgs e)
        {
            ShowManagementNavigation();
            ShowSettingsNavigation();
            // The profile group header is added before the query runs, so a failing lookup can
            // leave that header without an entry while the remaining groups still load.
            try { ShowUserProfieNavigation(); } catch (Exception) { }
            ShowMaintenanceNavigation();
        }

        private void ShowManagementNavigation()
        {
            FormNavigation patientsNavigation = Navigation.Add(Strings.patients);

            // Each report object is created once here and reused for every visit; the entries that
            // take a lambda instead open a modal dialog on each click.
            patientsNavigation.Add(Strings.management_patient_report, new PatientReports(), Resources.chart_bar);
            patientsNavigation.Add(Strings.management_income_simple_report, new IncomeSimpleReport(), Resources.chart_bar);
            patientsNavigation.Add(Strings.procedure_codes_report, new ProcedureCodesReport(), Resources.chart_bar);
            patientsNavigation.Add(Strings.procedure_codes_report_dentist, new ProcedureCodesReportDentist(), Resources.chart_bar);
            patientsNavigation.Add(Strings.insurance_patient_report, new InsurancePatientReport(), Resources.chart_bar);
            patientsNavigation.Add(Strings.reminders, () =>
            {
                using (DialogAppointmentReminders dialog = new DialogAppointmentReminders())
                    dialog.ShowDialog();
            });
            patientsNavigation.Add(Strings.email_newsletter, () =>
            {
                using (DialogEmailMass dialog = new DialogEmailMass())
                    dialog.ShowDialog(this);
            });
            patientsNavigation.Add(Strings.sms_newsletter, () =>
            {
                using (DialogSmsMass dialog = new DialogSmsMass())
                    dialog.ShowDialog(this);
            });
            // Bulk insurance check (Vecozo COV), behind the same licence feature as the patient's COV button.
            patientsNavigation.Add(Strings.cov_check, () =>
            {
                // When the gate returns false the lambda returns before the bulk dialog is
                // created.
                if (!Theme.Controls.PluginGate.Ensure(this, "vecozo", "Vecozo COV"))
                    return;
                using (var dialog = new Dalritor.Modules.Vecozo.Forms.FormCovBulk())
                    dialog.ShowDialog(this);
            });
        }

        private void ShowSettingsNavigation()
        {
            FormNavigation settingsNavigation = Navigation.Add(Strings.settings);
            // Plugins extend the empty list passed in; a null or empty result leaves the settings
            // header with no pages and no save handlers attached.
            List<SettingsPage> settingPages = Plugin.ApplyFilters<List<SettingsPage>>("get_setting_pages", new List<SettingsPage>());
            if (settingPages == null || settingPages.Count == 0) return;

            foreach (SettingsPage settingsPage in settingPages)
            {
                // Each page is initialized before navigation receives it.
                settingsPage.Initialize();
                settingsNavigation.Add(settingsPage.Title, settingsPage, settingsPage.Icon);
            }
            // The pages keep their changes, as the settings dialog's OK keeps them: they are saved when
            // another page takes the shown one's place and when the module goes away.
            Action save = () =>
            {
                foreach (SettingsPage settingsPage in settingPages)
                    settingsPage.Save();
                Preferences.Save();
            };
            // Each handler captures its own page, but a page losing its parent saves every page
            // and then Preferences, not just that page.
            foreach (SettingsPage settingsPage in settingPages)
                settingsPage.ParentChanged += (sender, e) => { if (settingsPage.Parent == null) save(); };
            // Disposal saves again, so pages must tolerate Save being called more than once.
            Disposed += (sender, e) => save();
        }

        private void ShowMaintenanceNavigation()
        {
            // The relative path is resolved against the working directory; without the file no
            // maintenance group is added.
            if (System.IO.File.Exists("Backup.exe"))
            {
                FormNavigation maintenanceNavigation = Navigation.Add(Strings.maintenance);
                maintenanceNavigation.Add(Strings.backup, () =>
                {
                    string cultureName = System.Globalization.CultureInfo.DefaultThreadCurrentUICulture.Name;
                    // The tool receives two quoted arguments, the connection string followed by
                    // the UI culture name, for example "…" "nl-NL".
                    Process.Start("Backup.exe",
                        string.Concat('\"', Database.ConnectionString, "\" \"", cultureName + '\"')
                    );
                });
            }
        }

        private void ShowUserProfieNavigation()
        {
            FormNavigation profileNavigation = Navigation.Add(Strings.management_user_profile_header);

            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT * FROM `users` WHERE `id` = ?userId";
                // The id is bound as a parameter; when no row matches, Read returns false and only
                // the header remains.
                cmd.Parameters.Add("?userId", MySqlDbType.Int32).Value = Program.User.Id;

                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        LoggedUser userProfile = new LoggedUser();
                        userProfile.UserId = Program.User.Id;
                        // A NULL in an optional text column is read as null; in any other column
                        // its cast throws, which drops the profile entry; the caller ignores that exception.
                        userProfile.FullName = (string)reader["name"];
                        userProfile.UserName = (string)reader["username"];
                        // The unboxing casts require exact column types: user_group_id must come
                        // back as int and the flags as bool.
                        userProfile.UserGroupId = (int)reader["user_group_id"];
                        userProfile.Code = reader["code"] as string;
                        userProfile.Specialization = reader["specialization"] as string;
                        userProfile.Phone = reader["phone"] as string;
                        userProfile.Email = reader["email"] as string;
                        userProfile.Address = reader["address"] as string;
                        userProfile.Provider = (bool)reader["provider"];
                        userProfile.Administrator = (bool)reader["administrator"];
                        userProfile.Active = (bool)reader["active"];

                        // The entry label uses Program.User.Name rather than the name column just
                        // read.
                        profileNavigation.Add(Program.User.Name + " " + Strings.management_user_profile, userProfile, Resources.user);
                    }
                }
            }
        }

        private void ManagementForm_Leave(object sender, EventArgs e)
        {
            // Focus leaving the form closes it, so the module does not stay open in the
            // background.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container if present, then lets the base class release the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Batches layout changes between Suspend and Resume, sets a fixed client size and minimum
        /// size, and wires the Load and Leave handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ManagementForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1100, 680);
            this.MinimumSize = new System.Drawing.Size(900, 560);
            this.Name = "ManagementForm";
            this.Text = "Management";
            this.Title = "Clinic Management";
            this.Load += new System.EventHandler(this.ManagementForm_Load);
            this.Leave += new System.EventHandler(this.ManagementForm_Leave);
            this.ResumeLayout(false);
        }
    }
}
