/*
 * Supplies MySQL connections built from one static connection string, which is normalized to a
 * utf8mb4 character set when it is assigned. Each read of Connection opens a new connection and
 * applies session settings before handing it over, and the caller owns and disposes it, as the
 * data classes here do with using blocks. Test builds its own string from separate parts and
 * neither reads nor changes the stored one.
 */
using MySql.Data.MySqlClient;

namespace Dalritor.Data
{
    public class Database
    {
        /// <summary>
        /// Shared by the whole process and written only through the ConnectionString setter, so the
        /// stored value is always the output of Normalize.
        /// </summary>
        static string connectionString;

        /// <summary>
        /// Normalizes the supplied connection string before storing it. A missing
        /// character set, or a utf8 / utf8mb3 one, is upgraded to utf8mb4.
        /// </summary>
        static string Normalize(string value)
        {
            // Null, empty or whitespace input is stored as given, and Connection later treats it
            // as unset.
            if (string.IsNullOrWhiteSpace(value))
                return value;

            // If the builder throws while parsing, the catch below keeps the original text, so
            // assigning ConnectionString does not throw for a string the builder rejects.
            try
            {
                var builder = new MySqlConnectionStringBuilder(value);
                if (string.IsNullOrEmpty(builder.CharacterSet) ||
                    builder.CharacterSet.Equals("utf8", System.StringComparison.OrdinalIgnoreCase) ||
                    builder.CharacterSet.Equals("utf8mb3", System.StringComparison.OrdinalIgnoreCase))
                {
                    builder.CharacterSet = "utf8mb4";
                }
                // The builder writes the string back in its own format, so the stored text may
                // differ in key order and spelling from what was assigned, even when no character
                // set was changed.
                return builder.ToString();
            }
            catch
            {
                return value;
            }
        }

        /// <summary>
        /// Gets or sets connection string
        /// </summary>
        public static string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = Normalize(value); }
        }

        /// <summary>
        /// Gets new db connection
        /// </summary>
        public static MySqlConnection Connection
        {
            get
            {
                // Returns null instead of throwing when no connection string is set.
                if (string.IsNullOrWhiteSpace(ConnectionString))
                    return null;

                var conn = new MySqlConnection(ConnectionString);
                // The connection must be open before ConfigureSession runs, since the SET
                // statements need a live session; each read returns a fresh open connection.
                conn.Open();
                ConfigureSession(conn);
                return conn;
            }
        }

        /// <summary>
        /// Per-session defaults: relaxes sql_mode and sets the result-set
        /// character set to utf8mb4.
        /// </summary>
        static void ConfigureSession(MySqlConnection connection)
        {
            try
            {
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText =
                        "SET SESSION sql_mode = 'NO_ENGINE_SUBSTITUTION'; " +
                        "SET SESSION character_set_results = 'utf8mb4';";
                    cmd.ExecuteNonQuery();
                }
            }
            catch
            {
                /* best effort — the session still works without these settings */
            }
        }

        /// <summary>
        /// Tests a MySQL connection.
        /// </summary>
        public static bool Test(string server, string userid, string password, string database, out string error)
        {
            // Built separately from the stored ConnectionString and not passed through Normalize.
            var connectionString = new MySqlConnectionStringBuilder
            {
                Server = server,
                UserID = userid,
                Password = password,
                Database = database
            };

            error = "";

            try
            {
                using (var connection = new MySqlConnection(connectionString.ToString()))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "SHOW TABLES;";
                        // Running SHOW TABLES checks both the login and access to the named
                        // database; the rows are discarded.
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception becomes false with its message in error; on success error stays an
                // empty string.
                error = ex.Message;
                return false;
            }

            return true;
        }
    }
}
