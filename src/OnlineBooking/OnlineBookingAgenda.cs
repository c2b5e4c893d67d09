using System;
using MySql.Data.MySqlClient;

namespace Dalritor.OnlineBooking
{
    /// <summary>
    /// DB-helper voor de <c>appointments.online_bookable</c>-kolom. Opent en sluit zelf een
    /// eigen <see cref="MySqlConnection"/> via <see cref="Data.Database.Connection"/>.
    /// </summary>
    public static class OnlineBookingAgenda
    {
        /// <summary>
        /// True uitsluitend wanneer <c>online_bookable</c> op de afspraak precies 1 is.
        /// Fail-soft: False bij elke DB-fout of onbekend afspraak-id.
        /// </summary>
        public static bool TryGetOnlineBookable(int appointmentId)
        {
            // Any connection or query failure reads as "not bookable", so a publication step never
            // throws on a database problem.
            try
            {
                using MySqlConnection connection = Data.Database.Connection;
                using MySqlCommand command = connection.CreateCommand();
                command.CommandText = "SELECT `online_bookable` FROM `appointments` WHERE `id` = ?appointmentId";
                command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointmentId;
                object result = command.ExecuteScalar();
                // Missing row and NULL both yield false; only the value 1 counts as bookable.
                return result != null && result != DBNull.Value && Convert.ToInt32(result) == 1;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the publication flag fail-soft; errors are swallowed.
        /// </summary>
        public static void TrySetOnlineBookable(int appointmentId, bool value)
        {
            try
            {
                using MySqlConnection connection = Data.Database.Connection;
                using MySqlCommand command = connection.CreateCommand();
                // The type = 1 filter means rows of other appointment types are silently left
                // unchanged.
                command.CommandText =
                    "UPDATE `appointments` SET `online_bookable` = ?value WHERE `id` = ?appointmentId AND `type` = 1";
                // Stored as 0/1 to match the tinyint(1) column.
                command.Parameters.Add("?value", MySqlDbType.Int32).Value = value ? 1 : 0;
                command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointmentId;
                command.ExecuteNonQuery();
            }
            catch
            {
                // Fail-soft: een fout bij het zetten van de publicatie-vlag wordt genegeerd.
            }
        }
    }
}
