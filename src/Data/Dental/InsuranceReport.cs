/*
 * Counts the patients per insurer and gives each insurer's share of all patients who have a
 * matching insurer. GetAllData awaits GetDataTable, which runs the grouped query on a thread-pool
 * thread into a DataTable, then wraps each row in an InsuranceReport.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Dalritor.Data.Dental
{
    public class InsuranceReport
    {
        public string? CompanyCode { get; set; }
        public string? CompanyName { get; set; }
        public int? NoOfPatients { get; set; }
        public decimal? Percentage { get; set; }

        /// <summary>
        /// The code and name are cast directly, so they must not be DBNull. The count and the
        /// percentage fall back to null through 'as'.
        /// </summary>
        public InsuranceReport(DataRow dataRow)
        {
            CompanyCode = (string)dataRow["CompanyCode"];
            CompanyName = (string)dataRow["CompanyName"];
            NoOfPatients = dataRow["NoOfPatients"] as int?;
            Percentage = dataRow["Percentage"] as decimal?;
        }

        public static async Task<DataTable> GetDataTable()
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("CompanyCode", typeof(string));
            dataTable.Columns.Add("CompanyName", typeof(string));
            dataTable.Columns.Add("NoOfPatients", typeof(int));
            dataTable.Columns.Add("Percentage", typeof(decimal));

            await Task.Run(() =>
            {
                dataTable.BeginLoadData();

                using (MySqlConnection conn = Database.Connection)
                using (MySqlCommand cmd = conn.CreateCommand())
                {
                    // The subquery uses the same join as the outer query, so the shares add up to
                    // about 100. For example, 30 of 120 matched patients gives ROUND(30/120*100,
                    // 2) = 25.00. Patients whose uzovi matches no insurer are counted in neither
                    // figure, and the largest groups come first.
                    cmd.CommandText = @"
                           SELECT i.uzovi AS CompanyCode, i.name AS CompanyName, COUNT(p.id) AS NoOfPatients
                            , ROUND((COUNT(p.id) / (SELECT COUNT(*) FROM patients p1 INNER JOIN insurers i1 ON p1.uzovi = i1.uzovi) * 100), 2) AS Percentage
                            FROM patients p INNER JOIN insurers i ON p.uzovi = i.uzovi
                            GROUP BY i.uzovi, i.name
                            ORDER BY NoOfPatients DESC
                    ";
                    using MySqlDataReader reader = cmd.ExecuteReader();
                    dataTable.Load(reader);
                }

                dataTable.EndLoadData();
            });

            return dataTable;
        }

        public static async Task<List<InsuranceReport>> GetAllData()
        {
            DataTable table = await GetDataTable();
            List<InsuranceReport> resultList = new List<InsuranceReport>();

            foreach (DataRow row in table.Rows)
            {
                resultList.Add(new InsuranceReport(row));
            }

            return resultList;
        }


    }
}
