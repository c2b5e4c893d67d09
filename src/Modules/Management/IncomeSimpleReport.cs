/*
 * Shows the income table from IncomeReport, filtered in memory to the period and, when one is
 * chosen, to one practitioner. The totals line counts the rows and sums the lab, material and
 * total columns. Both print buttons pass the same practitioner and period to PrintHelper.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

using Dalritor.Data.Dental;

namespace Dalritor.Modules.Management
{
    /// <summary>
    /// The procedures performed in a period (all practitioners or one) with their fees and the
    /// totals; prints as the detailed income report or as its summary.
    /// </summary>
    public class IncomeSimpleReport : PeriodReport
    {
        private readonly System.Windows.Forms.ComboBox dentistComboBox;

        public IncomeSimpleReport()
        {
            dentistComboBox = CreateDentistComboBox();
            AddFilter(Strings.user, dentistComboBox);
            AddButtons(("&Print", () => PrintHelper.PrintIncomeReport(DentistName, FromDate, ToDate, DentistId)),
                ("Print &summary", () => PrintHelper.PrintSummaryIncomeReport(DentistName, FromDate, ToDate, DentistId)));
            SetHeaders("DoctorName", "Practitioner", "PatientName", "Patient", "DateOfApp", "Date", "ProcedureCode", "Code",
                "ProcedureDescription", "Description", "ProcedurePrice", "Fee", "PriceTechnical", "Lab", "PriceMaterial", "Materials",
                "Quantity", "Qty", "TotalPrice", "Total");
        }

        /// <summary>
        /// The "all" entry is a plain string, not a ReportItem, so it gives null, meaning no
        /// practitioner filter.
        /// </summary>
        private int? DentistId => (dentistComboBox.SelectedItem as ReportItem)?.Id;

        /// <summary>
        /// The shown text of the selection, so it is the "all" text when no practitioner is chosen.
        /// </summary>
        private string DentistName => dentistComboBox.SelectedItem.ToString();

        /// <summary>
        /// Keeps the rows of the period (and practitioner) and totals them.
        /// </summary>
        protected override async Task RefreshReport()
        {
            // The whole table is fetched each time, and RowFilter then narrows the view.
            DataView view = (await IncomeReport.GetDataTableForIncomeReport()).DefaultView;
            // DataView date literals need # and month-first order, hence the invariant culture.
            // ToDate ends at 23:59:59, so a To of 5 March keeps rows up to 5 March 23:59:59.
            view.RowFilter = string.Format(CultureInfo.InvariantCulture, "DateOfApp >= #{0:MM/dd/yyyy HH:mm:ss}# AND DateOfApp <= #{1:MM/dd/yyyy HH:mm:ss}#", FromDate, ToDate)
                + (DentistId.HasValue ? " AND DoctorId = " + DentistId.Value : "");
            dataGridView.DataSource = view;

            // Enumerating the view yields only rows that pass the filter, so the totals match the
            // grid.
            var rows = view.Cast<DataRowView>().ToList();
            // A cell that is not a decimal, including DBNull, adds 0.
            decimal Sum(string column) => rows.Sum(r => r[column] as decimal? ?? 0);
            totalsLabel.Text = string.Format("{0}: {1}     {2}: {3:N2}     {4}: {5:N2}     {6}: {7:N2}",
                Strings.summary_report_total, rows.Count, Strings.summary_report_total_technic, Sum("PriceTechnical"),
                Strings.summary_report_total_material, Sum("PriceMaterial"), Strings.summary_report_total_bedrag, Sum("TotalPrice"));
        }
    }
}
