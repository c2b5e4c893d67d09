using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dalritor.Data;
using Dalritor.OnlineBooking;
using Dalritor.Theme;

namespace Dalritor
{
    /// <summary>
    /// Creates claims: the user picks a claim processor and the performed procedures to claim
    /// (not yet invoiced, claimed or refused). Patients that DeclarationGate blocks are left out
    /// with their reasons. Claims holds the ids of the claims the processor built.
    /// </summary>
    public class FormClaimNew : FormBase
    {
        private readonly ComboBox processorComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", Location = new Point(12, 12), Width = 300 };
        private readonly DataGridView proceduresDataGridView = new DataGridView { Location = new Point(12, 48), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        private readonly Button createButton = new Button { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Size = new Size(100, 30) };
        private readonly Button cancelButton = new Button { Text = "&Cancel", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Size = new Size(100, 30), DialogResult = DialogResult.Cancel };
        private readonly DataTable proceduresTable = new DataTable();

        public List<int> Claims { get; private set; } = new List<int>();

        public FormClaimNew()
        {
            Text = createButton.Text = Strings.claims;
            ClientSize = new Size(760, 480);
            MinimumSize = new Size(600, 360);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            proceduresDataGridView.Size = new Size(736, 380);
            createButton.Location = new Point(540, 440);
            cancelButton.Location = new Point(648, 440);
            Controls.AddRange(new Control[] { processorComboBox, proceduresDataGridView, createButton, cancelButton });
            ThemeManager.PrimaryButton(createButton);
            ThemeManager.SecondaryButton(cancelButton);
            AcceptButton = createButton;
            CancelButton = cancelButton;

            proceduresDataGridView.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "selected", Width = 30 });
            AddColumn("display_name", Strings.patient, 180, null);
            AddColumn("date_performed", Strings.date, 90, "d");
            AddColumn("code", Strings.procedure_code, 70, null);
            AddColumn("description", Strings.description, 250, null);
            AddColumn("total_price", Strings.amount, 90, "N2");

            foreach (IClaimProcessor processor in ClaimProcessors.List)
                processorComboBox.Items.Add(processor);
            if (processorComboBox.Items.Count > 0)
                processorComboBox.SelectedIndex = 0;

            LoadProcedures();
            createButton.Click += createButton_Click;
            Shown += FormClaimNew_Shown;
        }

        private void AddColumn(string property, string header, int width, string format)
        {
            var column = new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, Width = width, ReadOnly = true };
            column.DefaultCellStyle.Format = format;
            proceduresDataGridView.Columns.Add(column);
        }

        private void LoadProcedures()
        {
            using (var conn = Database.Connection)
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText =
                    "SELECT pp.`id`, pp.`patient_id`, pp.`user_id`, pp.`date_performed`, pp.`price_total`, pp.`quantity`, pp.`total_price`, pp.`description`, pr.`code`, " +
                    "p.`display_name`, p.`ssn`, p.`date_of_birth`, p.`uzovi`, p.`insurance_policy`, pt.`description` AS `patient_type` " +
                    "FROM `patient_procedures` pp JOIN `patients` p ON p.`id` = pp.`patient_id` " +
                    "LEFT JOIN `patient_types` pt ON pt.`id` = p.`patient_type_id` LEFT JOIN `procedures` pr ON pr.`id` = pp.`procedure_id` " +
                    "WHERE pp.`status` = 1 AND pp.`claim_id` IS NULL AND pp.`invoice_id` IS NULL AND pp.`declaration_refused` = 0 " +
                    "ORDER BY p.`display_name`, pp.`date_performed`";
                using (var reader = cmd.ExecuteReader())
                    proceduresTable.Load(reader);
            }
            proceduresTable.Columns.Add("selected", typeof(bool));
            foreach (DataRow row in proceduresTable.Rows)
                row["selected"] = true;
            // Bound before the form is shown: Mono's DataGridView maps its columns only then.
            proceduresDataGridView.DataSource = proceduresTable;
        }

        private void FormClaimNew_Shown(object sender, EventArgs e)
        {
            string message = ClaimProcessors.List.Count == 0 ? Strings.claims_no_plugins_available
                : proceduresTable.Rows.Count == 0 ? Strings.claim_no_procedures_available_to_claim : null;
            if (message != null)
            {
                MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
        }

        private void createButton_Click(object sender, EventArgs e)
        {
            proceduresDataGridView.EndEdit();
            if (!(processorComboBox.SelectedItem is IClaimProcessor processor))
                return;

            var builder = processor.CreateClaimBuilder();
            builder.Begin();
            var blocked = new List<string>();
            int added = 0;
            foreach (var patient in proceduresTable.Rows.Cast<DataRow>().Where(r => (bool)r["selected"]).GroupBy(r => Convert.ToInt32(r["patient_id"])))
            {
                DataRow first = patient.First();
                var gate = DeclarationGate.CanDeclare(
                    first["patient_type"] as string,
                    first["ssn"] as string,
                    first["date_of_birth"] as DateTime?,
                    first["uzovi"] == DBNull.Value ? 0 : Convert.ToInt32(first["uzovi"]),
                    first["insurance_policy"] as string);
                if (!gate.CanDeclare)
                {
                    blocked.Add(first["display_name"] + ": " + string.Join(", ", gate.Blockers));
                    continue;
                }

                builder.Add(new ClaimPatient { Id = patient.Key }, patient.Select(r => new ClaimPatientProcedure
                {
                    Id = Convert.ToInt32(r["id"]),
                    PatientId = patient.Key,
                    UserId = Convert.ToInt32(r["user_id"]),
                    Date = r["date_performed"] as DateTime? ?? DateTime.Today,
                    Amount = Convert.ToDecimal(r["price_total"]),
                    Quantity = Convert.ToInt32(r["quantity"])
                }).ToArray());
                added++;
            }

            if (blocked.Count > 0)
                MessageBox.Show(this, string.Join(Environment.NewLine, blocked), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            if (added == 0)
                return;

            builder.Build();
            Claims = builder.Claims;
            if (Claims.Count > 0)
                MessageBox.Show(this, Claims.Count == 1 ? Strings.claims_created_one : string.Format(Strings.claims_created_plural, Claims.Count), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
        }
    }
}
