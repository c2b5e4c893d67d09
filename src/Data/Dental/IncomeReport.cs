/*
 * Loads one row per performed procedure, joined with its doctor, patient and procedure, and turns
 * the rows into IncomeReport objects. GetAllDataForIncomeReport awaits
 * GetDataTableForIncomeReport, which fills a DataTable on a thread-pool thread, then wraps each
 * DataRow with the internal constructor. The table's column names, the SQL aliases and the
 * constructor's indexers must stay identical, because values are matched by name only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using MySql.Data.MySqlClient;

namespace Dalritor.Data.Dental
{
    public class IncomeReport
    {
        public string? DoctorName { get; set; }
        public int? DoctorId { get; set; }
        public string? PatientName { get; set; }
        public int? PatientId { get; set; }
        public DateTime? DateOfApp { get; set; }
        public string? ProcedureCode { get; set; }
        public string? ProcedureDescription { get; set; }
        public decimal? ProcedurePrice { get; set; }
        public decimal? PriceTechnical { get; set; }
        public decimal? PriceMaterial { get; set; }
        public int? Quantity { get; set; }
        public decimal? TotalPrice { get; set; }

        /// <summary>
        /// String columns are cast directly, so a DBNull in any of them raises
        /// InvalidCastException. The other columns use 'as', which yields null for DBNull.
        /// </summary>
        internal IncomeReport(DataRow dataRow)
        {
            DoctorName = (string)dataRow["DoctorName"];
            DoctorId = dataRow["DoctorId"] as int?;
            PatientName = (string)dataRow["PatientName"];
            PatientId = dataRow["PatientId"] as int?;
            DateOfApp = dataRow["DateOfApp"] as DateTime?;
            ProcedureCode = (string)dataRow["ProcedureCode"];
            ProcedureDescription = (string)dataRow["ProcedureDescription"];
            ProcedurePrice = dataRow["ProcedurePrice"] as decimal?;
            PriceTechnical = dataRow["PriceTechnical"] as decimal?;
            PriceMaterial = dataRow["PriceMaterial"] as decimal?;
            Quantity = dataRow["Quantity"] as int?;
            TotalPrice = dataRow["TotalPrice"] as decimal?;
        }

        public static async Task<DataTable> GetDataTableForIncomeReport()
        {
            // The columns are declared before loading, so the table carries the names and types
            // that the constructor reads back.
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("DoctorName", typeof(string));
            dataTable.Columns.Add("DoctorId", typeof(int));
            dataTable.Columns.Add("PatientName", typeof(string));
            dataTable.Columns.Add("PatientId", typeof(int));
            dataTable.Columns.Add("DateOfApp", typeof(DateTime));
            dataTable.Columns.Add("ProcedureCode", typeof(string));
            dataTable.Columns.Add("ProcedureDescription", typeof(string));
            dataTable.Columns.Add("ProcedurePrice", typeof(decimal));
            dataTable.Columns.Add("PriceTechnical", typeof(decimal));
            dataTable.Columns.Add("PriceMaterial", typeof(decimal));
            dataTable.Columns.Add("Quantity", typeof(int));
            dataTable.Columns.Add("TotalPrice", typeof(decimal));

            // The blocking reader work runs on the thread pool, so awaiting callers are not held
            // while the query executes.
            await Task.Run(() =>
            {
                // BeginLoadData suspends notifications, index upkeep and constraint checks until
                // EndLoadData, which speeds up the bulk Load.
                dataTable.BeginLoadData();

                using (MySqlConnection conn = Database.Connection)
                using (MySqlCommand cmd = conn.CreateCommand())
                {
                    // The INNER JOINs drop any patient_procedures row whose user, patient or
                    // procedure is missing, and rows come back oldest date_performed first.
                    // PatientName is built from the initials, a space, the last name, then the id
                    // in brackets, so an id of 42 ends in ' (42)'. MySQL CONCAT gives NULL if any
                    // part is NULL.
                    cmd.CommandText = @"
                           SELECT
	                            u.name AS DoctorName,
                                pc.user_id AS DoctorId,
	                            CONCAT(p.initials, ' ', p.last_name, ' (', p.id, ')') AS PatientName,
                                p.id AS PatientId,
	                            pc.date_performed AS DateOfApp,
	                            proc.code AS ProcedureCode,
	                            proc.description AS ProcedureDescription,
	                            pc.price AS ProcedurePrice,
	                            pc.price_technical AS PriceTechnical,
	                            pc.price_material AS PriceMaterial,
	                            pc.quantity AS Quantity,
	                            pc.total_price AS TotalPrice
                            FROM patient_procedures pc 
	                            INNER JOIN users u ON pc.user_id = u.id
	                            INNER JOIN patients p ON pc.patient_id = p.id
	                            INNER JOIN procedures proc ON pc.procedure_id = proc.id
                            ORDER BY  pc.date_performed
                        ";
                    using MySqlDataReader reader = cmd.ExecuteReader();
                    dataTable.Load(reader);
                }

                dataTable.EndLoadData();
            });

            return dataTable;
        }

        public static async Task<List<IncomeReport>> GetAllDataForIncomeReport()
        {
            DataTable table = await GetDataTableForIncomeReport();
            List<IncomeReport> resultList = new List<IncomeReport>();

            // Each row becomes one object in table order, so the list keeps the query's date
            // ordering. An empty result gives an empty list.
            foreach (DataRow row in table.Rows)
            {
                resultList.Add(new IncomeReport(row));
            }

            return resultList;
        }
    }
}
