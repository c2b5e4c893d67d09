/*
 * Lists how often each procedure code was performed in the period and what it came to, for all
 * price lists or one active list, with the rows from CodesReport.GetDataTable. The per-dentist
 * form adds a practitioner list with no "all" entry. The totals line sums the "number" and "total"
 * columns, and Print passes the same filters to PrintHelper.
 */
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

using Dalritor.Data;
using Dalritor.Data.Dental;

namespace Dalritor.Modules.Management
{
    /// <summary>
    /// How often each procedure code of a price list was performed in a period, with its total.
    /// </summary>
    public class ProcedureCodesReport : PeriodReport
    {
        private readonly ComboBox procedureListComboBox;
        private readonly ComboBox dentistComboBox;

        /// <summary>
        /// The public form covers all practitioners; only the protected constructor can turn on the
        /// per-practitioner list.
        /// </summary>
        public ProcedureCodesReport() : this(false)
        {
        }

        /// <summary>
        /// With perDentist the report is for one practitioner, chosen in a combo box.
        /// </summary>
        protected ProcedureCodesReport(bool perDentist)
        {
            procedureListComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            // The "all" entry is a string, so ProcedureListId is null while it is selected.
            procedureListComboBox.Items.Add(Strings.all);
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                // Only active price lists are offered.
                command.CommandText = "SELECT `id`, `description` FROM `procedure_lists` WHERE `active` = 1 ORDER BY `description`";
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        procedureListComboBox.Items.Add(new ReportItem(reader.GetInt32(0), reader.GetString(1)));
                }
            }
            procedureListComboBox.SelectedIndex = 0;
            AddFilter("Price list", procedureListComboBox);
            if (perDentist)
            {
                dentistComboBox = CreateDentistComboBox();
                // Removes "all" so one practitioner is always chosen; with no practitioners
                // nothing is selected.
                dentistComboBox.Items.RemoveAt(0);
                if (dentistComboBox.Items.Count > 0)
                    dentistComboBox.SelectedIndex = 0;
                AddFilter(Strings.user, dentistComboBox);
            }
            // Without the practitioner list the name passed to print is "".
            AddButtons(("&Print", () => PrintHelper.PrintCodeReport(ProcedureListId, FromDate, ToDate, DentistId, dentistComboBox?.SelectedItem?.ToString() ?? "")));
            SetHeaders("listdesc", "Price list", "code", "Code", "description", "Description", "price", "Price", "number", "Qty", "total", "Total");
        }

        private int? ProcedureListId => (procedureListComboBox.SelectedItem as ReportItem)?.Id;

        /// <summary>
        /// Null for all practitioners; a per-dentist report without any practitioner shows nothing.
        /// </summary>
        private int? DentistId => dentistComboBox == null ? null : (dentistComboBox.SelectedItem as ReportItem)?.Id ?? 0;

        protected override async Task RefreshReport()
        {
            DataTable table = await CodesReport.GetDataTable(ProcedureListId, FromDate, ToDate, DentistId);
            dataGridView.DataSource = table;
            // DBNull cells count as 0 in both sums.
            totalsLabel.Text = string.Format("{0}: {1}     {2}: {3:N2}", Strings.summary_report_total,
                table.Rows.Cast<DataRow>().Sum(r => r["number"] as int? ?? 0), Strings.summary_report_total_bedrag,
                table.Rows.Cast<DataRow>().Sum(r => r["total"] as decimal? ?? 0));
        }
    }
}
