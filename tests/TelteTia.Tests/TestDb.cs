using System;
using MySql.Data.MySqlClient;
using Dalritor;
using Dalritor.Data;

// Data.Database holds one connection string for the whole process, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TelteTia.Tests
{
    /// <summary>
    /// A fresh, uniquely named practice database on the local MariaDB server, made the way the
    /// program makes one (DatabaseBootstrap.CreateLocalPractice: schema, seeds, administrator,
    /// first appointment book). Data.Database points at it; Dispose drops it.
    /// Server account: teltetia/teltetia, or TELTETIA_TEST_USER / TELTETIA_TEST_PASSWORD.
    /// </summary>
    public sealed class TestDb : IDisposable
    {
        public const string AdminUsername = "admin";
        public const string AdminPassword = "test-admin";

        public static readonly string ServerUser = Environment.GetEnvironmentVariable("TELTETIA_TEST_USER") ?? "teltetia";
        public static readonly string ServerPassword = Environment.GetEnvironmentVariable("TELTETIA_TEST_PASSWORD") ?? "teltetia";

        public string Name { get; } = "teltetia_test_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        public string ConnectionString { get; }

        static TestDb()
        {
            // Forms made by a test are never shown, so nothing pumps their message loop: async work
            // resumes on the thread pool instead of being posted to a form's thread.
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
        }

        public TestDb()
        {
            ConnectionString = DatabaseBootstrap.CreateLocalPractice("127.0.0.1", 3306, ServerUser, ServerPassword,
                Name, "Test Admin", AdminUsername, AdminPassword);
            Database.ConnectionString = ConnectionString;
            // The program caches patients by id for the whole process; ids start again in each test database.
            typeof(Dalritor.Data.Dental.Patient).GetField("cache", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .SetValue(null, new DBCache<Dalritor.Data.Dental.Patient>());
        }

        /// <summary>Runs one statement on the test database and returns the first value.</summary>
        public object Scalar(string sql, params object[] args)
        {
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < args.Length; i++)
                    command.Parameters.AddWithValue("?p" + i, args[i]);
                return command.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            // Each test database has its own connection pool; closing them keeps the server's connection count low.
            MySqlConnection.ClearAllPools();
            using (var connection = new MySqlConnection(DatabaseBootstrap.BuildConnectionString("127.0.0.1", 3306, ServerUser, ServerPassword, "")))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = "DROP DATABASE IF EXISTS `" + Name + "`";
                command.ExecuteNonQuery();
            }
        }
    }
}
