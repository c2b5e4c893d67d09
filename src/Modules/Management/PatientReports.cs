/*
 * Counts patients per month of their date_added in the period, using a grouped MySQL query run off
 * the UI thread. The result fills the grid, the totals line gets the sum, and the table is kept in
 * `shown`. Print renders those same months and the totals text into a MigraDoc document and shows
 * it in DialogPrintDocument.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.IO;
using MySql.Data.MySqlClient;

using Dalritor.Data;

namespace Dalritor.Modules.Management
{
    /// <summary>
    /// The patients registered in a period, counted per month.
    /// </summary>
    public class PatientReports : PeriodReport
    {
        public PatientReports()
        {
            AddButtons(("&Print", Print));
            SetHeaders("Month", "Month", "NoOfPatients", "No Of Patients");
        }

        /// <summary>
        /// Null until the first refresh finishes; Print then outputs only the header row.
        /// </summary>
        private DataTable shown;

        /// <summary>
        /// Prints the months shown, with the period and the total.
        /// </summary>
        private Task Print()
        {
            // Builds a heading with the period, a two-column table whose first row is bold
            // headers, one row per month shown, and the totals line.
            var document = new Document();
            Section section = document.AddSection();
            section.AddParagraph(Strings.management_patient_report + "  " + FromDate.ToString("d") + " - " + ToDate.ToString("d")).Format.Font.Bold = true;
            var table = section.AddTable();
            table.AddColumn("4cm");
            table.AddColumn("4cm");
            var row = table.AddRow();
            row.Cells[0].AddParagraph("Month");
            row.Cells[1].AddParagraph("No Of Patients");
            row.Format.Font.Bold = true;
            foreach (DataRow month in shown?.Rows.Cast<DataRow>() ?? Enumerable.Empty<DataRow>())
            {
                row = table.AddRow();
                row.Cells[0].AddParagraph(month["Month"].ToString());
                row.Cells[1].AddParagraph(month["NoOfPatients"].ToString());
            }
            // Reuses the text on screen, so the printed total matches what the user sees.
            section.AddParagraph(totalsLabel.Text).Format.SpaceBefore = "0.4cm";
            using (var dialog = new DialogPrintDocument(DdlWriter.WriteToString(document)))
                dialog.ShowDialog();
            // The work is synchronous; a completed task satisfies the Func<Task> that AddButtons
            // expects.
            return Task.CompletedTask;
        }

        protected override async Task RefreshReport()
        {
            DataTable table = new DataTable();
            // The dates are read on the UI thread, because FromDate and ToDate read the pickers,
            // which the worker thread should not touch.
            DateTime from = FromDate, to = ToDate;
            await Task.Run(() =>
            {
                using (MySqlConnection connection = Database.Connection)
                using (MySqlCommand command = connection.CreateCommand())
                {
                    // '%Y-%m' text sorts in date order, so ORDER BY `Month` is chronological;
                    // months with no patients give no row.
                    command.CommandText =
                        "SELECT DATE_FORMAT(`date_added`, '%Y-%m') AS `Month`, COUNT(*) AS `NoOfPatients` FROM `patients` " +
                        "WHERE `date_added` >= ?fromDate AND `date_added` <= ?toDate GROUP BY `Month` ORDER BY `Month`";
                    // The dates are bound as parameters rather than written into the SQL.
                    command.Parameters.Add("?fromDate", MySqlDbType.DateTime).Value = from;
                    command.Parameters.Add("?toDate", MySqlDbType.DateTime).Value = to;
                    using (MySqlDataReader reader = command.ExecuteReader())
                        table.Load(reader);
                }
            });
            dataGridView.DataSource = table;
            shown = table;
            // COUNT(*) comes back as a 64-bit value; Convert.ToInt32 turns it into an int before
            // summing.
            totalsLabel.Text = Strings.patinet_report_text + ": " + table.Rows.Cast<DataRow>().Sum(r => Convert.ToInt32(r["NoOfPatients"]));
        }
    }
}
