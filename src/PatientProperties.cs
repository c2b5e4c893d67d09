/*
 * Reads and writes per-patient key/value settings in the patient_properties table. Each call opens
 * its own connection from Database.Connection and disposes it when done. Integer and boolean
 * values are stored as their ToString text and converted back on read, and each typed getter falls
 * back to its optional argument when no row exists.
 */
using System;
using MySql.Data.MySqlClient;
using Dalritor.Data;

namespace Dalritor
{
	public partial class DialogPatient
	{
		private static class PatientProperties
		{
			public static void Set(int patientId, string key, string value)
			{
				using (MySqlConnection connection = Database.Connection)
				using (MySqlCommand command = connection.CreateCommand())
				{
					// When the insert hits an existing unique key, the value column is overwritten
					// instead, so calling Set again replaces the earlier value.
					command.CommandText = "INSERT INTO `patient_properties` (`patient_id`, `key`, `value`) VALUES (?patientId, ?key, ?value) ON DUPLICATE KEY UPDATE `value` = ?value";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					command.Parameters.Add("?key", MySqlDbType.VarChar).Value = key;
					command.Parameters.Add("?value", MySqlDbType.Text).Value = value;
					command.ExecuteNonQuery();
				}
			}

			public static void Set(int patientId, string key, int value)
			{
				Set(patientId, key, value.ToString());
			}

			public static void Set(int patientId, string key, bool value)
			{
				// bool.ToString writes True or False, text that Convert.ToBoolean in GetBoolean
				// parses back.
				Set(patientId, key, value.ToString());
			}

			private static object Get(int patientId, string key)
			{
				using (MySqlConnection connection = Database.Connection)
				using (MySqlCommand command = connection.CreateCommand())
				{
					command.CommandText = "SELECT `value` FROM `patient_properties` WHERE `patient_id` = ?patientId AND `key` = ?key";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					command.Parameters.Add("?key", MySqlDbType.VarChar).Value = key;
					// ExecuteScalar returns null when no row matches, which each getter treats as
					// a missing key.
					return command.ExecuteScalar();
				}
			}

			public static string GetString(int patientId, string key, string value = "")
			{
				object val = Get(patientId, key);
				return val == null ? value : (string)val;
			}

			public static int GetInt32(int patientId, string key, int value = 0)
			{
				object val = Get(patientId, key);
				return val == null ? value : Convert.ToInt32(val);
			}

			public static bool GetBoolean(int patientId, string key, bool value = false)
			{
				object val = Get(patientId, key);
				return val == null ? value : Convert.ToBoolean(val);
			}
		}
	}
}
