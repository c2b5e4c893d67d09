/*
 * Loads the patient's condition list and anamnesis confirmation when initialised. It keeps each
 * condition's Checked flag in step with its list box tick and writes both back with upserts on
 * save. The MedicalControl state is recomputed after every tick, confirmation change, load and
 * delete. Adding or deleting a custom condition writes to the shared condition catalogue at once,
 * outside OnSave, while ticks and the confirmation wait for OnSave.
 */
using Dalritor.Data;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    /// <summary>
    /// Medical history (anamnesis) tab of the patient dialog: the list of medical conditions
    /// (medical_conditions of type 0) with the ones the patient has ticked
    /// (patient_medical_conditions), and the confirmation that the anamnesis was taken
    /// (patient_anamnese.is_anamnese_ok). Practices add their own conditions (is_custom) here.
    /// The state is Warning when any condition is ticked, OK when none is and the anamnesis is
    /// confirmed, and Unspecified otherwise.
    /// </summary>
    public class PatientControlMedialHistory : MedicalControl
    {
        /// <summary>
        /// List item for one condition. The list box shows it through ToString, and the ItemCheck
        /// handler keeps Checked current, so Conditions(), printing and OnSave read ticks from here
        /// rather than from the box.
        /// </summary>
        public class MedicalCondition
        {
            public int Id { get; }
            public string Description { get; }
            public bool Checked { get; set; }
            public bool IsCustom { get; set; }

            public MedicalCondition(int id, string description, bool isChecked)
            {
                Id = id;
                Description = description;
                Checked = isChecked;
            }

            public override string ToString()
            {
                return Description;
            }
        }

        /// <summary>
        /// CheckOnClick ticks an item on the first click; turning IntegralHeight off lets the
        /// docked list fill its space without snapping to whole rows.
        /// </summary>
        private readonly CheckedListBox conditionsListBox = new CheckedListBox() { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
        private readonly CheckBox anamneseOkCheckBox = new CheckBox() { AutoSize = true, Location = new Point(6, 10) };
        private readonly TextBox newConditionTextBox = new TextBox() { Location = new Point(6, 40), Width = 300 };

        public PatientControlMedialHistory()
        {
            SetTitle(Strings.patient_medical_history);
            anamneseOkCheckBox.Text = Strings.is_anamnese_ok_text;
            Panel bottom = new Panel() { Dock = DockStyle.Bottom, Height = 76 };
            Button addButton = new Button() { Text = "Add", Location = new Point(312, 38), Size = new Size(80, 27) };
            Button deleteButton = new Button() { Text = "Delete", Location = new Point(398, 38), Size = new Size(80, 27) };
            Button printButton = new Button() { Text = Strings.print, Location = new Point(484, 38), Size = new Size(80, 27) };
            bottom.Controls.AddRange(new Control[] { anamneseOkCheckBox, newConditionTextBox, addButton, deleteButton, printButton });
            // Controls added later dock first, so the bottom panel claims its strip before the
            // filling list box takes the rest.
            Controls.Add(conditionsListBox);
            Controls.Add(bottom);

            // Copying e.NewValue into the condition keeps its flag current for UpdateState,
            // printing and OnSave.
            conditionsListBox.ItemCheck += (sender, e) =>
            {
                ((MedicalCondition)conditionsListBox.Items[e.Index]).Checked = e.NewValue == CheckState.Checked;
                UpdateState();
            };
            anamneseOkCheckBox.CheckedChanged += (sender, e) => UpdateState();
            addButton.Click += addButton_Click;
            deleteButton.Click += deleteButton_Click;
            // Printing passes the in-memory flags, so ticks not yet saved are printed as shown.
            printButton.Click += (sender, e) => PrintHelper.PrintMedicalReport(PatientId, Conditions());
        }

        /// <summary>
        /// Copies the list box items into a new list for List methods such as Exists. The entries
        /// are the same MedicalCondition objects, so changing one changes the list box item.
        /// </summary>
        private List<MedicalCondition> Conditions()
        {
            List<MedicalCondition> conditions = new List<MedicalCondition>();
            foreach (MedicalCondition condition in conditionsListBox.Items)
                conditions.Add(condition);
            return conditions;
        }

        private void UpdateState()
        {
            // ItemCheck fires before the box changes, so the conditions' own flags are read.
            bool anyChecked = Conditions().Exists(c => c.Checked);
            SetState(anyChecked ? MedicalControlState.Warning : anamneseOkCheckBox.Checked ? MedicalControlState.OK : MedicalControlState.Unspecified);
        }

        protected override void OnInitialize(int patientId)
        {
            // Clearing first makes a repeated initialisation start from an empty list instead of
            // appending to the previous patient's.
            conditionsListBox.Items.Clear();
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    // The LEFT JOIN lists every type-0 condition, including those the patient has
                    // no row for, and COALESCE turns that missing row's NULL into 0 so the
                    // condition loads unticked. The patient filter sits in the ON clause, not
                    // WHERE, so other patients' rows never drop conditions from the list.
                    command.CommandText = "SELECT mc.`id`, mc.`description`, mc.`is_custom`, COALESCE(pmc.`checked`, 0) AS `checked` FROM `medical_conditions` mc LEFT JOIN `patient_medical_conditions` pmc ON (mc.`id` = pmc.`medical_condition_id` AND pmc.`patient_id` = ?patientId) WHERE mc.`type` = 0 ORDER BY mc.`id`";
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // checked and is_custom go through Convert.ToBoolean, which maps any
                            // non-zero number to true.
                            MedicalCondition condition = new MedicalCondition((int)reader["id"], (string)reader["description"], Convert.ToBoolean(reader["checked"]));
                            condition.IsCustom = Convert.ToBoolean(reader["is_custom"]);
                            // Passing condition.Checked sets the initial tick, so box and flag
                            // start in agreement.
                            conditionsListBox.Items.Add(condition, condition.Checked);
                        }
                    }
                }
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `is_anamnese_ok` FROM `patient_anamnese` WHERE `patient_id` = ?patientId";
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    // ExecuteScalar returns null when the patient has no patient_anamnese row yet,
                    // which leaves the box unticked.
                    object ok = command.ExecuteScalar();
                    anamneseOkCheckBox.Checked = ok != null && Convert.ToBoolean(ok);
                }
            }
            // Setting Checked raises CheckedChanged only when the value changes, so this call
            // makes sure the state is refreshed after every load.
            UpdateState();
        }

        protected override void OnSave()
        {
            using (MySqlConnection connection = Database.Connection)
            {
                // Every listed condition is upserted, unticked ones too, so a tick cleared since
                // loading is stored as 0 instead of staying 1. Each statement runs on its own with
                // no transaction, so a failure partway leaves the earlier rows written.
                foreach (MedicalCondition condition in Conditions())
                {
                    using (MySqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "INSERT INTO `patient_medical_conditions` (`patient_id`, `medical_condition_id`, `checked`) VALUES (?patientId, ?conditionId, ?checked) ON DUPLICATE KEY UPDATE `checked` = ?checked";
                        command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = PatientId;
                        command.Parameters.Add("?conditionId", MySqlDbType.Int32).Value = condition.Id;
                        command.Parameters.Add("?checked", MySqlDbType.Bit).Value = condition.Checked;
                        command.ExecuteNonQuery();
                    }
                }
                using (MySqlCommand command = connection.CreateCommand())
                {
                    // The confirmation is upserted the same way, which creates the
                    // patient_anamnese row on the first save.
                    command.CommandText = "INSERT INTO `patient_anamnese` (`patient_id`, `is_anamnese_ok`) VALUES (?patientId, ?ok) ON DUPLICATE KEY UPDATE `is_anamnese_ok` = ?ok";
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = PatientId;
                    command.Parameters.Add("?ok", MySqlDbType.Bit).Value = anamneseOkCheckBox.Checked;
                    command.ExecuteNonQuery();
                }
            }
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            string description = newConditionTextBox.Text.Trim();
            // A blank or whitespace-only entry is ignored.
            if (description.Length == 0)
                return;
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                // The condition enters the catalogue at once, before any save, and is listed for
                // every patient because OnInitialize loads all type-0 conditions.
                command.CommandText = "INSERT INTO `medical_conditions` (`description`, `type`, `is_custom`) VALUES (?description, 0, 1)";
                command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
                command.ExecuteNonQuery();
                // LastInsertedId gives the new row's auto-increment id. The item is added
                // unticked, so it reaches patient_medical_conditions only when OnSave runs.
                conditionsListBox.Items.Add(new MedicalCondition((int)command.LastInsertedId, description, false) { IsCustom = true });
            }
            // The box is cleared only after the insert, so a failed insert leaves the typed text
            // for another try.
            newConditionTextBox.Text = "";
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            // Only conditions the practice added itself can be removed; removing one removes it
            // for every patient.
            if (!(conditionsListBox.SelectedItem is MedicalCondition condition) || !condition.IsCustom)
                return;
            // Button2 makes No the default, so pressing Enter cancels the delete.
            if (MessageBox.Show(Strings.confirm_delete_custom_anamnese, Strings.anamnese, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                // The patient rows are deleted before the condition row, so no link row is left
                // pointing at a removed condition; both statements share the one parameter.
                command.CommandText = "DELETE FROM `patient_medical_conditions` WHERE `medical_condition_id` = ?conditionId; DELETE FROM `medical_conditions` WHERE `id` = ?conditionId";
                command.Parameters.Add("?conditionId", MySqlDbType.Int32).Value = condition.Id;
                command.ExecuteNonQuery();
            }
            // The item is removed locally only after the database delete succeeds. UpdateState
            // runs because the removed condition may have been the only ticked one.
            conditionsListBox.Items.Remove(condition);
            UpdateState();
        }
    }
}
