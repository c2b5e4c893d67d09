/*
 * Stores clinical findings per patient in one MySQL table, which EnsureSchema creates if it is
 * absent. Each method takes its own connection from Database.Connection and disposes it after a
 * single command, so no state is kept between calls. Reads map rows onto BodyFinding, and Update
 * either inserts or updates depending on whether the finding already has an Id.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using Dalritor.Data;

namespace Dalritor.Medical
{
    /// <summary>
    /// Reads and writes body findings. The chart calls EnsureSchema before its first load, so the
    /// table is made here, on first use, and not by the practice schema.
    /// </summary>
    public static class BodyFindingsStore
    {
        public static void EnsureSchema()
        {
            using (var con = Database.Connection)
            using (var cmd = con.CreateCommand())
            {
                // IF NOT EXISTS lets this run on every chart load without error; an existing table
                // is left untouched, columns included.
                cmd.CommandText =
                    "CREATE TABLE IF NOT EXISTS `body_findings` (" +
                    "`id` INT NOT NULL AUTO_INCREMENT, " +
                    "`patient_id` INT NOT NULL, " +
                    "`region_key` VARCHAR(64) NOT NULL DEFAULT '', " +
                    "`speciality_key` VARCHAR(64) NOT NULL DEFAULT '', " +
                    "`title` VARCHAR(255) NOT NULL DEFAULT '', " +
                    "`status` TINYINT NOT NULL DEFAULT 0, " +
                    "`severity` TINYINT NOT NULL DEFAULT 0, " +
                    "`provider_id` INT NOT NULL DEFAULT 0, " +
                    "`created_at` DATETIME NOT NULL, " +
                    "`resolved_at` DATETIME NULL, " +
                    "PRIMARY KEY (`id`), KEY `patient_id` (`patient_id`)" +
                    ") DEFAULT CHARSET=utf8mb4";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>All findings of the patient, oldest first.</summary>
        public static List<BodyFinding> ForPatient(int patientId)
        {
            var list = new List<BodyFinding>();
            using (var con = Database.Connection)
            using (var cmd = con.CreateCommand())
            {
                // Findings with equal created_at are ordered by id, which keeps them in insert
                // order.
                cmd.CommandText = "SELECT * FROM `body_findings` WHERE `patient_id` = ?patientId ORDER BY `created_at`, `id`";
                // The patient id is bound as a parameter rather than spliced into the SQL text.
                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                using (var dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // The string columns are NOT NULL, so direct casts hold; resolved_at is
                        // the only nullable column and becomes null on DBNull. The stored TINYINT
                        // values are cast to the enums without a range check.
                        list.Add(new BodyFinding
                        {
                            Id            = Convert.ToInt32(dr["id"]),
                            PatientId     = Convert.ToInt32(dr["patient_id"]),
                            RegionKey     = (string)dr["region_key"],
                            SpecialityKey = (string)dr["speciality_key"],
                            Title         = (string)dr["title"],
                            Status        = (FindingStatus)Convert.ToInt32(dr["status"]),
                            Severity      = (FindingSeverity)Convert.ToInt32(dr["severity"]),
                            ProviderId    = Convert.ToInt32(dr["provider_id"]),
                            CreatedAt     = (DateTime)dr["created_at"],
                            ResolvedAt    = dr["resolved_at"] is DBNull ? (DateTime?)null : (DateTime)dr["resolved_at"],
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>Writes the finding; a finding with Id 0 is new, is inserted and gets its Id.</summary>
        public static void Update(BodyFinding f)
        {
            using (var con = Database.Connection)
            using (var cmd = con.CreateCommand())
            {
                // Id 0 selects INSERT; any other Id updates that row and never changes patient_id
                // or created_at, so those two are fixed at insert.
                cmd.CommandText = f.Id == 0
                    ? "INSERT INTO `body_findings` (`patient_id`, `region_key`, `speciality_key`, `title`, `status`, `severity`, `provider_id`, `created_at`, `resolved_at`) " +
                      "VALUES (?patientId, ?regionKey, ?specialityKey, ?title, ?status, ?severity, ?providerId, ?createdAt, ?resolvedAt)"
                    : "UPDATE `body_findings` SET `region_key` = ?regionKey, `speciality_key` = ?specialityKey, `title` = ?title, `status` = ?status, " +
                      "`severity` = ?severity, `provider_id` = ?providerId, `resolved_at` = ?resolvedAt WHERE `id` = ?id";
                // Every parameter is added for both statements and unnamed ones go unused, so ?id
                // matters only to the update, and ?patientId and ?createdAt only to the insert.
                cmd.Parameters.Add("?id", MySqlDbType.Int32).Value = f.Id;
                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = f.PatientId;
                // Null strings are stored as "" to satisfy the NOT NULL columns.
                cmd.Parameters.Add("?regionKey", MySqlDbType.VarChar).Value = f.RegionKey ?? "";
                cmd.Parameters.Add("?specialityKey", MySqlDbType.VarChar).Value = f.SpecialityKey ?? "";
                cmd.Parameters.Add("?title", MySqlDbType.VarChar).Value = f.Title ?? "";
                cmd.Parameters.Add("?status", MySqlDbType.Int32).Value = (int)f.Status;
                cmd.Parameters.Add("?severity", MySqlDbType.Int32).Value = (int)f.Severity;
                cmd.Parameters.Add("?providerId", MySqlDbType.Int32).Value = f.ProviderId;
                cmd.Parameters.Add("?createdAt", MySqlDbType.DateTime).Value = f.CreatedAt;
                // Boxing to object lets ?? fall back to DBNull.Value, which writes SQL NULL for an
                // unresolved finding.
                cmd.Parameters.Add("?resolvedAt", MySqlDbType.DateTime).Value = (object)f.ResolvedAt ?? DBNull.Value;
                cmd.ExecuteNonQuery();
                // The new row's AUTO_INCREMENT value is written back, so a second Update on the
                // same object updates the row instead of inserting it again.
                if (f.Id == 0) f.Id = (int)cmd.LastInsertedId;
            }
        }

        public static void Delete(int id)
        {
            using (var con = Database.Connection)
            using (var cmd = con.CreateCommand())
            {
                // An id with no matching row deletes nothing.
                cmd.CommandText = "DELETE FROM `body_findings` WHERE `id` = ?id";
                cmd.Parameters.Add("?id", MySqlDbType.Int32).Value = id;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
