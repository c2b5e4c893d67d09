/*
 * Provisions a new practice database on a MariaDB server. CreateLocalPractice connects without a
 * default database and refuses a name that already exists. It then creates and selects the
 * database, runs the embedded schema script and the seeders with foreign-key checks off, and
 * inserts an administrator group, the first administrator user, an appointment book and an
 * optional demo patient. All of this runs on one connection, so LAST_INSERT_ID and LastInsertedId
 * refer to the rows just written. SplitStatements cuts a script into single statements while
 * respecting quotes, and BackupService.Restore reuses it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using MySql.Data.MySqlClient;
using Dalritor.Medical;

namespace Dalritor
{
    // Builds the practice schema on a MariaDB server at install time. The
    // schema is packaged as an embedded SQL script.
    public static class DatabaseBootstrap
    {
        // Builds the live connection string from the installer's fields.
        public static string BuildConnectionString(string server, uint port,
            string user, string password, string database)
        {
            MySqlConnectionStringBuilder csb = new MySqlConnectionStringBuilder();
            csb.Server = server; csb.Port = port; csb.UserID = user; csb.Password = password;
            // utf8mb4 here matches the character set given to CREATE DATABASE, so the app's
            // connection and the stored data use the same encoding.
            csb.Database = database; csb.CharacterSet = "utf8mb4";
            return csb.ConnectionString;
        }

        // Create the database, the schema + catalog, and the first
        // administrator account. Returns the connection string the app must use.
        public static string CreateLocalPractice(string server, uint port, string serverUser,
            string serverPassword, string database, string adminName, string adminUsername,
            string adminPassword, Action<string> progress = null, bool includeDemoPatient = false)
        {
            MySqlConnectionStringBuilder server2 = new MySqlConnectionStringBuilder();
            server2.Server = server; server2.Port = port; server2.UserID = serverUser;
            server2.Password = serverPassword; server2.CharacterSet = "utf8mb4";
            server2.AllowUserVariables = true;   // imports set @@vars
// This string names no Database, so the connection opens at server level; the target database does
// not exist yet and is created and selected below.
string serverConn = server2.ConnectionString;

            Report(progress, "Connecting to the database server...");
            using (MySqlConnection conn = new MySqlConnection(serverConn))
            {
                conn.Open();
                using (MySqlCommand q = conn.CreateCommand())
                {
                    // A non-zero count aborts the install before anything is created, so an
                    // existing database of that name is never modified.
                    q.CommandText = "SELECT COUNT(*) FROM information_schema.schemata WHERE schema_name = ?name";
                    q.Parameters.Add("?name", MySqlDbType.VarChar).Value = database;
                    if (Convert.ToInt32(q.ExecuteScalar()) > 0)
                        throw new BootstrapException("A database named '" + database + "' already exists on this server. " +
                            "Choose a different practice database name, or connect to the existing database instead.");
                }
                Report(progress, "Creating the practice database...");
                // Backticks are stripped so the name cannot close the quoted identifier; for
                // example my`db becomes mydb.
                Execute(conn, "CREATE DATABASE `" + database.Replace("`", "") +
                    "` CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci");
                // USE makes every later unqualified statement on this connection, including the
                // script and the seeders, target the new database.
                Execute(conn, "USE `" + database.Replace("`", "") + "`");

                Report(progress, "Creating tables...");
                // FOREIGN_KEY_CHECKS is a session setting, so it holds for this connection only,
                // and tables and seed rows can be created in any order until it is switched back
                // on.
                Execute(conn, "SET FOREIGN_KEY_CHECKS=0");
                RunScript(conn, "practice-schema.sql", progress, "Creating tables");
                // The global connection string is set to the new database before
                // FreshInstallSeed.RunNewPractice, which receives no connection of its own.
                Data.Database.ConnectionString = BuildConnectionString(server, port, serverUser, serverPassword, database);
                FreshInstallSeed.RunNewPractice();
                MedicalCatalogSeed.Bootstrap(conn, s => Report(progress, s));
                Execute(conn, "SET FOREIGN_KEY_CHECKS=1");

                Report(progress, "Creating your administrator account...");
                long userId;
                using (MySqlCommand group = conn.CreateCommand())
                {
                    group.CommandText = "INSERT INTO `user_groups` (`description`, `deleted`) VALUES ('Administrators', 0)";
                    group.ExecuteNonQuery();
                }
                using (MySqlCommand user = conn.CreateCommand())
                {
                    // LAST_INSERT_ID() returns the id of the user_groups row inserted just above
                    // on this same connection, so the two inserts must stay adjacent and on one
                    // connection.
                    user.CommandText = "INSERT INTO `users` (`user_group_id`, `name`, `username`, `password`, `code`, `specialization`, `phone`, `email`, `address`, `provider`, `administrator`, `active`, `deleted`) VALUES (LAST_INSERT_ID(), ?name, ?username, ?password, '', '', '', '', '', 1, 1, 1, 0)";
                    user.Parameters.Add("?name", MySqlDbType.VarChar).Value = adminName;
                    user.Parameters.Add("?username", MySqlDbType.VarChar).Value = adminUsername;
                    user.Parameters.Add("?password", MySqlDbType.VarChar).Value = PasswordHasher.Hash(adminPassword);
                    user.ExecuteNonQuery();
                    // userId is the new administrator's id and becomes the owner of the
                    // appointment book and of the demo patient.
                    userId = user.LastInsertedId;
                }
                Report(progress, "Creating the agenda...");
                using (MySqlCommand book = conn.CreateCommand())
                {
                    // time_scale is written as 15 and active and visible as 1, so the
                    // administrator's book is usable straight away.
                    book.CommandText = "INSERT INTO `appointment_books` (`user_id`, `name`, `active`, `time_scale`, `visible`) VALUES (?userId, ?name, 1, 15, 1)";
                    book.Parameters.Add("?userId", MySqlDbType.Int32).Value = userId;
                    book.Parameters.Add("?name", MySqlDbType.VarChar).Value = adminName;
                    book.ExecuteNonQuery();
                }
                if (includeDemoPatient)
                {
                    Report(progress, "Adding the demo patient...");
                    CreateDemoPatient(conn, userId);
                }
            }
            Report(progress, "Done — the practice is ready.");
            // The returned string includes the database name, unlike serverConn, and has no
            // AllowUserVariables.
            return BuildConnectionString(server, port, serverUser, serverPassword, database);
        }

        // Opt-in only (off by default): a single example patient for practitioners
        // who want to explore the app. Safe to delete.
        private static void CreateDemoPatient(MySqlConnection conn, long userId)
        {
            // ExecuteScalar yields null when the query returns no row, and Lookup maps that to 0,
            // which the checks below treat as missing.
            Func<string, long> Lookup = (sql) =>
            {
                using (MySqlCommand q = conn.CreateCommand())
                {
                    q.CommandText = sql;
                    object v = q.ExecuteScalar();
                    return v == null ? 0L : Convert.ToInt64(v);
                }
            };
            long typeId = Lookup("SELECT `id` FROM `patient_types` ORDER BY `id` LIMIT 1");
            long referrerId = Lookup("SELECT `id` FROM `referrers` ORDER BY `id` LIMIT 1");
            long countryId = Lookup("SELECT `id` FROM `countries` WHERE `code` = 'NL' LIMIT 1");
            // If no country has the code NL, the lowest-id country is used instead.
            if (countryId == 0) countryId = Lookup("SELECT `id` FROM `countries` ORDER BY `id` LIMIT 1");
            // If any lookup table is empty, the demo patient is skipped without an error, so setup
            // still completes.
            if (typeId == 0 || referrerId == 0 || countryId == 0) return; // no catalog seeded

            using (MySqlCommand p = conn.CreateCommand())
            {
                p.CommandText = "INSERT INTO `patients` (`patient_type_id`, `user_id`, `country_id`, `referrer_id`, `ssn`, `first_name`, `last_name`, `last_name_prefix`, `initials`, `display_name`, `gender`, `date_of_birth`, `remarks`, `notes`) VALUES (?patientTypeId, ?userId, ?countryId, ?referrerId, '', 'Demo', 'Patient', '', 'D', 'Demo Patient', 1, ?dateOfBirth, ?remarks, '')";
                p.Parameters.Add("?patientTypeId", MySqlDbType.Int64).Value = typeId;
                p.Parameters.Add("?userId", MySqlDbType.Int64).Value = userId;
                p.Parameters.Add("?countryId", MySqlDbType.Int64).Value = countryId;
                p.Parameters.Add("?referrerId", MySqlDbType.Int64).Value = referrerId;
                p.Parameters.Add("?dateOfBirth", MySqlDbType.Date).Value = new DateTime(1990, 1, 1);
                p.Parameters.Add("?remarks", MySqlDbType.Text).Value = "Example patient created during setup - safe to delete.";
                p.ExecuteNonQuery();
            }
        }

        private static void Report(Action<string> progress, string message)
        {
            if (progress != null)
                progress(message);
        }

        private static void Execute(MySqlConnection conn, string sql)
        {
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                // The timeout is 120 seconds per statement, not for the whole script.
                cmd.CommandTimeout = 120;
                cmd.ExecuteNonQuery();
            }
        }

        private static void RunScript(MySqlConnection conn, string resourceName,
            Action<string> progress, string phase)
        {
            string script = ReadEmbedded(resourceName);
            int n = 0;
            foreach (string stmt in SplitStatements(script))
            {
                Execute(conn, stmt);
                n++;
                // Progress is reported every 25 statements; a 60-statement script reports at 25
                // and 50 but not at its end.
                if (n % 25 == 0) Report(progress, phase + "... (" + n + ")");
            }
        }

        // ----------------------------------------------------------------

        // Statement splitter for SQL scripts. Must HONOUR QUOTES: a ';' inside
        // a quoted string or identifier does not end the statement.
        internal static IEnumerable<string> SplitStatements(string script)
        {
            var current = new StringBuilder();
            bool inSingle = false, inDouble = false, inBacktick = false;
            for (int i = 0; i < script.Length; i++)
            {
                char c = script[i];
                if (inSingle)
                {
                    // A backslash and the character after it are copied together, so in 'it\'s;'
                    // the escaped quote does not end the string and the semicolon stays inside it.
                    if (c == '\\' && i + 1 < script.Length) { current.Append(c); current.Append(script[++i]); continue; }
                    if (c == '\'') inSingle = false;
                }
                else if (inDouble)
                {
                    if (c == '\\' && i + 1 < script.Length) { current.Append(c); current.Append(script[++i]); continue; }
                    if (c == '"') inDouble = false;
                }
                else if (inBacktick)
                {
                    // Backtick identifiers have no escape handling here; the next backtick always
                    // ends them.
                    if (c == '`') inBacktick = false;
                }
                else
                {
                    // A doubled quote such as 'a''b' closes and then reopens the string, so it is
                    // still treated as quoted text.
                    if (c == '\'') inSingle = true;
                    else if (c == '"') inDouble = true;
                    else if (c == '`') inBacktick = true;
                    else if (c == ';')
                    {
                        // The semicolon itself is never appended; the text is trimmed, and empty
                        // pieces such as those from ';;' are dropped.
                        string stmt = current.ToString().Trim();
                        current.Clear();
                        if (stmt.Length > 0) yield return stmt;
                        continue;
                    }
                }
                current.Append(c);
            }
            // A final statement that has no closing semicolon is still returned.
            string last = current.ToString().Trim();
            if (last.Length > 0) yield return last;
        }

        // Reads an embedded script (UTF-8) into an in-memory string.
        private static string ReadEmbedded(string name)
        {
            Assembly asm = typeof(DatabaseBootstrap).Assembly;
            foreach (string res in asm.GetManifestResourceNames())
            {
                // The match is a case-insensitive suffix test, since manifest names carry a prefix
                // before the file name; the first matching resource wins.
                if (res.EndsWith(name, StringComparison.OrdinalIgnoreCase))
                {
                    using (Stream s = asm.GetManifestResourceStream(res))
                    using (StreamReader r = new StreamReader(s, Encoding.UTF8))
                        return r.ReadToEnd();
                }
            }
            throw new BootstrapException("Embedded provisioning script '" + name + "' is missing from this build.");
        }

        /// <summary>
        /// Raised for conditions the installer can show to the user as they are: an existing
        /// database name or a missing embedded script.
        /// </summary>
        public class BootstrapException : Exception
        {
            public BootstrapException(string message) : base(message) { }
        }
    }
}
