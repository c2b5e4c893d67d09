/*
 * Normalises names from a coverage check, writes results back to the patients table and loads the
 * patients to be checked. GetPatients picks patients by one of three criteria and maps each row
 * through ReadPatient. UpdatePatient writes one result for a given id, while UpdateBulk writes
 * many results and takes each patient id from the result itself. Both writers pass names through
 * the Format methods, take the first primary policy for uzovi and policy number, and store
 * BsnNotFound when a result has no BSN. ReadPatient turns that marker back into an unset Bsn. Each
 * method takes its own connection from Database.Connection and disposes it before returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dalritor.Modules.Vecozo.Dtos;
using MySql.Data.MySqlClient;
using Dalritor.Data;

namespace Dalritor.Modules.Vecozo
{
    internal static class CovHelper
    {
        /// <summary>
        /// Written to the ssn column instead of a missing BSN; it parses as an int, so ReadPatient
        /// has to compare against it explicitly to recognise it.
        /// </summary>
        private const string BsnNotFound = "999999999";

        /// <summary>
        /// Title-cases each hyphen-separated part on its own, e.g. " jansen - DE vries" becomes
        /// "Jansen-De vries": only the first letter of each part is upper-cased, and spaces inside
        /// a part are kept.
        /// </summary>
        public static string FormatLastName(string lastName)
        {
            if (string.IsNullOrEmpty(lastName))
            {
                return string.Empty;
            }

            var names = lastName.Split('-');
            for (var x = 0; x < names.Length; x++)
            {
                names[x] = names[x].Trim().ToLower();
                // Parts left empty after trimming, as in "a--b", stay empty, so the hyphens are
                // kept ("A--B").
                if (names[x].Length > 0)
                {
                    names[x] = char.ToUpper(names[x][0]) + names[x].Substring(1);
                }
            }

            return string.Join("-", names);
        }

        public static string FormatLastNamePrefix(string lastNamePrefix)
        {
            if (string.IsNullOrEmpty(lastNamePrefix))
            {
                return string.Empty;
            }

            // Only trimmed and lower-cased, e.g. "Van Der " becomes "van der".
            return lastNamePrefix.Trim().ToLower();
        }

        /// <summary>
        /// Keeps only letters, upper-cases them and puts a dot after each, e.g. " j. k " becomes
        /// "J.K."; input with no letters gives an empty string.
        /// </summary>
        public static string FormatInitials(string initials)
        {
            if (string.IsNullOrEmpty(initials))
            {
                return string.Empty;
            }

            initials = initials.Trim();

            var formatInitials = "";
            foreach (var c in initials.Where(char.IsLetter))
            {
                formatInitials += char.ToUpper(c);
                formatInitials += ".";
            }

            return formatInitials;
        }

        /// <summary>
        /// display_name is rebuilt from first_name if it is set, else from the new initials,
        /// followed by the prefix and last name. Example: empty first_name, initials "J.", prefix
        /// "van", last name "Berg" gives "J. van Berg"; with an empty prefix the inner TRIM turns "
        /// Berg" into "Berg". cov_check records when the check was stored.
        /// </summary>
        public static async Task UpdatePatient(int patientId, CovResult result)
        {
            using (var connection = Database.Connection)
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "UPDATE patients SET " +
                                          "`ssn` = IF(?bsn IS NULL, `ssn`, ?bsn), " +
                                          "`initials` = ?initials, " +
                                          "`last_name` = ?lastName, " +
                                          "`last_name_prefix` = ?lastNamePrefix, " +
                                          "`display_name` = TRIM(CONCAT(IF(`first_name` = '', ?initials, `first_name`), ' ', TRIM(CONCAT(?lastNamePrefix, ' ', ?lastName)))), " +
                                          "`gender` = ?gender, " +
                                          "`date_of_birth` = ?dateOfBirth, " +
                                          "`deceased` = ?deceased, " +
                                          "`uzovi` = ?uzovi, " +
                                          "`insurance_policy` = ?insurancePolicy, " +
                                          "`cov_check` = NOW() " +
                                          "WHERE `id` = ?id";

                    // Without a primary policy the patient is stored with uzovi 0 and an empty
                    // policy number.
                    var uzovi = 0;
                    var insurancePolicy = string.Empty;
                    var policy = result.Policies.FirstOrDefault(x => x.Type == CovInsurancePolicyType.Primary);
                    if (policy != null)
                    {
                        uzovi = policy.Uzovi;
                        insurancePolicy = policy.PolicyNumber;
                    }

                    command.Parameters.Add("?bsn", MySqlDbType.VarChar).Value = result.Bsn?.ToString() ?? BsnNotFound;
                    command.Parameters.Add("?initials", MySqlDbType.VarChar).Value = FormatInitials(result.Initials);
                    command.Parameters.Add("?lastName", MySqlDbType.VarChar).Value = FormatLastName(result.LastName);
                    command.Parameters.Add("?lastNamePrefix", MySqlDbType.VarChar).Value = FormatLastNamePrefix(result.LastNamePrefix);
                    command.Parameters.Add("?gender", MySqlDbType.Int32).Value = result.Gender;
                    command.Parameters.Add("?dateOfBirth", MySqlDbType.Date).Value = result.BirthDate;
                    command.Parameters.Add("?deceased", MySqlDbType.Bit).Value = result.Deceased;
                    command.Parameters.Add("?uzovi", MySqlDbType.Int32).Value = uzovi;
                    command.Parameters.Add("?insurancePolicy", MySqlDbType.VarChar).Value = insurancePolicy;
                    command.Parameters.Add("?id", MySqlDbType.Int32).Value = patientId;

                    // The row is chosen by patientId alone; nothing in result says which patient
                    // it belongs to.
                    await command.ExecuteNonQueryAsync();
                }
        }

        /// <summary>
        /// The parameters are created once and only their values change per result. Each result
        /// runs as its own statement, and the token is checked at each execute. No transaction is
        /// opened here, so rows already written before a cancellation or failure are not rolled
        /// back by this method.
        /// </summary>
        public static async Task UpdateBulk(IEnumerable<CovResult> results, CancellationToken cancellationToken)
        {
            using (var connection = Database.Connection)
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "UPDATE `patients` SET " +
                                          "`ssn` = ?ssn, " +
                                          "`initials` = ?initials, " +
                                          "`last_name_prefix` = ?lastNamePrefix, " +
                                          "`display_name` = TRIM(CONCAT(IF(`first_name` = '', ?initials, `first_name`), ' ', TRIM(CONCAT(?lastNamePrefix, ' ', ?lastName)))), " +
                                          "`last_name` = ?lastName, " +
                                          "`date_of_birth` = ?dateOfBirth, " +
                                          "`gender` = ?gender, " +
                                          "`deceased` = ?deceased, " +
                                          "`uzovi` = ?uzovi, " +
                                          "`insurance_policy` = ?insurancePolicy, " +
                                          "`cov_check` = NOW() " +
                                          "WHERE `id` = ?id";

                    var paramSsn = command.Parameters.Add("?ssn", MySqlDbType.VarChar);
                    var paramInitials = command.Parameters.Add("?initials", MySqlDbType.VarChar);
                    var paramLastNamePrefix = command.Parameters.Add("?lastNamePrefix", MySqlDbType.VarChar);
                    var paramLastName = command.Parameters.Add("?lastName", MySqlDbType.VarChar);
                    var paramBirthDate = command.Parameters.Add("?dateOfBirth", MySqlDbType.Date);
                    var paramGender = command.Parameters.Add("?gender", MySqlDbType.Int32);
                    var paramDeceased = command.Parameters.Add("?deceased", MySqlDbType.Bit);
                    var paramUzovi = command.Parameters.Add("?uzovi", MySqlDbType.Int32);
                    var paramInsurancePolicy = command.Parameters.Add("?insurancePolicy", MySqlDbType.VarChar);
                    var paramId = command.Parameters.Add("?id", MySqlDbType.Int32);

                    foreach (var r in results)
                    {
                        paramSsn.Value = r.Bsn?.ToString() ?? BsnNotFound;
                        paramInitials.Value = FormatInitials(r.Initials);
                        paramLastNamePrefix.Value = FormatLastNamePrefix(r.LastNamePrefix);
                        paramLastName.Value = FormatLastName(r.LastName);
                        paramBirthDate.Value = r.BirthDate;
                        paramGender.Value = r.Gender;
                        paramDeceased.Value = r.Deceased;
                        // Reset on every pass so a primary policy from the previous result is not
                        // carried over to a result that has none.
                        paramUzovi.Value = 0;
                        paramInsurancePolicy.Value = string.Empty;
                        paramId.Value = r.PatientId;

                        var policy = r.Policies.FirstOrDefault(x => x.Type == CovInsurancePolicyType.Primary);
                        if (policy != null)
                        {
                            paramUzovi.Value = policy.Uzovi;
                            paramInsurancePolicy.Value = policy.PolicyNumber;
                        }

                        await command.ExecuteNonQueryAsync(cancellationToken);
                    }
                }
        }

        /// <summary>
        /// Reads every matching row into a list before the connection is disposed. date is only
        /// used for AppointmentDate.
        /// </summary>
        public static async Task<List<CovPatient>> GetPatients(CovBulkSearchMethod searchMethod, DateTime? date, CancellationToken cancellationToken)
        {
            var results = new List<CovPatient>();

            using (var connection = Database.Connection)
                using (var command = connection.CreateCommand())
                {
                    switch (searchMethod)
                    {
                    case CovBulkSearchMethod.Active:
                        command.CommandText = "SELECT * FROM `patients` WHERE `active` = 1";
                        break;
                    case CovBulkSearchMethod.Procedures:
                        // GROUP BY gives one row per patient even when a patient has several
                        // procedures with status 1.
                        command.CommandText = "SELECT p.* FROM `patient_procedures` pp JOIN patients p ON p.`id` = pp.`patient_id` WHERE pp.`status` = 1 GROUP BY pp.`patient_id`";
                        break;
                    case CovBulkSearchMethod.AppointmentDate:
                        // GROUP BY gives one row per patient when a patient has several
                        // appointments on that date.
                        command.CommandText = "SELECT p.* FROM `appointments` appt JOIN `patients` p ON p.`id` = appt.`patient_id` wHERE appt.`date` = ?date GROUP BY appt.`patient_id`";
                        command.Parameters.Add("?date", MySqlDbType.Date).Value = date;
                        break;
                    }

                    using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                    {
                        while (await reader.ReadAsync(cancellationToken))
                        {
                            results.Add(ReadPatient(reader));
                        }
                    }
                }

            return results;
        }

        /// <summary>
        /// Columns are read by name and cast straight to their CLR types, so each column must come
        /// back from the provider as exactly that type.
        /// </summary>
        private static CovPatient ReadPatient(IDataRecord record)
        {
            var patient = new CovPatient
            {
                Id = (int)record["id"],
                Initials = (string)record["initials"],
                LastNamePrefix = (string)record["last_name_prefix"],
                LastName = (string)record["last_name"],
                BirthDate = (DateTime)record["date_of_birth"],
                Gender = (int)record["gender"],
                InsurancePolicy = (string)record["insurance_policy"],
                Deceased = (bool)record["deceased"],
                PostalCode = (string)record["postal_code"],
                HouseNumber = (string)record["house_number"],
                HouseNumberExt = (string)record["house_number_extra"]
            };

            // The ssn column is text; a value that is not a whole number, the not-found marker
            // or an empty string leaves Bsn unset.
            var hasBsn = int.TryParse((string)record["ssn"], out var bsn) && (string)record["ssn"] != BsnNotFound;
            // When the check fails, Bsn keeps the default value CovPatient gives it.
            if (hasBsn)
            {
                patient.Bsn = bsn;
            }

            return patient;
        }
    }
}
