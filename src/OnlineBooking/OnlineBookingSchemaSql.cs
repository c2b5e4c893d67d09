/*
 * Builds the migration SQL as plain strings: column and index checks against information_schema,
 * and placeholders for the seed values.
 */
namespace Dalritor.OnlineBooking
{
    /// <summary>
    /// SQL-tekstbouwers voor <see cref="OnlineBookingSchema"/>, vrij van MySql.Data-runtime-
    /// afhankelijkheid.
    /// </summary>
    public static class OnlineBookingSchemaSql
    {
        /// <summary>
        /// DeclarationGate compares a patient's trimmed type description to this exact text, and
        /// EnsureSeed checks for it before inserting. If it changes, rows seeded with the old text
        /// no longer match.
        /// </summary>
        public const string OnlinePatientTypeDescription = "Online — dossier onvolledig";
        public const string OnlineReferrerName = "Online";

        public static string CheckAppointmentsColumnSql(string column)
        {
            // The column name goes into a quoted literal after backslashes and single quotes are
            // doubled, so a'b becomes 'a''b'.
            return
                "SELECT COUNT(*) FROM information_schema.COLUMNS " +
                "WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'appointments' AND COLUMN_NAME = '" +
                (column ?? "").Replace("\\", "\\\\").Replace("'", "''") + "'";
        }

        /// <summary>
        /// Default 0: alleen expliciet gekozen dagdelen worden online boekbaar.
        /// </summary>
        public static string AddOnlineBookableColumnSql()
        {
            return "ALTER TABLE `appointments` ADD COLUMN `online_bookable` tinyint(1) NOT NULL DEFAULT 0";
        }

        public static string AddOnlineRefColumnSql()
        {
            return "ALTER TABLE `appointments` ADD COLUMN `online_ref` varchar(64) DEFAULT NULL";
        }

        public static string CheckOnlineRefIndexSql()
        {
            // 'online_ref' is the key name that AddOnlineRefUniqueKeySql creates.
            return
                "SELECT COUNT(*) FROM information_schema.STATISTICS " +
                "WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'appointments' AND INDEX_NAME = 'online_ref'";
        }

        public static string AddOnlineRefUniqueKeySql()
        {
            return "ALTER TABLE `appointments` ADD UNIQUE KEY `online_ref` (`online_ref`)";
        }

        public static string CheckPatientTypeSql()
        {
            return "SELECT COUNT(*) FROM `patient_types` WHERE `description` = ?description";
        }

        public static string InsertPatientTypeSql()
        {
            return "INSERT INTO `patient_types` (`description`, `default`) VALUES (?description, 0)";
        }

        public static string CheckReferrerSql()
        {
            return "SELECT COUNT(*) FROM `referrers` WHERE `name` = ?name";
        }

        public static string InsertReferrerSql()
        {
            return "INSERT INTO `referrers` (`name`, `active`) VALUES (?name, 1)";
        }
    }
}
