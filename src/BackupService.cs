using System;
using System.IO;
using MySql.Data.MySqlClient;
using System.Diagnostics;   // Process, ProcessStartInfo

namespace Dalritor
{
    // In-app database backup and restore.
    //
    // Backup runs mariadb-dump (shipped next to the app when the database
    // runtime is bundled), otherwise mariadb-dump or mysqldump from PATH.
    // Restore plays the .sql file back through the Connector/NET client,
    // statement by statement, split by DatabaseBootstrap.SplitStatements.
    public static class BackupService
    {
        // Directory under the app's writable data root (Edition.DataDir).
        public static string BackupsDir { get { return Path.Combine(Edition.DataDir, "backups"); } }

        // Locate mariadb-dump / mysqldump: bundled offline server first, then PATH.
        //
        // Invalid PATH tokens are skipped: Path.Combine would throw
        // ArgumentException and abort the whole search.
        public static string FindDumpTool()
        {
            // The bundled tool always wins over PATH, so the dump matches the bundled server
            // version even when another MariaDB or MySQL install is on PATH.
            string bundled = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mariadb", "bin", "mariadb-dump.exe");
            if (File.Exists(bundled)) return bundled;

            string[] names = { "mariadb-dump.exe", "mysqldump.exe", "mariadb-dump", "mysqldump" };
            string path = Environment.GetEnvironmentVariable("PATH") ?? "";
            // Names form the outer loop: a mariadb-dump anywhere on PATH is preferred over a
            // mysqldump that appears earlier.
            foreach (string name in names)
            foreach (string dir in path.Split(Path.PathSeparator))
            {
                try
                {
                    string candidate = Path.Combine(dir.Trim(), name);
                    // An empty token such as one from ";;" would combine into a bare file name
                    // resolved against the current directory, so blank tokens are rejected.
                    if (dir.Trim().Length > 0 && File.Exists(candidate)) return candidate;
                }
                catch (ArgumentException) { /* malformed PATH token: skip */ }
            }
            return null;
        }

        // Backup into BackupsDir with mariadb-dump / mysqldump.
        // The password is handed to the child via the environment
        // (MYSQL_PWD) rather than argv, which keeps the secret out of the
        // process command line.
        public static string Backup(string connectionString)
        {
            string dump = FindDumpTool();
            if (dump == null)
                throw new InvalidOperationException("No backup tool found (mariadb-dump/mysqldump). Reinstall with the bundled database, or install MariaDB.");

            MySqlConnectionStringBuilder csb = new MySqlConnectionStringBuilder(connectionString);
            Directory.CreateDirectory(BackupsDir);
            // The name is built from the timestamp down to the second, for example
            // "practice-20240131-142500.sql", so two backups started in the same second land on
            // the same file.
            string outFile = Path.Combine(BackupsDir,
                csb.Database + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".sql");

            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = dump;
            // --single-transaction gives a consistent snapshot of InnoDB tables without locking
            // them. Routines and triggers are left out of the dump.
            psi.Arguments = "--host=" + Arg(csb.Server) + " --port=" + csb.Port + " --user=" + Arg(csb.UserID)
                + " --single-transaction --routines=false --triggers=false"
                + " --result-file=\"" + outFile + "\" " + Arg(csb.Database);
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            psi.RedirectStandardError = true;
            psi.EnvironmentVariables["MYSQL_PWD"] = csb.Password;

            using (Process p = Process.Start(psi))
            {
                // stderr is drained before waiting; waiting first could deadlock once the child
                // fills the pipe buffer.
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit(600000);   // 10 min
                // A zero exit code alone is not trusted: a missing or empty result file is also
                // treated as failure, and the partial file is deleted.
                if (p.ExitCode != 0 || !File.Exists(outFile) || new FileInfo(outFile).Length == 0)
                {
                    try { File.Delete(outFile); } catch { }
                    throw new InvalidOperationException("Backup failed: " +
                        (err.Length > 0 ? err.Trim() : "dump tool exit " + p.ExitCode));
                }
            }
            return outFile;
        }

        // Quotes a single command-line value so it cannot add further arguments.
        private static string Arg(string value)
        {
            // Embedded double quotes are removed rather than escaped, so a value containing quotes
            // reaches the tool altered, for example a"b becomes "ab".
            return "\"" + (value ?? "").Replace("\"", "") + "\"";
        }

        // Restore a .sql dump file into the database referenced by connectionString.
        // progress (optional) receives a human-readable phase string.
        public static void Restore(string connectionString, string backupFile, Action<string> progress = null)
        {
            MySqlConnectionStringBuilder one = new MySqlConnectionStringBuilder(connectionString);
            one.AllowUserVariables = true;   // imports use @@vars
// The whole dump is read into memory at once, so memory use grows with the backup's size.
string sqlFile = File.ReadAllText(backupFile);
            using (MySqlConnection conn = new MySqlConnection(one.ConnectionString))
            {
                conn.Open();
                // Foreign-key checks are off so tables can be refilled in dump order. If a
                // statement throws, the closing SET is skipped, but the setting is per session and
                // ends when the connection is disposed.
                Exec(conn, "SET FOREIGN_KEY_CHECKS=0");
                int n = 0;
                foreach (string stmt in DatabaseBootstrap.SplitStatements(sqlFile))
                {
                    Exec(conn, stmt);   // exceptions propagate so the caller can show the row error
                    // Progress fires every 50 statements; a dump with fewer than 50 reports
                    // nothing.
                    if (++n % 50 == 0 && progress != null)
                        progress("Restoring... (" + n + ")");
                }
                Exec(conn, "SET FOREIGN_KEY_CHECKS=1");
            }
        }

        private static void Exec(MySqlConnection conn, string sql)
        {
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.CommandTimeout = 600;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
