/*
 * Brings the connected MySQL database up to a fixed list of columns. It checks INFORMATION_SCHEMA
 * and issues ALTER TABLE ADD COLUMN for each column that is absent. Run walks the list in order
 * and hands each spec to Ensure. Ensure opens its own connection, checks the table and then the
 * column, and only then alters the table. Skips, additions and failures are appended to a per-user
 * log file.
 */
using System;
using System.IO;
using MySql.Data.MySqlClient;
using Dalritor.Data;

namespace Dalritor
{
    // Schema drift guard. A release can reference DB columns that a customer's
    // database does not have yet. This runs once at startup and adds any missing
    // column non-destructively (ADD COLUMN, never DROP). Each column is guarded
    // by its own try/catch so a failure can never block startup.
    public static class SchemaGuard
    {
        /// <summary>
        /// Each entry is independent because Ensure opens a fresh connection per spec. The
        /// Definition text is placed verbatim after the column name in the ALTER statement.
        /// </summary>
        private static readonly ColumnSpec[] Columns = new[]
        {
            // Tables that do not exist are skipped rather than aborting startup.
            new ColumnSpec("medical_conditions", "is_custom", "TINYINT(1) NOT NULL DEFAULT 0"),
            new ColumnSpec("patient_documents", "created_by_user", "VARCHAR(255) NULL"),
            new ColumnSpec("patient_documents", "include_in_patient_files", "TINYINT(1) NULL DEFAULT 0"),
            new ColumnSpec("patient_anamnese", "is_anamnese_ok", "TINYINT(1) NOT NULL DEFAULT 0"),
        };

        public static void Run()
        {
            foreach (var c in Columns)
            {
                // An exception from one spec is logged and the loop moves on, so a failure on the
                // second entry still leaves the third and fourth attempted.
                try { Ensure(c); }
                catch (Exception ex) { Log(c.Table + "." + c.Column + " FAILED: " + ex.Message); }
            }
        }

        private static void Ensure(ColumnSpec spec)
        {
            using (var connection = Database.Connection)
            {
                // A null connection ends this spec without any log line, so schema.log shows no
                // trace of the attempt.
                if (connection == null) return;

                if (!TableExists(connection, spec.Table))
                {
                    Log(spec.Table + "." + spec.Column + " skipped: table does not exist");
                    return;
                }
                // An existing column returns silently, which makes repeated startups no-ops; its
                // current type is never compared with Definition.
                if (ColumnExists(connection, spec.Table, spec.Column)) return;

                using (var cmd = connection.CreateCommand())
                {
                    // For example, the first entry yields ALTER TABLE `medical_conditions` ADD
                    // COLUMN `is_custom` TINYINT(1) NOT NULL DEFAULT 0.
                    cmd.CommandText = "ALTER TABLE `" + spec.Table + "` ADD COLUMN `" + spec.Column + "` " + spec.Definition;
                    cmd.ExecuteNonQuery();
                    Log(spec.Table + "." + spec.Column + " ADDED (" + spec.Definition + ")");
                }
            }
        }

        private static bool TableExists(MySqlConnection connection, string table)
        {
            using (var cmd = connection.CreateCommand())
            {
                // DATABASE() limits the lookup to the schema this connection is using, so a table
                // with the same name in another schema does not count.
                cmd.CommandText =
                    "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES " +
                    "WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = ?table";
                cmd.Parameters.Add("?table", MySqlDbType.VarChar).Value = table;
                // COUNT(*) comes back as a boxed number, and Convert.ToInt64 normalises it before
                // the comparison with zero.
                return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
            }
        }

        private static bool ColumnExists(MySqlConnection connection, string table, string column)
        {
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText =
                    "SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS " +
                    "WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = ?table AND COLUMN_NAME = ?column";
                cmd.Parameters.Add("?table", MySqlDbType.VarChar).Value = table;
                cmd.Parameters.Add("?column", MySqlDbType.VarChar).Value = column;
                return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
            }
        }

        private static void Log(string message)
        {
            // Every failure here is swallowed. This matters because Log is also called from Run's
            // catch block, where a new exception would escape the loop.
            try
            {
                var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TelteTia", "logs");
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, "schema.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " + message + Environment.NewLine);
            }
            catch { }
        }

        /// <summary>
        /// Holds a table name, a column name and the SQL column definition; the fields are readonly
        /// and set only by the constructor.
        /// </summary>
        private sealed class ColumnSpec
        {
            public readonly string Table;
            public readonly string Column;
            public readonly string Definition;

            public ColumnSpec(string table, string column, string definition)
            {
                Table = table;
                Column = column;
                Definition = definition;
            }
        }
    }
}
