/*
 * Brings a database up to what online booking needs: two columns on appointments, a unique key on
 * online_ref, and one seed row each in patient_types and referrers. Every step first counts what
 * already exists and only then alters or inserts, so a run that stopped halfway can simply be
 * repeated. The unique key is added only after the online_ref column it covers. Errors are not
 * caught here and reach the caller.
 */
using System;
using MySql.Data.MySqlClient;

namespace Dalritor.OnlineBooking
{
    /// <summary>
    /// Idempotente schemamigratie voor online boeken. Elke stap is "ontbreekt er nog?
    /// → toevoegen", zodat elke ontbrekende kolom, index of seed-rij individueel wordt aangevuld
    /// en de migratie veilig herhaalbaar is.
    /// </summary>
    public static class OnlineBookingSchema
    {
        public static void EnsureSchema(MySqlConnection connection)
        {
            if (connection == null)
                throw new ArgumentNullException(nameof(connection));

            if (CountScalar(connection, OnlineBookingSchemaSql.CheckAppointmentsColumnSql("online_bookable")) == 0)
                Execute(connection, OnlineBookingSchemaSql.AddOnlineBookableColumnSql());

            if (CountScalar(connection, OnlineBookingSchemaSql.CheckAppointmentsColumnSql("online_ref")) == 0)
                Execute(connection, OnlineBookingSchemaSql.AddOnlineRefColumnSql());

            if (CountScalar(connection, OnlineBookingSchemaSql.CheckOnlineRefIndexSql()) == 0)
                Execute(connection, OnlineBookingSchemaSql.AddOnlineRefUniqueKeySql());

            EnsureSeed(
                connection,
                OnlineBookingSchemaSql.CheckPatientTypeSql(),
                OnlineBookingSchemaSql.InsertPatientTypeSql(),
                "?description",
                OnlineBookingSchemaSql.OnlinePatientTypeDescription);

            EnsureSeed(
                connection,
                OnlineBookingSchemaSql.CheckReferrerSql(),
                OnlineBookingSchemaSql.InsertReferrerSql(),
                "?name",
                OnlineBookingSchemaSql.OnlineReferrerName);
        }

        /// <summary>
        /// The same parameter and value are bound to both the check and the insert, so the check
        /// looks for exactly the text the insert would write. If one or more matching rows already
        /// exist, nothing is inserted.
        /// </summary>
        private static void EnsureSeed(MySqlConnection connection, string checkSql, string insertSql, string parameter, string value)
        {
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = checkSql;
                command.Parameters.Add(parameter, MySqlDbType.VarChar).Value = value;
                if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                    return;
            }

            using MySqlCommand insertCommand = connection.CreateCommand();
            insertCommand.CommandText = insertSql;
            insertCommand.Parameters.Add(parameter, MySqlDbType.VarChar).Value = value;
            insertCommand.ExecuteNonQuery();
        }

        private static int CountScalar(MySqlConnection connection, string sql)
        {
            using MySqlCommand command = connection.CreateCommand();
            command.CommandText = sql;
            // COUNT(*) comes back as a 64-bit number, which Convert.ToInt32 narrows. A null scalar
            // would also become 0.
            return Convert.ToInt32(command.ExecuteScalar());
        }

        private static void Execute(MySqlConnection connection, string sql)
        {
            using MySqlCommand command = connection.CreateCommand();
            command.CommandText = sql;
            command.ExecuteNonQuery();
        }
    }
}
