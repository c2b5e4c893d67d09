/*
 * Turns patient procedures picked for claiming into MZ301 claims, one claim per treating user.
 * MZ301ClaimBuilder splits each patient's procedures by the procedure's UserId and routes each
 * group to that user's MZ301Claim. Build then saves every claim to the database and, if any claim
 * exists, asks for a folder and writes each claim's MZ301 file there. A claim's Save inserts the
 * claim row and then writes the header, the patient records and the procedure records through one
 * MZ301FileWriter. Its database changes run inside one transaction, and the finished file text is
 * stored at the end. SaveMZ301 only writes that accumulated text, so it depends on Save having run
 * first.
 */
using MySql.Data.MySqlClient;
using Dalritor;
using Dalritor.Data;
using Dalritor.MZ301;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Dalritor.Plugins.MZ301
{
    /// <summary>
    /// Holds one user's procedures, grouped by patient, and saves them once as a claim row, its
    /// ledger and line rows, and an MZ301 document built in memory.
    /// </summary>
    public class MZ301Claim
    {
        /// <summary>
        /// Captured once at construction, so the FileName stored by Save matches the name SaveMZ301
        /// later writes to disk.
        /// </summary>
        private readonly DateTime timeStamp = DateTime.Now;
        /// <summary>
        /// Accumulates the whole MZ301 document across Save's calls, from header through footer;
        /// its Content is read at the end of Save and by SaveMZ301.
        /// </summary>
        private MZ301FileWriter mz301FileWriter = new MZ301FileWriter();
        /// <summary>
        /// Keyed by patient id; lists grow across repeated Add calls for the same patient.
        /// </summary>
        private Dictionary<int, List<ClaimPatientProcedure>> claimPatientProceduresPerPatient = new Dictionary<int, List<ClaimPatientProcedure>>();
        /// <summary>
        /// Set only after a successful commit, so a second Save returns false instead of inserting
        /// another claim and appending to the same writer.
        /// </summary>
        private bool saved = false;

        /// <summary>
        /// Zero until Save reads the auto-increment id of the inserted claims row.
        /// </summary>
        public int Id { get; private set; }
        private int UserId { get; }
        /// <summary>
        /// The timestamp is formatted as yyyyMMdd_HHmm and the user id is padded to four digits, so
        /// user 7 gives "-0007.asc" at the end of the name.
        /// </summary>
        private string FileName => "MZ301-" + timeStamp.ToString("yyyyMMdd_HHmm") + "-" + UserId.ToString("D4") + ".asc";

        public MZ301Claim(int userId)
        {
            UserId = userId;
        }

        /// <summary>
        /// Procedures for a patient id already present are appended to its existing list;
        /// duplicates are not filtered, so adding the same procedure twice counts it twice in the
        /// totals.
        /// </summary>
        public void Add(ClaimPatient claimPatient, ClaimPatientProcedure[] claimPatientProcedures)
        {
            if (!claimPatientProceduresPerPatient.TryGetValue(claimPatient.Id, out var claimPatientProceduresForPatient))
            {
                claimPatientProceduresForPatient = new List<ClaimPatientProcedure>();
                claimPatientProceduresPerPatient.Add(claimPatient.Id, claimPatientProceduresForPatient);
            }
            claimPatientProceduresForPatient.AddRange(claimPatientProcedures);
        }

        public string GetRecipientName()
        {
            return Preferences.GetString("plugins.mz301.recipient", "Servicebureau");
        }

        public string GetAgbCodeForRecipient()
        {
            return Preferences.GetString("plugins.mz301.agbcode", "00000000");
        }

        /// <summary>
        /// Returns an empty string when no user row matches or the code is NULL, because the `as
        /// string` cast yields null and the ?? operator replaces it.
        /// </summary>
        private string GetAgbCodeForUser(int userId)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = @"SELECT `code` FROM `users` WHERE `id` = ?id";
                    command.Parameters.Add("?id", MySqlDbType.Int32).Value = userId;
                    return command.ExecuteScalar() as string ?? "";
                }
            }
        }

        private string GetAgbCode()
        {
            return Preferences.GetString("clinic.code", "000000000");
        }

        /// <summary>
        /// Writes nothing when no patient row matches; the inner join also drops patients whose
        /// country_id has no country. All columns are cast directly, so a NULL in any of them would
        /// throw InvalidCastException.
        /// </summary>
        private void WritePatient(MySqlConnection connection, int patientId)
        {
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = @"SELECT p.`id`, p.`ssn`, p.`date_of_birth`, p.`gender`, p.`uzovi`, c.`code`, p.`insurance_policy`, p.`last_name`, p.`last_name_prefix`, p.`initials`, p.`street`, p.`house_number`, p.`house_number_extra`, p.`postal_code`, p.`city`, p.`email`, p.`deceased` FROM `patients` p JOIN `countries` c ON c.`id` = p.`country_id` WHERE p.`id` = ?patientId";
                command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;

                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // The patient id is zero-padded to nine digits, so id 42 gives
                        // "SL000000042"; PadLeft never truncates, so longer ids produce longer
                        // numbers. The same value fills both clientKenmerk and volgnummer.
                        string clientNo = "SL" + ((int)reader["id"]).ToString().PadLeft(9, '0');
                        string ssn = (string)reader["ssn"];
                        // The plugins.mz301.bsn preference defaults to true; when it is false, the
                        // stored ssn is replaced by a fixed nine-digit string. The same rule is
                        // repeated for procedure records.
                        if (!Preferences.GetBool("plugins.mz301.bsn", true))
                        {
                            ssn = "999999999";
                        }

                        mz301FileWriter.WritePatient(
                            clientKenmerk: clientNo,
                            volgnummer: clientNo,
                            BSN: ssn,
                            geboortedatum: (DateTime)reader["date_of_birth"],
                            geslacht: (int)reader["gender"],
                            UZOVI: (int)reader["uzovi"],
                            landCode: (string)reader["code"],
                            verzekerdenKnummer: (string)reader["insurance_policy"],
                            achternaam: (string)reader["last_name"],
                            tussenvoegsel: (string)reader["last_name_prefix"],
                            voorletter: (string)reader["initials"],
                            adres: (string)reader["street"],
                            adresnummer: (string)reader["house_number"],
                            adresnummerToevoeging: (string)reader["house_number_extra"],
                            postcode: (string)reader["postal_code"],
                            woonplaats: (string)reader["city"],
                            emailadres: (string)reader["email"],
                            overleden: (bool)reader["deceased"],
                            prive: true
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Writes one procedure record, plus an optional comment record, for a patient procedure.
        /// The query joins patient, user and procedure, and the performer's AGB code comes from the
        /// user who performed the procedure.
        /// </summary>
        private void WritePatientProcedure(MySqlConnection connection, ClaimPatientProcedure claimPatientProcedure)
        {
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = @"SELECT pp.`id`, p.`ssn`, p.`uzovi`, p.`insurance_policy`, pp.`authorization_number`, pp.`date_performed`, pp.`special_care`, pr.`code`, pp.`jaw`, pp.`element`, pp.`surfaces`, u.`code` AS `agb_code`, pp.`price`, pp.`quantity`, pp.`invoice_description`, (pp.`price_material` + pp.`price_technical`) AS `extra` FROM `patient_procedures` pp JOIN `patients` p ON p.`id` = pp.`patient_id` JOIN `users` u ON u.`id` = pp.`user_id` JOIN `procedures` pr ON pr.`id` = pp.`procedure_id` WHERE pp.`id` = ?patientProcedureId";
                command.Parameters.Add("?patientProcedureId", MySqlDbType.Int32).Value = claimPatientProcedure.Id;

                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // Procedures without a date_performed produce no record at all, although
                        // Save still marks them claimed and adds a claim line for them.
                        if (reader["date_performed"] != DBNull.Value)
                        {
                            // Element is optional, so a NULL element becomes an empty string
                            // rather than a number.
                            string element = "";
                            if (reader["element"] != DBNull.Value)
                            {
                                element = ((int)reader["element"]).ToString();
                            }

                            string ssn = (string)reader["ssn"];
                            if (!Preferences.GetBool("plugins.mz301.bsn", true))
                            {
                                ssn = "999999999";
                            }

                            // In SQL, extra is the sum of price_material and price_technical; if
                            // either is NULL the sum is NULL and the decimal cast throws.
                            mz301FileWriter.WritePrestatie(
                                BSN: ssn,
                                UZOVI: (int)reader["uzovi"],
                                verzekerdenKnummer: (string)reader["insurance_policy"],
                                autorisatieNummer: (string)reader["authorization_number"],
                                datumUitvoering: (DateTime)reader["date_performed"],
                                bijzondereZorg: (string)reader["special_care"],
                                verrichtingscode: (string)reader["code"],
                                gebit: (int)reader["jaw"],
                                element: element,
                                tandvlakken: (string)reader["surfaces"],
                                agbCodeUitvoerder: (string)reader["agb_code"],
                                agbCodeAanvrager: "",
                                bedrag: (decimal)reader["price"],
                                aantal: (int)reader["quantity"],
                                controlenummer: ((int)reader["id"]).ToString(),
                                bedragExtra: (decimal)reader["extra"]
                            );

                            // A comment record follows the procedure record only when the trimmed
                            // invoice description is non-empty.
                            string comment = ((string)reader["invoice_description"]).Trim();
                            if (comment.Length > 0)
                            {
                                mz301FileWriter.WriteComment(comment);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums Quantity × Amount from the in-memory procedures, not the database price. For
        /// example, 2 × 45.50 + 1 × 30.00 gives 121.00, and this value becomes the claims.total
        /// column.
        /// </summary>
        private decimal CalculateTotal()
        {
            decimal total = 0;

            foreach (List<ClaimPatientProcedure> claimPatientProcedures in claimPatientProceduresPerPatient.Values)
            {
                foreach (ClaimPatientProcedure claimPatientProcedure in claimPatientProcedures)
                {
                    total += claimPatientProcedure.Quantity * claimPatientProcedure.Amount;
                }
            }

            return total;
        }

        /// <summary>
        /// Returns 0 for a patient id that was never added.
        /// </summary>
        private decimal CalculateTotalForPatient(int patientId)
        {
            decimal total = 0;

            if (claimPatientProceduresPerPatient.TryGetValue(patientId, out var claimPatientProcedures))
            {
                foreach (ClaimPatientProcedure claimPatientProcedure in claimPatientProcedures)
                {
                    total += claimPatientProcedure.Quantity * claimPatientProcedure.Amount;
                }
            }

            return total;
        }

        /// <summary>
        /// Returns false without touching the database when already saved. The claim row is
        /// inserted first because its Id feeds the header control number, the transactions, the
        /// procedure updates and the claim lines. If anything throws before Commit, disposing the
        /// uncommitted transaction rolls it back, and saved stays false.
        /// </summary>
        public bool Save()
        {
            if (saved)
            {
                return false;
            }

            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlTransaction transaction = connection.BeginTransaction())
                {
                    using (MySqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        command.CommandText = @"INSERT INTO `claims` (`user_id`, `date`, `processor`, `filename`, `recipient`, `total`) VALUES (?userId, NOW(), ?processor, ?fileName, ?recipient, ?total)";
                        command.Parameters.Add("?userId", MySqlDbType.Int32).Value = UserId;
                        // The processor column records the full type name of MZ301ClaimProcessor.
                        command.Parameters.Add("?processor", MySqlDbType.VarChar).Value = typeof(MZ301ClaimProcessor).FullName;
                        command.Parameters.Add("?fileName", MySqlDbType.VarChar).Value = FileName;
                        command.Parameters.Add("?recipient", MySqlDbType.VarChar).Value = GetRecipientName();
                        command.Parameters.Add("?total", MySqlDbType.Decimal).Value = CalculateTotal();
                        command.ExecuteNonQuery();
                        Id = Convert.ToInt32(command.LastInsertedId);
                    }

                    // The clinic.institution preference picks both the AGB code kind and the vekt
                    // value, so the two always agree. The control number is the claim Id padded
                    // like a client number, so claim 15 gives "SL000000015".
                    mz301FileWriter.WriterHeader(
                        procedurecode: 0,
                        ontvangerAGB: GetAgbCodeForRecipient(),
                        soortAGBcode: Preferences.GetBool("clinic.institution", false) ? SoortAgbCode.Instelling : SoortAgbCode.Praktijk,
                        AGBCodeDigibeteel: GetAgbCode(),
                        AGBCodeBehandelaar: GetAgbCodeForUser(UserId),
                        controleNummer: $"SL{Id.ToString().PadLeft(9, '0')}",
                        vekt: Preferences.GetBool("clinic.institution", false) ? Dalritor.MZ301.COD833_VEKT.Instelling : Dalritor.MZ301.COD833_VEKT.Praktijk
                    );

                    // Each patient's record is written before that patient's procedure records,
                    // which keeps each patient's procedures grouped under that patient in the
                    // document.
                    foreach (KeyValuePair<int, List<ClaimPatientProcedure>> claimPatientProceduresForPatient in claimPatientProceduresPerPatient)
                    {
                        WritePatient(connection, claimPatientProceduresForPatient.Key);

                        decimal patientTotal = CalculateTotalForPatient(claimPatientProceduresForPatient.Key);
                        // A ledger entry is made only for a positive total, and it is stored as a
                        // negative amount: 121.00 becomes -121.00. A patient whose total is zero
                        // or negative gets no transaction row.
                        if (patientTotal > 0)
                        {
                            using (MySqlCommand command = connection.CreateCommand())
                            {
                                command.Transaction = transaction;
                                command.CommandText = @"INSERT INTO `transactions` (`patient_id`, `claim_id`, `date`, `type`, `description`, `amount`) VALUES (?patientId, ?claimId, NOW(), ?type, ?description, ?amount)";
                                command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = claimPatientProceduresForPatient.Key;
                                command.Parameters.Add("?claimId", MySqlDbType.Int32).Value = Id;
                                command.Parameters.Add("?type", MySqlDbType.VarChar).Value = "claim";
                                command.Parameters.Add("?description", MySqlDbType.VarChar).Value = "Declaratie via MZ301 aan servicebureau.";
                                command.Parameters.Add("?amount", MySqlDbType.Decimal).Value = -patientTotal;
                                command.ExecuteNonQuery();
                            }
                        }

                        // For each procedure, the file record is written, the procedure is linked
                        // to this claim with status 2, and a claim line is inserted.
                        foreach (ClaimPatientProcedure claimPatientProcedure in claimPatientProceduresForPatient.Value)
                        {
                            WritePatientProcedure(connection, claimPatientProcedure);

                            using (MySqlCommand command = connection.CreateCommand())
                            {
                                command.Transaction = transaction;
                                command.CommandText = @"UPDATE `patient_procedures` SET `claim_id` = ?claimId, `status` = 2 WHERE `id` = ?patientProcedureId";
                                command.Parameters.Add("?claimId", MySqlDbType.Int32).Value = Id;
                                command.Parameters.Add("?patientProcedureId", MySqlDbType.Int32).Value = claimPatientProcedure.Id;
                                command.ExecuteNonQuery();
                            }

                            using (MySqlCommand command = connection.CreateCommand())
                            {
                                command.Transaction = transaction;
                                // The insert-select copies the procedure description through the
                                // join and starts the line at status 0. Its amount is the
                                // in-memory Quantity × Amount, and it inserts no row if the
                                // patient procedure id no longer exists.
                                command.CommandText = @"INSERT INTO `claim_lines` (`claim_id`, `patient_id`, `patient_procedure_id`, `description`, `status`, `amount`) (SELECT ?claimId, pp.`patient_id`, pp.`id`, p.`description`, 0, ?amount FROM `patient_procedures` pp JOIN `procedures` p ON p.`id` = pp.`procedure_id`WHERE pp.`id` = ?patientProcedureId)";
                                command.Parameters.Add("?claimId", MySqlDbType.Int32).Value = Id;
                                command.Parameters.Add("?patientProcedureId", MySqlDbType.Int32).Value = claimPatientProcedure.Id;
                                command.Parameters.Add("?amount", MySqlDbType.Decimal).Value = claimPatientProcedure.Quantity * claimPatientProcedure.Amount;
                                command.ExecuteNonQuery();
                            }
                        }
                    }

                    // The footer closes the document only after every patient and procedure record
                    // has been written.
                    mz301FileWriter.WriterFooter();

                    using (MySqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        // The full MZ301 text is stored with the claim, and the mz302 column
                        // starts as an empty string.
                        command.CommandText = @"INSERT INTO `claim_mz301` (`claim_id`, `mz301`, `mz302`) VALUES (?claimId, ?mz301, '')";
                        command.Parameters.Add("?claimId", MySqlDbType.Int32).Value = Id;
                        command.Parameters.Add("?mz301", MySqlDbType.Text).Value = mz301FileWriter.Content;
                        command.ExecuteNonQuery();
                    }

                    transaction.Commit();
                }
            }

            saved = true;
            return true;
        }

        /// <summary>
        /// Overwrites any existing file with the same name in the given folder. The document text
        /// is filled only by Save, so this is meant to run after it.
        /// </summary>
        public void SaveMZ301(string path)
        {
            File.WriteAllText(Path.Combine(path, FileName), mz301FileWriter.Content);
        }
    }

    /// <summary>
    /// Spreads claimed procedures over one MZ301Claim per user and builds them all in one pass.
    /// </summary>
    public class MZ301ClaimBuilder : IClaimBuilder
    {
        /// <summary>
        /// Keyed by user id; Claims lists the ids of the claims saved by the most recent Build.
        /// </summary>
        private Dictionary<int, MZ301Claim> claims = new Dictionary<int, MZ301Claim>();
        public List<int> Claims { get; } = new List<int>();

        /// <summary>
        /// Clears the per-user claims but leaves the Claims id list from the previous Build in
        /// place.
        /// </summary>
        public void Begin()
        {
            claims.Clear();
        }

        private MZ301Claim GetClaimByUser(int userId)
        {
            if (!claims.TryGetValue(userId, out var claim))
            {
                claim = new MZ301Claim(userId);
                claims.Add(userId, claim);
            }
            return claim;
        }

        /// <summary>
        /// Groups the patient's procedures by performing user before handing each group on. For
        /// example, procedures by users 3, 5 and 3 give user 3's claim two procedures and user 5's
        /// claim one, each under the same patient.
        /// </summary>
        public void Add(ClaimPatient claimPatient, ClaimPatientProcedure[] claimPatientProcedures)
        {
            Dictionary<int, List<ClaimPatientProcedure>> claimPatientProceduresPerUser = new Dictionary<int, List<ClaimPatientProcedure>>();

            foreach (ClaimPatientProcedure claimPatientProcedure in claimPatientProcedures)
            {
                if (!claimPatientProceduresPerUser.TryGetValue(claimPatientProcedure.UserId, out var claimPatientProceduresForUser))
                {
                    claimPatientProceduresForUser = new List<ClaimPatientProcedure>();
                    claimPatientProceduresPerUser.Add(claimPatientProcedure.UserId, claimPatientProceduresForUser);
                }
                claimPatientProceduresForUser.Add(claimPatientProcedure);
            }

            foreach (KeyValuePair<int, List<ClaimPatientProcedure>> claimPatientProceduresForUser in claimPatientProceduresPerUser)
            {
                MZ301Claim claim = GetClaimByUser(claimPatientProceduresForUser.Key);
                claim?.Add(claimPatient, claimPatientProceduresForUser.Value.ToArray());
            }
        }

        /// <summary>
        /// Every claim is saved to the database before the folder dialog appears, so cancelling the
        /// dialog leaves the claims committed without any files written. Claims already saved in an
        /// earlier Build return false and are left out of Claims.
        /// </summary>
        public void Build()
        {
            Claims.Clear();

            foreach (MZ301Claim claim in claims.Values)
            {
                if (claim.Save())
                {
                    Claims.Add(claim.Id);
                }
            }

            // With no claims there is nothing to export, so no dialog is shown.
            if (claims.Count <= 0)
            {
                return;
            }

            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.Description = "Waar wilt u de MZ301 bestanden opslaan?";
                if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Writes a file for every claim in the dictionary, including claims whose Save
                // returned false in this Build.
                foreach (MZ301Claim claim in claims.Values)
                {
                    claim.SaveMZ301(folderBrowserDialog.SelectedPath);
                }
            }
        }
    }
}
