/*
 * Turns bookings pulled from the booking server into SQL for the practice database, and holds the
 * JSON shapes exchanged with that server. IncomingBooking.FromJsonArray reads the server rows and
 * attaches NewPatientInfo only for mode "new". TryParsePatientNumber turns an existing-mode number
 * into an id. MapBookingToAppointment and BuildNewPatientInsert return SqlOp values, SQL text plus
 * bound parameters, which nothing here executes. SubtractTakenRanges cuts occupied intervals out
 * of a block, and PublishedBlock serializes blocks for the PUT.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace Dalritor.OnlineBooking
{
    /// <summary>
    /// SqlOp is een SQL-statement met gebonden parameters (testbare uitkomst van een
    /// mapping-beslissing).
    /// </summary>
    public sealed class SqlOp
    {
        /// <summary>
        /// Keys carry the same '?' prefix as the placeholders in Sql, and a null value stands for
        /// SQL NULL.
        /// </summary>
        public string Sql = "";
        public Dictionary<string, object?> Parameters = new Dictionary<string, object?>();
    }

    /// <summary>
    /// End is exclusive. For example, Start 540 with Duration 30 gives End 570, so a range ending
    /// at 570 and a range starting at 570 do not overlap.
    /// </summary>
    public struct TimeRange
    {
        public int Start;
        public int Duration;
        public TimeRange(int start, int duration)
        {
            Start = start;
            Duration = duration;
        }
        public int End { get { return Start + Duration; } }
    }

    /// <summary>
    /// OnlineBookingImporter: bouwt de statements die binnengekomen online-boekingen naar de
    /// praktijkdatabase schrijven (afspraak-INSERT en patiënt-INSERT).
    /// </summary>
    public static class OnlineBookingImporter
    {
        public const string NotesPrefix = "[ONLINE] ";

        // --- Pure, unit-testbare kern ---

        public static SqlOp MapBookingToAppointment(IncomingBooking booking, int resolvedPatientId, int syncUserId)
        {
            if (booking == null)
                throw new ArgumentNullException(nameof(booking));
            // The appointment gets type 0, so TrySetOnlineBookable, which only updates type 1
            // rows, never touches it. The unique key on online_ref means a second insert with the
            // same Ref fails with a duplicate-key error instead of creating a second appointment.
            return new SqlOp
            {
                Sql =
                    "INSERT INTO `appointments` (`appointment_book_id`, `appointment_category_id`, `patient_id`, `user_id`, `type`, `date`, `start`, `duration`, `notes`, `status`, `online_ref`) " +
                    "VALUES (?appointmentBookId, ?appointmentCategoryId, ?patientId, ?userId, 0, ?date, ?start, ?duration, ?notes, 0, ?onlineRef)",
                Parameters = new Dictionary<string, object?>
                {
                    ["?appointmentBookId"] = booking.BookId,
                    ["?appointmentCategoryId"] = booking.CategoryId.HasValue ? (object)booking.CategoryId.Value : null,
                    ["?patientId"] = resolvedPatientId,
                    ["?userId"] = syncUserId,
                    ["?date"] = booking.Date,
                    ["?start"] = booking.Start,
                    ["?duration"] = booking.Duration,
                    ["?notes"] = NotesPrefix + "Online boeking " + booking.Ref,
                    ["?onlineRef"] = booking.Ref,
                }
            };
        }

        /// <summary>
        /// Patiënt-INSERT voor een nieuwe patiënt uit een online boeking. SSN en initialen gaan
        /// leeg, geslacht 0; de notities vragen om het dossier aan te vullen.
        /// </summary>
        public static SqlOp BuildNewPatientInsert(NewPatientInfo patient, int onlinePatientTypeId, int syncUserId, int defaultCountryId, int onlineReferrerId)
        {
            if (patient == null) throw new ArgumentNullException(nameof(patient));
            // The ssn is written as a literal empty string, so DeclarationGate reports the missing
            // BSN until the record is completed. A date of birth that failed to parse arrives as
            // default(DateTime), which DeclarationGate also rejects. date_added comes from the
            // database server's clock.
            return new SqlOp
            {
                Sql =
                    "INSERT INTO `patients` (`patient_type_id`, `user_id`, `country_id`, `referrer_id`, " +
                    "`ssn`, `first_name`, `last_name`, `last_name_prefix`, `initials`, `display_name`, `gender`, " +
                    "`date_of_birth`, `remarks`, `notes`, `phone_number`, `email`, `active`, `date_added`) " +
                    "VALUES (?patientTypeId, ?userId, ?countryId, ?referrerId, " +
                    "'', ?firstName, ?lastName, ?lastNamePrefix, '', ?displayName, 0, " +
                    "?dateOfBirth, '', ?notes, ?phoneNumber, ?email, 1, NOW())",
                Parameters = new Dictionary<string, object?>
                {
                    ["?patientTypeId"] = onlinePatientTypeId,
                    ["?userId"] = syncUserId,
                    ["?countryId"] = defaultCountryId,
                    ["?referrerId"] = onlineReferrerId,
                    ["?firstName"] = patient.FirstName ?? "",
                    ["?lastName"] = patient.LastName ?? "",
                    ["?lastNamePrefix"] = patient.LastNamePrefix ?? "",
                    ["?displayName"] = ComposeDisplayName(patient),
                    ["?dateOfBirth"] = (object?)patient.DateOfBirth,
                    ["?notes"] = NotesPrefix + "Aangemeld via online boeking — dossier aanvullen",
                    ["?phoneNumber"] = patient.Phone ?? "",
                    ["?email"] = patient.Email ?? "",
                }
            };
        }

        /// <summary>Weergavenaam: voornaam, tussenvoegsel en achternaam, getrimd.</summary>
        public static string ComposeDisplayName(NewPatientInfo patient)
        {
            // Empty parts collapse to single spaces. For example, first "Ada", prefix "" and last
            // "Smit" give "Smit" for the last-name part, then "Ada Smit". If all parts are empty,
            // the result is an empty string.
            string firstName = (patient.FirstName ?? "").Trim();
            string lastName = ((patient.LastNamePrefix ?? "").Trim() + " " + (patient.LastName ?? "").Trim()).Trim();
            return (firstName + " " + lastName).Trim();
        }

        /// <summary>
        /// Zet een patiëntnummer <c>SLnnnnnn</c> om naar het patiënt-id.
        /// false bij een leeg nummer, een ander prefix of een niet-numeriek of niet-positief suffix.
        /// </summary>
        public static bool TryParsePatientNumber(string? number, out int id)
        {
            id = 0;
            string n = (number ?? "").Trim().ToUpperInvariant();
            if (n.Length < 3 || !n.StartsWith("SL", StringComparison.Ordinal)) return false;
            // Input is trimmed and uppercased, so " sl000123 " parses to 123. NumberStyles.None
            // rejects signs and spaces, so "SL-5" fails. A suffix larger than int.MaxValue fails,
            // and "SL0" parses but is refused by the id > 0 check.
            return int.TryParse(n.Substring(2), NumberStyles.None, CultureInfo.InvariantCulture, out id) && id > 0;
        }

        /// <summary>Vrije stukken van een blok na aftrek van de bezette intervallen <paramref name="taken"/>.</summary>
        public static List<TimeRange> SubtractTakenRanges(int blockStart, int blockDuration, IEnumerable<TimeRange> taken)
        {
            List<TimeRange> free = new List<TimeRange>();
            if (blockDuration <= 0) return free;
            // The input is copied, so sorting never reorders the caller's collection. A null
            // collection means nothing is taken and the whole block is free.
            List<TimeRange> sorted = new List<TimeRange>(taken ?? new TimeRange[0]);
            sorted.Sort(delegate (TimeRange a, TimeRange b) { return a.Start.CompareTo(b.Start); });
            int cursor = blockStart;
            int blockEnd = blockStart + blockDuration;
            foreach (TimeRange range in sorted)
            {
                if (range.Duration <= 0) continue;
                if (range.End <= cursor) continue;
                if (range.Start >= blockEnd) continue;
                // Worked example: block 540/120 (end 660) with taken (600,30) and (550,20). After
                // sorting, (550,20) adds (540,10) and moves the cursor to 570. Then (600,30) adds
                // (570,30) and moves it to 630, and after the loop (630,30) is added. Ranges that
                // start before the block add nothing and only advance the cursor.
                if (range.Start > cursor) free.Add(new TimeRange(cursor, range.Start - cursor));
                // Math.Max stops the cursor from moving back when a range lies inside one already
                // passed, so overlapping taken ranges never create a free piece.
                cursor = Math.Max(cursor, range.End);
                if (cursor >= blockEnd) return free;
            }
            if (cursor < blockEnd) free.Add(new TimeRange(cursor, blockEnd - cursor));
            return free;
        }
    }

    /// <summary>
    /// Eén gepubliceerd beschikbaarheidsblok. DTO zonder DB-runtime.
    /// </summary>
    public sealed class PublishedBlock
    {
        public int BookId;
        public DateTime Date;
        public int Start;
        public int Duration;
        public int? CategoryId;

        /// <summary>
        /// The date is written as yyyy-MM-dd, dropping any time part. A missing category is sent as
        /// an explicit JSON null rather than left out.
        /// </summary>
        public JObject ToJson()
        {
            return new JObject
            {
                ["bookId"] = BookId,
                ["date"] = Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                ["start"] = Start,
                ["duration"] = Duration,
                ["categoryId"] = CategoryId.HasValue ? (JToken)CategoryId.Value : JValue.CreateNull(),
            };
        }

        /// <summary>
        /// A null sequence gives an empty array, so PutBlocks then sends "blocks": [].
        /// </summary>
        public static JArray ToJsonArray(IEnumerable<PublishedBlock> blocks)
        {
            JArray array = new JArray();
            if (blocks != null)
                foreach (PublishedBlock block in blocks)
                    array.Add(block.ToJson());
            return array;
        }
    }

    /// <summary>
    /// Nieuw-patiëntgegevens uit een boeking met <c>mode=new</c>.
    /// </summary>
    public sealed class NewPatientInfo
    {
        public string FirstName = "";
        public string LastNamePrefix = "";
        public string LastName = "";
        public DateTime DateOfBirth;
        public string Phone = "";
        public string Email = "";

        /// <summary>
        /// Reads the new_* fields from the flat booking row itself, not from a nested object.
        /// </summary>
        public static NewPatientInfo? FromBookingRow(JObject? o)
        {
            if (o == null) return null;
            return new NewPatientInfo
            {
                FirstName = (string?)o["new_first"] ?? "",
                LastNamePrefix = (string?)o["new_prefix"] ?? "",
                LastName = (string?)o["new_last"] ?? "",
                DateOfBirth = ParseDate((string?)o["new_dob"]),
                Phone = (string?)o["new_phone"] ?? "",
                Email = (string?)o["new_email"] ?? "",
            };
        }

        /// <summary>
        /// Writes the same keys that FromBookingRow reads. A default DateOfBirth is written in
        /// yyyy-MM-dd form and read back by ParseDate as default, so it survives a round trip.
        /// </summary>
        public void WriteToBookingRow(JObject o)
        {
            o["new_first"] = FirstName;
            o["new_prefix"] = LastNamePrefix;
            o["new_last"] = LastName;
            o["new_dob"] = DateOfBirth.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            o["new_phone"] = Phone;
            o["new_email"] = Email;
        }

        internal static DateTime ParseDate(string? s)
        {
            DateTime result;
            // Only the exact yyyy-MM-dd form is accepted. A time part or a single-digit month
            // gives default(DateTime), never an exception.
            return DateTime.TryParseExact((s ?? "").Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : default;
        }
    }

    /// <summary>
    /// Eén binnengekomen boeking uit GET /api/practice/bookings. rowid_ord is de cursor-key;
    /// mode = "existing" (patient_number te resolven naar een patiënt-id) of "new"
    /// (NewPatient draagt de patiëntgegevens mee).
    /// </summary>
    public sealed class IncomingBooking
    {
        public long Id;
        public string Ref = "";
        public int BookId;
        public DateTime Date;
        public int Start;
        public int Duration;
        public int? CategoryId;
        public string Mode = "";
        /// <summary><c>existing</c>-modus — het SLnnnnnn-patiëntnummer.</summary>
        public string? PatientNumber;
        /// <summary>Alleen <c>new</c>-modus — de nieuw-patiëntgegevens; anders null.</summary>
        public NewPatientInfo? NewPatient;

        /// <summary>
        /// Missing or JSON-null numbers become 0, and a missing id becomes an empty Ref.
        /// category_id stays null when it is absent or null.
        /// </summary>
        public static IncomingBooking? FromJson(JObject? o)
        {
            if (o == null) return null;
            IncomingBooking booking = new IncomingBooking
            {
                Id = (long?)o["rowid_ord"] ?? 0,
                Ref = (string?)o["id"] ?? "",
                BookId = (int?)o["book_id"] ?? 0,
                Date = NewPatientInfo.ParseDate((string?)o["date"]),
                Start = (int?)o["start"] ?? 0,
                Duration = (int?)o["duration"] ?? 0,
                CategoryId = (o["category_id"] != null && o["category_id"]!.Type != JTokenType.Null) ? (int?)o["category_id"] : null,
                Mode = (string?)o["mode"] ?? "",
                PatientNumber = (string?)o["patient_number"],
            };
            // NewPatient is filled only when mode is exactly "new" (case-sensitive); for any other
            // mode, new_* fields are ignored.
            booking.NewPatient = (string?)o["mode"] == "new" ? NewPatientInfo.FromBookingRow(o) : null;
            return booking;
        }

        public static List<IncomingBooking> FromJsonArray(JArray? array)
        {
            List<IncomingBooking> bookings = new List<IncomingBooking>();
            if (array == null) return bookings;
            foreach (JToken token in array)
            {
                IncomingBooking? booking = FromJson(token as JObject);
                // Entries that are not objects or that have an empty id are dropped, so every
                // returned booking has a non-empty Ref.
                if (booking != null && !string.IsNullOrEmpty(booking.Ref))
                    bookings.Add(booking);
            }
            return bookings;
        }

        /// <summary>Zelfde vorm als <see cref="FromJson"/> leest.</summary>
        public JObject ToJson()
        {
            JObject o = new JObject
            {
                ["rowid_ord"] = Id,
                ["id"] = Ref,
                ["book_id"] = BookId,
                ["date"] = Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                ["start"] = Start,
                ["duration"] = Duration,
                ["category_id"] = CategoryId.HasValue ? (JToken)CategoryId.Value : JValue.CreateNull(),
                ["mode"] = Mode,
                ["patient_number"] = PatientNumber,
            };
            NewPatient?.WriteToBookingRow(o);
            return o;
        }
    }
}
