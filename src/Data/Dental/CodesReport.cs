/*
 * Produces a per-code procedure report: the number of times each procedure was performed on
 * patients, grouped by code, price and procedure list, with price multiplied by that count as the
 * total. GetDataTable builds the SQL from optional filters, runs it on a worker thread and loads
 * the rows into a DataTable. GetAllDataForCodesReport then wraps each row in a CodesReport object.
 * The constructor reads columns by the aliases the query selects, so renaming an alias in the SQL
 * means changing the constructor too.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Dalritor.Data.Dental
{
    public class CodesReport
    {
        public int? ProcedureListId { get; set; }
        public string ProcedureListDescription { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public decimal? Price { get; set; }
        public int? No { get; set; }
        public decimal? Total { get; set; }

        public int? DentistId { get; set; }
      
        /// <summary>
        /// Nullable numeric columns use 'as', so DBNull, or a value of some other CLR type, gives
        /// null instead of throwing; the string columns are cast directly and expect non-null
        /// values.
        /// </summary>
        internal CodesReport(DataRow dataRow)
        {
            ProcedureListId = dataRow["listid"] as int?;
            ProcedureListDescription = (string)dataRow["listdesc"];
            Code = (string)dataRow["code"];
            Description = (string)dataRow["description"];
            Price = dataRow["price"] as decimal?;
            No = dataRow["number"] as int?;
            Total = dataRow["total"] as decimal?;
            DentistId = dataRow["dentistId"] as int?;
        }


        /// <summary>
        /// When returnNoData is true, only the empty five-column schema comes back and the database
        /// is not touched.
        /// </summary>
        public static async Task<DataTable> GetDataTable(int? procedureListId, DateTime? fromDate, DateTime? toDate, int? dentistId, bool returnNoData = false)
        {
            DataTable result = new DataTable();

            // These columns are defined up front so callers see the same schema whether or not
            // rows load; Load fills them by name and adds the other selected columns (listid,
            // listdesc, dentistId) as new columns.
            result.Columns.Add("code", typeof(string));
            result.Columns.Add("description", typeof(string));
            result.Columns.Add("price", typeof(decimal));
            result.Columns.Add("number", typeof(int));
            result.Columns.Add("total", typeof(decimal));

            if (returnNoData)
            {
                return result;
            }

            // The blocking MySQL calls run on a thread-pool thread, and the awaiting caller
            // resumes once the table is filled.
            await Task.Run(() =>
            {
                // BeginLoadData suspends notifications and constraint checks while Load adds the
                // rows, and EndLoadData below turns them back on.
                result.BeginLoadData();

                using (MySqlConnection connection = Database.Connection)
                using (MySqlCommand command = connection.CreateCommand())
                {
                    StringBuilder query = new StringBuilder();

                    query.Append(@"
                        SELECT
	                        result.listid
	                        , result.listdesc
	                        , result.code
	                        , result.description
	                        , result.price
	                        , result.number
	                        , (result.price * result.number) AS total
                            , result.dentistId
                        FROM (SELECT proc.code, proc.description, pc.price, COUNT(proc.code) AS number, pl.id AS listid, pl.description AS listdesc, pc.user_id AS dentistId
                        FROM patient_procedures pc
	                        INNER JOIN patients p ON pc.patient_id = p.id
	                        INNER JOIN procedures proc ON pc.procedure_id = proc.id
	                        INNER JOIN procedure_lists pl ON proc.procedure_list_id = pl.id
                    ");

                    // WHERE 1 = 1 lets each optional filter below be appended the same way, with a
                    // leading AND.
                    query.Append("WHERE 1 = 1");

                    // Each filter's SQL text and its parameter are added under the same HasValue
                    // test, so every placeholder has a bound value; with only fromDate set the
                    // clause is WHERE 1 = 1 AND pc.date_performed >= ?from_date, with one
                    // parameter.
                    if (procedureListId.HasValue)
                    {
                        query.Append(" AND proc.procedure_list_id = ?procedure_list_id");
                    }

                    if (fromDate.HasValue)
                    {
                        query.Append(" AND pc.date_performed >= ?from_date");
                    }

                    // Both date bounds are inclusive, because the comparisons use >= and <=.
                    if (toDate.HasValue)
                    {
                        query.Append(" AND pc.date_performed <= ?to_date");
                    }

                    if (dentistId.HasValue)
                    {
                        query.Append(" AND pc.user_id = ?dentistId");
                    }

                    // Grouping happens inside the subquery so the outer select can compute a total
                    // for each group; for example, price 50 performed 3 times gives number 3 and
                    // total 150. Rows are ordered by list id descending, then by code.
                    query.Append(@"
                            GROUP BY proc.code, proc.description, pc.price, pl.description, pl.id) result
                            ORDER BY result.listid desc, result.code");

                    command.CommandText = query.ToString();

                    if (procedureListId.HasValue)
                    {
                        command.Parameters.Add("?procedure_list_id", MySqlDbType.Int32).Value = procedureListId;
                    }

                    if (fromDate.HasValue)
                    {
                        command.Parameters.Add("?from_date", MySqlDbType.DateTime).Value = fromDate.Value;
                    }

                    if (toDate.HasValue)
                    {
                        command.Parameters.Add("?to_date", MySqlDbType.DateTime).Value = toDate.Value;
                    }

                    if (dentistId.HasValue)
                    {
                        command.Parameters.Add("?dentistId", MySqlDbType.Int32).Value = dentistId.Value;
                    }

                    using (MySqlDataReader dataReader = command.ExecuteReader())
                    {
                        result.Load(dataReader);
                    }
                }

                result.EndLoadData();
            });

            return result;
        }

        public static async Task<List<CodesReport>> GetAllDataForCodesReport(int? procedureListId, DateTime? fromDate, DateTime? toDate, int? doctorId)
        {
            // doctorId is passed as the dentist filter, and returnNoData keeps its default of
            // false, so the query always runs.
            DataTable dataTable = await GetDataTable(procedureListId, fromDate, toDate, doctorId);

            List<CodesReport> result = new List<CodesReport>();
            foreach (DataRow row in dataTable.Rows)
            {
                result.Add(new CodesReport(row));
            }

            return result;
        }
    }
}
