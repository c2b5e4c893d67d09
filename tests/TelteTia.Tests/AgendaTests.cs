/*
 * Tests the agenda form, the appointment dialogs, the waiting list, reminders, the settings pages
 * and the online booking sync against a fresh TestDb per test, reaching private handlers and
 * fields through reflection. Each test first runs Setup, which sets Program.User to the
 * administrator row and inserts one patient, because later inserts and forms read Program.User.Id.
 * Book and Category pick the lowest ids, so every appointment inserted here lands in the first
 * book and category. Start times are minutes after midnight, so 600 is 10:00, and each result is
 * checked by querying the tables directly after the call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Calendar;
using BookingServerStandIn;
using Dalritor;
using Dalritor.OnlineBooking;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TelteTia.Tests
{
    public class AgendaTests
    {
        /// <summary>
        /// Covers public and private, instance and static members, so Field and Call reach a member
        /// whatever its access.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// GetField returns null for a name that does not exist, so a renamed field shows up here
        /// as a NullReferenceException rather than a clear assertion.
        /// </summary>
        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);
        /// <summary>
        /// GetMethod throws AmbiguousMatchException when the name is overloaded, so the target
        /// methods must have a single signature.
        /// </summary>
        static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, Any).Invoke(o, args);

        /// <summary>Signs in the administrator and adds a patient; returns the patient id.</summary>
        static int Setup(TestDb db, DateTime born)
        {
            // Convert.ToInt32 accepts whatever numeric type the scalar query returns for the id
            // column.
            int user = Convert.ToInt32(db.Scalar("SELECT `id` FROM `users` WHERE `username` = ?p0", TestDb.AdminUsername));
            // Program.User has to be set before Appointment reads Program.User.Id and before any
            // form that depends on the signed-in user is opened.
            Program.User = new User(user, "Test Admin", "", true, true, true, TestDb.AdminUsername);
            db.Scalar("INSERT INTO `patients` (`patient_type_id`, `user_id`, `country_id`, `referrer_id`, `display_name`, `date_of_birth`, `mobile_number`) VALUES (1, ?p0, 1, 1, 'Jan Jansen', ?p1, '0612345678')", user, born);
            // MAX(id) right after the insert returns the patient just added, because nothing else
            // writes to this database during the test.
            return Convert.ToInt32(db.Scalar("SELECT MAX(`id`) FROM `patients`"));
        }

        /// <summary>
        /// Every test uses the lowest book id, so the form, the dialogs and the raw inserts all
        /// work on the same book.
        /// </summary>
        static int Book(TestDb db) => Convert.ToInt32(db.Scalar("SELECT MIN(`id`) FROM `appointment_books`"));
        static int Category(TestDb db) => Convert.ToInt32(db.Scalar("SELECT MIN(`id`) FROM `appointment_categories`"));

        /// <summary>
        /// The duration is fixed at 30 minutes and the type defaults to 0; a start of 600 on
        /// today's date is 10:00 today.
        /// </summary>
        static int Appointment(TestDb db, int patient, DateTime date, int start, int type = 0)
        {
            db.Scalar("INSERT INTO `appointments` (`appointment_book_id`, `appointment_category_id`, `patient_id`, `user_id`, `type`, `date`, `start`, `duration`) VALUES (?p0, ?p1, ?p2, ?p3, ?p4, ?p5, ?p6, 30)",
                Book(db), Category(db), patient, Program.User.Id, type, date, start);
            return Convert.ToInt32(db.Scalar("SELECT MAX(`id`) FROM `appointments`"));
        }

        /// <summary>
        /// Invokes the Load handler directly so the calendar is filled without showing the form.
        /// </summary>
        static SecondAppointmentBookForm OpenAgenda()
        {
            var form = new SecondAppointmentBookForm();
            Call(form, "SecondAppointmentBookForm_Load", form, EventArgs.Empty);
            return form;
        }

        [Fact]
        public void BookShowsTheAppointmentsOfTheViewAndKeepsItsTimeScale()
        {
            using (var db = new TestDb())
            {
                // Start 600 is 600 / 60 = 10 hours, which is the Today + 10 h start checked below.
                Appointment(db, Setup(db, new DateTime(1980, 3, 1)), DateTime.Today, 600);
                using (var form = OpenAgenda())
                {
                    var calendar = Field<Calendar>(form, "calendar");
                    // The agenda opens on a seven-day view.
                    Assert.Equal(7, calendar.Days.Length);
                    Assert.StartsWith("Jan Jansen", calendar.Items.Single().Subject);
                    Assert.Equal(DateTime.Today.AddHours(10), calendar.Items.Single().StartDate);

                    // Moving a week ahead takes today out of the view, so the only appointment is
                    // no longer among the items.
                    Call(form, "next7DaysButton_Click", null, EventArgs.Empty);
                    Assert.Empty(calendar.Items);

                    // One step up sets the thirty-minute scale and also writes 30 to the book's
                    // time_scale column.
                    Call(form, "timeScalePlusButton_Click", null, EventArgs.Empty);
                    Assert.Equal(TimeScales.ThirtyMinutes, calendar.TimeScale);
                    Assert.Equal(30, Convert.ToInt32(db.Scalar("SELECT `time_scale` FROM `appointment_books` WHERE `id` = ?p0", Book(db))));
                }
            }
        }

        [Fact]
        public void NewAppointmentIsInsertedMovedCopiedAndReadyMovesTheRecall()
        {
            using (var db = new TestDb())
            {
                int patient = Setup(db, new DateTime(1980, 3, 1));
                int id;
                // Time 09:00 becomes start 9 × 60 = 540, which the query below checks together
                // with status 0.
                using (var dialog = new DialogAppointmentNew { AppointmentBookId = Book(db), Date = DateTime.Today, Time = new TimeSpan(9, 0, 0), Duration = 20 })
                {
                    dialog.AddPatient(patient);
                    // Accept returns true once the appointment is stored, and AppointmentIds then
                    // holds the new id.
                    Assert.True((bool)Call(dialog, "Accept"));
                    id = dialog.AppointmentIds.Single();
                }
                Assert.Equal(540, Convert.ToInt32(db.Scalar("SELECT `start` FROM `appointments` WHERE `id` = ?p0 AND `patient_id` = ?p1 AND `status` = 0", id, patient)));

                using (var form = OpenAgenda())
                {
                    // The cut and copy handlers take both day and start from selectedDate:
                    // tomorrow at 11:00 gives date tomorrow and start 11 × 60 = 660.
                    form.GetType().GetField("selectedDate", Any).SetValue(form, DateTime.Today.AddDays(1).AddHours(11));
                    Call(form, "PerformAppointmentCut", id);
                    Assert.Equal(660, Convert.ToInt32(db.Scalar("SELECT `start` FROM `appointments` WHERE `id` = ?p0 AND `date` = ?p1", id, DateTime.Today.AddDays(1))));
                    // A copy to the same slot adds a second row, so the patient has two
                    // appointments at 660.
                    Call(form, "PerformAppointmentCopy", id);
                    Assert.Equal(2L, db.Scalar("SELECT COUNT(*) FROM `appointments` WHERE `patient_id` = ?p0 AND `start` = 660", patient));

                    // Ready moves the recall of the same category to the visit day plus its interval, never back.
                    db.Scalar("INSERT INTO `patient_recalls` (`patient_id`, `appointment_category_id`, `recall_interval`, `recall_date`) VALUES (?p0, ?p1, 6, '2000-01-01')", patient, Category(db));
                    // Items are read from the calendar after the cut, so the first item is the
                    // moved appointment.
                    var calendar = Field<Calendar>(form, "calendar");
                    // SetAppointmentStatus works on the appointment stored in selected.
                    form.GetType().GetField("selected", Any).SetValue(form, calendar.Items.First());
                    // AppointmentStatus is a nested type of the form, so its Ready value is parsed
                    // by name from the runtime type.
                    Call(form, "SetAppointmentStatus", Enum.Parse(form.GetType().GetNestedType("AppointmentStatus"), "Ready"));
                    // Ready is stored as status 1.
                    Assert.Equal(1, Convert.ToInt32(db.Scalar("SELECT `status` FROM `appointments` WHERE `id` = ?p0", id)));
                    // With a 6-month interval, the recall moves to the visit day (tomorrow) plus
                    // six months, replacing the much older date.
                    Assert.Equal(DateTime.Today.AddDays(1).AddMonths(6), (DateTime)db.Scalar("SELECT `recall_date` FROM `patient_recalls` WHERE `patient_id` = ?p0", patient));
                    // The recall records the appointment's user as the last visit user.
                    Assert.Equal(db.Scalar("SELECT `user_id` FROM `appointments` WHERE `id` = ?p0", id), db.Scalar("SELECT `last_visit_user_id` FROM `patient_recalls` WHERE `patient_id` = ?p0", patient));
                }
            }
        }

        [Fact]
        public void BlockIsStoredOnlineBookable()
        {
            using (var db = new TestDb())
            {
                Setup(db, new DateTime(1980, 3, 1));
                using (var form = OpenAgenda())
                {
                    // Arguments are date, start 720 (12:00), duration 60, note and online
                    // bookable; the block is stored as type 1 with the note in notes.
                    Call(form, "CreateAppointmentBlock", DateTime.Today, 720, 60, "Lunch", true);
                    Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM `appointments` WHERE `type` = 1 AND `online_bookable` = 1 AND `start` = 720 AND `notes` = 'Lunch'"));
                    // The calendar item of a block shows its note as the subject.
                    Assert.Equal("Lunch", Field<Calendar>(form, "calendar").Items.Single().Subject);
                }
            }
        }

        [Fact]
        public void WaitingListKeepsOneEntryPerBookAndPatient()
        {
            using (var db = new TestDb())
            {
                int patient = Setup(db, new DateTime(1980, 3, 1));
                using (var form = OpenAgenda())
                {
                    // Both reservations use the same book and patient, so the second replaces the
                    // first and only its note remains.
                    Call(form, "TryCreateReservation", patient, Book(db), Category(db), "first");
                    Call(form, "TryCreateReservation", patient, Book(db), Category(db), "second");
                }
                // The cancelled-appointments dialog reads the waiting list of the given book into
                // reservationsTable.
                using (var dialog = new DialogCancelledAppointments { AppointmentBookId = Book(db) })
                {
                    Call(dialog, "LoadAppointmentReservations");
                    DataRow row = Field<DataTable>(dialog, "reservationsTable").Rows.Cast<DataRow>().Single();
                    Assert.Equal("second", row["note"]);
                    Assert.Equal("Jan Jansen", row["patient_name"]);
                }
            }
        }

        [Fact]
        public void RemindersFindTheDaysAppointmentsNotYetReminded()
        {
            using (var db = new TestDb())
            {
                int id = Appointment(db, Setup(db, new DateTime(1980, 3, 1)), DateTime.Today.AddDays(1), 600);
                using (var dialog = new DialogAppointmentReminders())
                {
                    // Searching from tomorrow to tomorrow finds the one appointment, whose
                    // reminder_date is still NULL.
                    Call(dialog, "FindPatients", DateTime.Today.AddDays(1), DateTime.Today.AddDays(1), false);
                    Assert.Equal(id, Field<DataTable>(dialog, "patientsTable").Rows.Cast<DataRow>().Single()["appointment_id"]);
                    // An SMS the gateway does not take leaves the appointment unreminded.
                    Preferences.Set("sms.server", "http://127.0.0.1:1/");
                    // The SMS checkbox and template are set directly so SendReminders takes the
                    // SMS path without loading the dialog.
                    Field<CheckBox>(dialog, "smsCheckBox").Checked = true;
                    typeof(DialogAppointmentReminders).GetField("smsTemplate", Any).SetValue(dialog, "See you");
                    // Port 1 on loopback refuses the connection, so the send fails and
                    // reminder_date stays NULL.
                    Call(dialog, "SendReminders", Field<DataTable>(dialog, "patientsTable").Rows[0]);
                    Assert.Equal(DBNull.Value, db.Scalar("SELECT `reminder_date` FROM `appointments` WHERE `id` = ?p0", id));
                    // Once reminder_date is set, the same search no longer returns the
                    // appointment.
                    db.Scalar("UPDATE `appointments` SET `reminder_date` = NOW() WHERE `id` = ?p0", id);
                    Call(dialog, "FindPatients", DateTime.Today.AddDays(1), DateTime.Today.AddDays(1), false);
                    Assert.Empty(Field<DataTable>(dialog, "patientsTable").Rows);
                }
            }
        }

        [Fact]
        public void ReminderPopupShowsForThePatientUntilHidden()
        {
            using (var db = new TestDb())
            {
                int patient = Setup(db, new DateTime(1980, 3, 1));
                // show_popup 1 marks the reminder to be shown as a popup when the patient is
                // opened.
                db.Scalar("INSERT INTO `patient_reminders` (`user_id`, `patient_id`, `date`, `reminder`, `color`, `show_popup`) VALUES (?p0, ?p1, NOW(), 'Allergic to latex', '#FF0000', 1)", Program.User.Id, patient);
                using (var owner = new Form())
                {
                    // ShowForPatient opens the popup as a form owned by owner, which is how the
                    // test finds it.
                    DialogPatientReminderPopup.ShowForPatient(owner, patient);
                    var popup = (DialogPatientReminderPopup)owner.OwnedForms.Single();
                    Assert.Equal("Allergic to latex", popup.Reminder);
                    // Ticking hide and then closing is what writes show_popup back to 0.
                    Field<CheckBox>(popup, "hidePopupCheckBox").Checked = true;
                    popup.Close();
                }
                Assert.Equal(0, Convert.ToInt32(db.Scalar("SELECT `show_popup` FROM `patient_reminders`")));
            }
        }

        [Fact]
        public void SettingsAddBooksAndCategories()
        {
            using (var db = new TestDb())
            {
                Setup(db, new DateTime(1980, 3, 1));
                using (var page = new SettingsPageAppointmentBooks())
                {
                    page.Initialize();
                    // Arguments are user, name, time scale and active; TenMinutes is stored as 10
                    // in time_scale.
                    Call(page, "CreateAppointmentBook", Program.User.Id, "Hygienist", TimeScales.TenMinutes, true);
                }
                Assert.Equal(10, Convert.ToInt32(db.Scalar("SELECT `time_scale` FROM `appointment_books` WHERE `name` = 'Hygienist' AND `active` = 1")));
                using (var page = new SettingsPageAppointmentCategories())
                {
                    page.Initialize();
                    // Arguments are description, colour and duration, with the duration in
                    // minutes.
                    Call(page, "CreateCategory", "Implant", System.Drawing.Color.Red, 45);
                }
                Assert.Equal(45, Convert.ToInt32(db.Scalar("SELECT `duration` FROM `appointment_categories` WHERE `description` = 'Implant'")));
            }
        }

        /// <summary>
        /// GET downloads the response, and any other method sends body as JSON, so body must not be
        /// null for those. The response text is parsed as a JSON object, and WebClient throws on an
        /// error status.
        /// </summary>
        static JObject Http(string method, string url, JObject body = null)
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return JObject.Parse(method == "GET" ? client.DownloadString(url) : client.UploadString(url, method, body.ToString()));
            }
        }

        [Fact]
        public void OnlineBookingPublishesFreeTimeAndImportsBookings()
        {
            // Random.Next excludes its upper bound, so the port falls between 20000 and 29999.
            int port = new Random().Next(20000, 30000);
            using (var server = new BookingServer(port, "secret"))
            using (var db = new TestDb())
            {
                int patient = Setup(db, new DateTime(1980, 3, 1));
                DateTime day = DateTime.Today.AddDays(3);
                // Patient 0 and type 1 make this row a block starting at 540.
                Appointment(db, 0, day, 540, 1);
                // Only the block exists at this point, so the update turns it into an
                // online-bookable block from 540 to 660 with no patient.
                db.Scalar("UPDATE `appointments` SET `online_bookable` = 1, `patient_id` = NULL, `duration` = 120");
                // The patient's 30-minute appointment at 570 takes 570 to 600 out of the block,
                // leaving 540+30 and 600+60 as free time.
                Appointment(db, patient, day, 570);
                Preferences.Set(OnlineBookingSettings.KeyEnabled, true);
                Preferences.Set(OnlineBookingSettings.KeyServerUrl, server.Url);
                Preferences.Set(OnlineBookingSettings.KeyPracticeKey, "practice");
                Preferences.Set(OnlineBookingSettings.KeySecret, "secret");
                // The settings are saved before the sync is started.
                Preferences.Save();

                OnlineBookingSync.StartIfConfigured();
                // The static field current holds the sync instance that StartIfConfigured created.
                object sync = typeof(OnlineBookingSync).GetField("current", Any).GetValue(null);
                try
                {
                    // Calling Tick runs one sync pass synchronously, which publishes the free time
                    // to the server.
                    Call(sync, "Tick");
                    var free = Http("GET", server.Url + "/api/public/blocks?key=practice")["blocks"].Select(b => (int)b["start"] + "+" + (int)b["duration"]);
                    Assert.Equal(new[] { "540+30", "600+60" }, free);

                    // Books 600 to 630 inside the second free slot. The patient number is "SL"
                    // plus the id padded to six digits, so id 42 gives SL000042, and the birth
                    // date matches the one used in Setup.
                    Http("POST", server.Url + "/api/public/bookings?key=practice", new JObject { ["book_id"] = Book(db), ["date"] = day.ToString("yyyy-MM-dd"),
                        ["start"] = 600, ["duration"] = 30, ["mode"] = "existing", ["patient_number"] = "SL" + patient.ToString("000000"), ["dob"] = "1980-03-01" });
                    // The second pass fetches the booking from the server and imports it as an
                    // appointment.
                    Call(sync, "Tick");
                }
                finally
                {
                    // Stopping in finally keeps the service from running on into other tests when
                    // an assertion fails.
                    OnlineBookingSync.StopService();
                }
                // An imported booking carries an online_ref, which is how it is told apart from
                // the appointments inserted earlier.
                Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM `appointments` WHERE `patient_id` = ?p0 AND `start` = 600 AND `online_ref` IS NOT NULL", patient));
                // After the import the server's queue of bookings for the practice is empty.
                Assert.Empty((JArray)Http("GET", server.Url + "/api/practice/bookings?key=practice")["bookings"]);

                // With every agenda unchecked, none is offered: the page shows them unchecked again.
                using (var page = new SettingsPageOnlineBooking())
                {
                    page.Initialize();
                    // Turns online booking off and unchecks the first book before saving.
                    Field<CheckBox>(page, "enabledCheckBox").Checked = false;
                    Field<CheckedListBox>(page, "booksCheckedListBox").SetItemChecked(0, false);
                    page.Save();
                }
                using (var page = new SettingsPageOnlineBooking())
                {
                    page.Initialize();
                    // A fresh page reads the saved settings, so an empty checked list shows that
                    // the unchecked books were stored.
                    Assert.Empty(Field<CheckedListBox>(page, "booksCheckedListBox").CheckedItems);
                }
            }
        }

        [Fact]
        public void VerifierHashIsHmacOfNumberAndBirthDate()
        {
            // The expected digest is fixed for this exact input, including the leading space and
            // lower-case number, so any change to how Compute normalises the number or formats the
            // date changes the result.
            Assert.Equal("79d72eadbcd6e1ba6d26683beefc191a71dd1aa403fbab45258ca36dfbe9c830", VerifierHash.Compute("secret", " sl000042", new DateTime(1980, 3, 1)));
        }
    }
}
