/*
 * Runs the online booking sync on a thread-pool timer. StartIfConfigured holds a single static
 * instance, always stops the previous one first, and creates a new one only when online booking is
 * enabled and paired. Each tick ensures the schema once, publishes the free time left in
 * online-bookable openings, and sends patient verifier hashes when their set has changed. It then
 * pulls bookings, inserts them as patients and appointments, and acknowledges the ones it handled.
 * The outcome is exposed through a static status string read by the settings page, while
 * MySqlDbExec gives the importer database access with a new connection per call.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Threading;
using MySql.Data.MySqlClient;
using Dalritor.Data;

namespace Dalritor.OnlineBooking
{
    /// <summary>
    /// Background loop: every minute publish free time in online-bookable blocks and the patient
    /// verifiers, then pull and import online bookings. Only runs when online booking is enabled and paired.
    /// </summary>
    public sealed class OnlineBookingSync : IDisposable
    {
        private const int IntervalMs = 60000;
        private const int FirstTickDelayMs = 3000;

        /// <summary>
        /// The one live instance; IsRunning only tests it for null.
        /// </summary>
        private static OnlineBookingSync current;
        private readonly OnlineBookingClient client;
        private readonly int syncUserId;
        private readonly Timer timer;
        /// <summary>
        /// Holds 0 or 1 and is swapped with Interlocked, so if a tick outlasts the one-minute
        /// interval, the next callback returns at once instead of running alongside it.
        /// </summary>
        private int running = 0;
        private bool schemaEnsured = false;
        /// <summary>
        /// Starts empty, which no SHA-256 hex string equals, so the first tick always sends the
        /// verifiers.
        /// </summary>
        private string verifierFingerprint = "";
        /// <summary>
        /// Maps a booking reference to the patient already inserted for it. If that booking's
        /// appointment insert fails, the next tick reuses the patient instead of inserting a second
        /// one. Entries are removed once the booking is acknowledged.
        /// </summary>
        private readonly Dictionary<string, int> createdPatients = new Dictionary<string, int>();
        /// <summary>
        /// Volatile because the timer thread writes it while the settings page reads it from the UI
        /// thread.
        /// </summary>
        private static volatile string statusText = "";

        public static string StatusText { get { return statusText; } }
        public static bool IsRunning { get { return current != null; } }

        public static void StartIfConfigured()
        {
            StopService();
            if (!OnlineBookingSettings.Enabled || !OnlineBookingSettings.IsPaired)
                return;
            // With no logged-in user the id is 0, and ImportBookings then falls back to the lowest
            // active user id.
            current = new OnlineBookingSync(Program.User != null ? Program.User.Id : 0);
        }

        public static void StopService()
        {
            try { if (current != null) current.Dispose(); } catch { }
            current = null;
        }

        private OnlineBookingSync(int userId)
        {
            this.syncUserId = userId;
            this.client = new OnlineBookingClient(OnlineBookingSettings.ServerUrl, OnlineBookingSettings.PracticeKey, Log);
            // The first tick comes after 3 seconds, then one every 60 seconds on a thread-pool
            // thread.
            this.timer = new Timer(delegate { Tick(); }, null, FirstTickDelayMs, IntervalMs);
        }

        public void Dispose()
        {
            // Stops further callbacks; a tick already in progress may still run to its end.
            try { timer.Dispose(); } catch { }
        }

        private void Tick()
        {
            if (Interlocked.Exchange(ref running, 1) == 1)
                return;
            try
            {
                // Set only after EnsureSchema succeeds, so a failure or a missing connection
                // repeats the check next tick; the early return still resets running in finally.
                if (!schemaEnsured)
                {
                    using (MySqlConnection c = Dalritor.Data.Database.Connection)
                    {
                        if (c == null) return;
                        OnlineBookingSchema.EnsureSchema(c);
                    }
                    schemaEnsured = true;
                }
                PublishBlocks();
                PublishVerifiersIfChanged();
                int imported = ImportBookings();
                statusText = "Laatste sync: " + DateTime.Now.ToString("HH:mm") + ", " + imported + " afspraken geïmporteerd";
            }
            catch (Exception ex)
            {
                // Any exception skips the remaining steps of this tick; it is logged, and the
                // status shows the failure until a later tick succeeds.
                Log("tick: " + ex.ToString());
                statusText = "Laatste sync mislukt: " + DateTime.Now.ToString("HH:mm") + " — zie logs\\onlinebooking.log";
            }
            finally
            {
                Interlocked.Exchange(ref running, 0);
            }
        }

        private void PublishBlocks()
        {
            // An empty list publishes openings of every agenda; otherwise only the listed agendas
            // are kept.
            List<int> ids = OnlineBookingSettings.BookIds;
            var openings = new List<Tuple<int, DateTime, TimeRange>>();
            var blocking = new Dictionary<string, List<TimeRange>>();

            using (MySqlConnection conn = Database.Connection)
            {
                using (MySqlCommand cmd = conn.CreateCommand())
                {
                    // Type 1 rows are the openings, limited to online-bookable ones from today on,
                    // each tagged with its agenda, day and time range.
                    cmd.CommandText = "SELECT `appointment_book_id`, `date`, `start`, `duration` FROM `appointments` WHERE `type` = 1 AND `online_bookable` = 1 AND `date` >= CURDATE()";
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int book = Convert.ToInt32(reader["appointment_book_id"]);
                            if (ids.Count > 0 && !ids.Contains(book))
                                continue;
                            openings.Add(Tuple.Create(book, ((DateTime)reader["date"]).Date, new TimeRange(Convert.ToInt32(reader["start"]), Convert.ToInt32(reader["duration"]))));
                        }
                    }
                }
                using (MySqlCommand cmd = conn.CreateCommand())
                {
                    // Type 0 rows with status 0, 1 or 3 count as taken time. They are grouped per
                    // agenda and day under a key such as "3|yyyy-MM-dd" for agenda 3.
                    cmd.CommandText = "SELECT `appointment_book_id`, `date`, `start`, `duration` FROM `appointments` WHERE `type` = 0 AND `status` IN (0, 1, 3) AND `date` >= CURDATE()";
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string key = (reader["appointment_book_id"] != null ? reader["appointment_book_id"].ToString() : "") + "|" + ((DateTime)reader["date"]).Date.ToString("yyyy-MM-dd");
                            List<TimeRange> list;
                            if (!blocking.TryGetValue(key, out list))
                            {
                                list = new List<TimeRange>();
                                blocking.Add(key, list);
                            }
                            list.Add(new TimeRange(Convert.ToInt32(reader["start"]), Convert.ToInt32(reader["duration"])));
                        }
                    }
                }
            }

            var blocks = new List<PublishedBlock>();
            foreach (var o in openings)
            {
                List<TimeRange> taken;
                // Builds the same agenda|day key as above. When nothing is taken that day, an
                // empty list is passed, so the whole opening is offered to the subtraction.
                blocking.TryGetValue(o.Item1 + "|" + o.Item2.ToString("yyyy-MM-dd"), out taken);
                // Each range returned becomes its own published block, so one opening can yield
                // several blocks.
                IEnumerable<TimeRange> free = OnlineBookingImporter.SubtractTakenRanges(o.Item3.Start, o.Item3.Duration, taken ?? new List<TimeRange>());
                foreach (TimeRange f in free)
                    blocks.Add(new PublishedBlock { BookId = o.Item1, Date = o.Item2, Start = f.Start, Duration = f.Duration });
            }
            // The full list is sent on every tick, even when it is empty.
            client.PutBlocks(blocks);
        }

        private void PublishVerifiersIfChanged()
        {
            string secret = OnlineBookingSettings.Secret;
            // Without a secret nothing is hashed or sent, and the fingerprint stays as it was.
            if (secret.Length == 0)
                return;
            var hashes = new List<string>();
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT `id`, `date_of_birth` FROM `patients` WHERE `active` = 1 ORDER BY `id`";
                using (MySqlDataReader reader = cmd.ExecuteReader())
                    while (reader.Read())
                    {
                        // Builds the patient number from the id. For example, id 42 gives
                        // "SL000042", while PadLeft never cuts, so 1234567 gives "SL1234567".
                        string number = "SL" + Convert.ToInt32(reader["id"]).ToString().PadLeft(6, '0');
                        hashes.Add(VerifierHash.Compute(secret, number, (DateTime)reader["date_of_birth"]));
                    }
            }
            string fingerprint;
            // ORDER BY id keeps the hash order stable, so the same patients with the same birth
            // dates give the same fingerprint and are not sent again.
            using (System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create())
                fingerprint = VerifierHash.ToLowerHex(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(string.Join(",", hashes))));
            if (fingerprint == verifierFingerprint)
                return;
            // The fingerprint is kept only when the send reports success, so a failed send is
            // repeated on the next tick.
            if (client.PutVerifiers(hashes))
                verifierFingerprint = fingerprint;
        }

        private int ImportBookings()
        {
            List<IncomingBooking> incoming = client.PullBookings(0);
            // With nothing pulled, no lookups are made and 0 is reported.
            if (incoming.Count == 0)
                return 0;

            IDbExec db = new MySqlDbExec();
            int seedNoShow = 0, seedReferrer = 0, seedCountry = 0, userId = syncUserId;
            // seed and foreign key ids, looked up once per tick
            seedNoShow = ScalarInt(db, "SELECT `id` FROM `patient_types` WHERE `description` = ?description", "?description", "Online — dossier onvolledig");
            seedReferrer = ScalarInt(db, "SELECT `id` FROM `referrers` WHERE `name` = ?name", "?name", "Online");
            seedCountry = ScalarInt(db, "SELECT `id` FROM `countries` WHERE `default` = 1 ORDER BY `id` LIMIT 1", null, null);
            // The country falls back from the default row, to code 'NL', to the lowest id, and
            // stays 0 only when no country row exists.
            if (seedCountry == 0) seedCountry = ScalarInt(db, "SELECT `id` FROM `countries` WHERE `code` = 'NL' ORDER BY `id` LIMIT 1", null, null);
            if (seedCountry == 0) seedCountry = ScalarInt(db, "SELECT `id` FROM `countries` ORDER BY `id` LIMIT 1", null, null);
            // Covers a sync started without a logged-in user: the lowest active user id is used
            // instead.
            if (userId <= 0)
                userId = ScalarInt(db, "SELECT `id` FROM `users` WHERE `active` = 1 ORDER BY `id` LIMIT 1", null, null);

            int created = 0;
            var acked = new List<string>();
            foreach (IncomingBooking b in incoming)
            {
                try
                {
                    int patientId;
                    if (b.Mode == "new" && b.NewPatient != null)
                    {
                        // A new patient needs all four ids. Otherwise the booking is skipped
                        // without an ack and offered again by a later pull.
                        if (seedNoShow == 0 || seedReferrer == 0 || seedCountry == 0 || userId == 0)
                        {
                            Log("skip " + b.Ref + ": online seeds/FKs unresolved");
                            continue;
                        }
                        if (!createdPatients.TryGetValue(b.Ref, out patientId))
                        {
                            SqlOp insert = OnlineBookingImporter.BuildNewPatientInsert(b.NewPatient, seedNoShow, userId, seedCountry, seedReferrer);
                            patientId = (int)db.Insert(insert.Sql, insert.Parameters);
                            createdPatients[b.Ref] = patientId;
                        }
                    }
                    else
                    {
                        int number;
                        // Needs a patient number that parses and a patient row with that id;
                        // number is an int, so only digits enter the query text.
                        if (!OnlineBookingImporter.TryParsePatientNumber(b.PatientNumber, out number)
                            || ScalarInt(db, "SELECT COUNT(*) FROM `patients` WHERE `id` = " + number, null, null) <= 0)
                        {
                            Log("skip " + b.Ref + ": patient '" + b.PatientNumber + "' onbekend");
                            continue;
                        }
                        patientId = number;
                    }
                    SqlOp op = OnlineBookingImporter.MapBookingToAppointment(b, patientId, userId);
                    try
                    {
                        db.Insert(op.Sql, op.Parameters);
                        created++;
                    }
                    catch (MySqlException dup) when (dup.Number == 1062)
                    {
                        // slot meanwhile taken in practice → ack anyway (duplicate insert not tried again)
                    }
                    // Reached after a successful insert or after duplicate-key error 1062, so the
                    // booking is acknowledged either way and not offered again.
                    acked.Add(b.Ref);
                }
                catch (Exception ex)
                {
                    // Other failures are logged, and the booking stays unacknowledged, so it
                    // returns in a later pull.
                    Log("import " + b.Ref + ": " + ex.Message);
                }
            }
            if (acked.Count > 0)
            {
                // All handled bookings are acknowledged in one call, then their cached patient ids
                // are dropped.
                client.Ack(acked);
                foreach (string r in acked)
                    createdPatients.Remove(r);
            }
            // Counts only appointments actually inserted, not duplicates or skipped bookings.
            return created;
        }

        private static int ScalarInt(IDbExec db, string sql, string parameter, string value)
        {
            var parameters = new Dictionary<string, object>();
            if (parameter != null) parameters[parameter] = value;
            object scalar = db.Scalar(sql, parameters);
            // A missing row and NULL both read as 0, and a numeric result such as a COUNT(*) is
            // converted to int.
            return scalar == null || scalar == DBNull.Value ? 0 : Convert.ToInt32(scalar);
        }

        private static void Log(string message)
        {
            try
            {
                // Any write error is ignored, so logging cannot end a tick.
                string folder = Path.Combine(Edition.DataDir, "logs");
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, "onlinebooking.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " + message + Environment.NewLine);
            }
            catch { }
        }
    }

    /// <summary>IDbExec implementation on Dalritor.Data.Database (connection per call).</summary>
    internal sealed class MySqlDbExec : IDbExec
    {
        public long Insert(string sql, IDictionary<string, object> parameters)
        {
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = Prepare(conn, sql, parameters))
            {
                cmd.ExecuteNonQuery();
                // LastInsertedId is read from the same command before its connection is disposed.
                return cmd.LastInsertedId;
            }
        }

        public int Execute(string sql, IDictionary<string, object> parameters)
        {
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = Prepare(conn, sql, parameters))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public object Scalar(string sql, IDictionary<string, object> parameters)
        {
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = Prepare(conn, sql, parameters))
            {
                return cmd.ExecuteScalar();
            }
        }

        private static MySqlCommand Prepare(MySqlConnection connection, string sql, IDictionary<string, object> parameters)
        {
            MySqlCommand cmd = connection.CreateCommand();
            cmd.CommandText = sql;
            if (parameters != null)
                foreach (KeyValuePair<string, object> p in parameters)
                    cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
            return cmd;
        }
    }
}
