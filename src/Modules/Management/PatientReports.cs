using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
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
            AddButtons();
            SetHeaders("Month", "Month", "NoOfPatients", "No Of Patients");
        }

        protected override async Task RefreshReport()
        {
            DataTable table = new DataTable();
            DateTime from = FromDate, to = ToDate;
            await Task.Run(() =>
            {
                using (MySqlConnection connection = Database.Connection)
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText =
                        "SELECT DATE_FORMAT(`date_added`, '%Y-%m') AS `Month`, COUNT(*) AS `NoOfPatients` FROM `patients` " +
                        "WHERE `date_added` >= ?fromDate AND `date_added` <= ?toDate GROUP BY `Month` ORDER BY `Month`";
                    command.Parameters.Add("?fromDate", MySqlDbType.DateTime).Value = from;
                    command.Parameters.Add("?toDate", MySqlDbType.DateTime).Value = to;
                    using (MySqlDataReader reader = command.ExecuteReader())
                        table.Load(reader);
                }
            });
            dataGridView.DataSource = table;
            totalsLabel.Text = Strings.patinet_report_text + ": " + table.Rows.Cast<DataRow>().Sum(r => Convert.ToInt32(r["NoOfPatients"]));
        }
    }
}
