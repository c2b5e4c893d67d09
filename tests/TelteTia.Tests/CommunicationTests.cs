/*
 * Starts helper programs from the stubs folder as a local SMS gateway and SMTP sink, then runs SMS
 * sends, mass mailings, appointment confirmation mail, template rendering and newsletter recipient
 * selection against a per-test TestDb. StandIn picks a free loopback port, launches the helper
 * under mono in a fresh temporary folder and polls until the port accepts connections; the tests
 * then read what the process wrote into that folder. Each CommunicationTests instance opens its
 * own TestDb and signs in the administrator in its constructor, and xUnit disposes it after the
 * test. Practice holds the shared inserts, the mail settings and a reflection call that unwraps
 * Task<List<int>> results.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Dalritor;
using Dalritor.Communication;
using Dalritor.Mail;
using Xunit;

namespace TelteTia.Tests
{
    /// <summary>
    /// Runs a stand-in from stubs/ (built with the tests) on a free loopback port in its own
    /// folder; Dispose stops it.
    /// </summary>
    sealed class StandIn : IDisposable
    {
        /// <summary>
        /// Resolves five directories above the test binaries, so it depends on how deep the build
        /// output folder sits.
        /// </summary>
        public static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs"));
        /// <summary>
        /// The GUID in N format gives each instance its own folder, so outputs from separate tests
        /// do not mix.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "teltetia-" + Guid.NewGuid().ToString("N"));
        public readonly int Port;
        readonly Process process;

        /// <summary>
        /// args receives the chosen port so the helper's command line can include it.
        /// </summary>
        public StandIn(string exe, Func<int, string> args)
        {
            Directory.CreateDirectory(Dir);
            // Binding to port 0 lets the operating system pick a free port. The listener is
            // stopped before the launch so the helper can bind that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The exe path is quoted to allow spaces. The working directory is Dir, so files the
            // helper writes with relative paths land where the tests look.
            process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Stubs, exe) + "\" " + args(Port)) { UseShellExecute = false, WorkingDirectory = Dir });
            // Waits until a TCP connection succeeds, meaning the helper is listening.
            Wait(() => { try { using (new TcpClient("127.0.0.1", Port)) return true; } catch { return false; } });
        }

        public static void Wait(Func<bool> condition)
        {
            // Polls up to 100 times, 100 ms apart, about ten seconds in all. The final assertion
            // checks once more, so a timeout fails the test.
            for (int i = 0; i < 100 && !condition(); i++) Thread.Sleep(100);
            Assert.True(condition());
        }

        public void Dispose()
        {
            process.Kill();
        }
    }

    static class Practice
    {
        public static int AdminId(TestDb db)
        {
            return Convert.ToInt32(db.Scalar("SELECT `id` FROM `users` WHERE `username` = ?p0", TestDb.AdminUsername));
        }

        public static void SignIn(TestDb db)
        {
            Program.User = new User(AdminId(db), "Test Admin", "", true, true, true, TestDb.AdminUsername);
        }

        /// <summary>
        /// The display name is first + " van " + last, with the prefix 'van', initials 'A.' and
        /// birth date fixed, so Anna Dijk becomes "Anna van Dijk".
        /// </summary>
        public static int AddPatient(TestDb db, string first, string last, bool active = true, string mobile = "", string email = "", string emailCc = "")
        {
            db.Scalar("INSERT INTO `patients` (`patient_type_id`, `user_id`, `country_id`, `referrer_id`, `first_name`, `last_name_prefix`, `last_name`, `initials`, `display_name`, `date_of_birth`, `active`, `mobile_number`, `email`, `email_cc`) " +
                "VALUES (1, ?p0, 1, 1, ?p1, 'van', ?p2, 'A.', ?p3, '1980-03-05', ?p4, ?p5, ?p6, ?p7)",
                AdminId(db), first, last, first + " van " + last, active, mobile, email, emailCc);
            return Convert.ToInt32(db.Scalar("SELECT MAX(`id`) FROM `patients`"));
        }

        /// <summary>
        /// Uses book 1, start 510 (08:30) and 20 minutes, which are the values the renderer test
        /// expects.
        /// </summary>
        public static int AddAppointment(TestDb db, int patientId, DateTime date)
        {
            db.Scalar("INSERT INTO `appointments` (`appointment_book_id`, `patient_id`, `user_id`, `date`, `start`, `duration`) VALUES (1, ?p0, ?p1, ?p2, 510, 20)",
                patientId, AdminId(db), date);
            return Convert.ToInt32(db.Scalar("SELECT MAX(`id`) FROM `appointments`"));
        }

        /// <summary>Calls a private member of a form as its own events would.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            // The form installs a WinForms context; awaits inside the call must not wait for it.
            SynchronizationContext.SetSynchronizationContext(null);
            // Only non-public instance methods are searched.
            object result = target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
            // A Task<List<int>> result is waited on via Result, and any other result is returned
            // unchanged.
            return result is Task<List<int>> task ? task.Result : result;
        }

        /// <summary>
        /// Points SMTP at the sink on loopback and saves the settings.
        /// </summary>
        public static void SetMail(int port)
        {
            Preferences.Set("mail.smtp.host", "127.0.0.1");
            Preferences.Set("mail.smtp.port", port);
            Preferences.Set("mail.from.address", "practice@example.test");
            Preferences.Save();
        }

        public static string Mail(StandIn sink)
        {
            // Searches subfolders as well, because the sink writes its .eml files below Dir.
            // Single then requires exactly one mail.
            StandIn.Wait(() => Directory.GetFiles(sink.Dir, "*.eml", SearchOption.AllDirectories).Length > 0);
            return File.ReadAllText(Directory.GetFiles(sink.Dir, "*.eml", SearchOption.AllDirectories).Single());
        }
    }

    public class CommunicationTests : IDisposable
    {
        readonly TestDb db = new TestDb();

        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh database and
        /// sign-in.
        /// </summary>
        public CommunicationTests()
        {
            Practice.SignIn(db);
        }

        public void Dispose()
        {
            db.Dispose();
        }

        [Fact]
        public void SmsToPatient_ReachesTheGateway()
        {
            // The helper is given its URL with a trailing slash and the name of the file it
            // records messages in.
            using (var gateway = new StandIn("sms/bin/Debug/net48/SmsGateway.exe", port => "http://127.0.0.1:" + port + "/ sms.txt"))
            {
                Preferences.Set("sms.server", "http://127.0.0.1:" + gateway.Port + "/");
                Preferences.Save();

                // Send returns true when the gateway accepts the message.
                Assert.True(Sms.Send("0612345678", "See you tomorrow"));

                string received = File.ReadAllText(Path.Combine(gateway.Dir, "sms.txt"));
                // The gateway records each request as JSON with ": " separators, which is what
                // these substrings match.
                Assert.Contains("\"number\": \"0612345678\"", received);
                Assert.Contains("\"message\": \"See you tomorrow\"", received);
            }
        }

        [Fact]
        public void SmsNewsletter_RendersForEachPatient_SkipsThoseWithoutMobile_AndLogs()
        {
            int anna = Practice.AddPatient(db, "Anna", "Dijk", mobile: "0611111111");
            int bert = Practice.AddPatient(db, "Bert", "Dijk");
            using (var gateway = new StandIn("sms/bin/Debug/net48/SmsGateway.exe", port => "http://127.0.0.1:" + port + "/ sms.txt"))
            using (var worker = new DialogSmsMassWorker(new List<int> { anna, bert }) { Template = "Dear [patient_first_name]" })
            {
                Preferences.Set("sms.server", "http://127.0.0.1:" + gateway.Port + "/");
                Preferences.Save();

                // Renders the template with the patient's merge fields, so Anna gets "Dear Anna".
                Practice.Call(worker, "SendSms", anna);
                // Bert has no mobile number, so nothing is sent or logged for him.
                Practice.Call(worker, "SendSms", bert);

                string[] received = File.ReadAllLines(Path.Combine(gateway.Dir, "sms.txt"));
                // One recorded line means a single SMS reached the gateway.
                Assert.Single(received);
                Assert.Contains("Dear Anna", received[0]);
                Assert.Equal("Dear Anna", db.Scalar("SELECT `content` FROM `communication` WHERE `patient_id` = ?p0 AND `type` = 'sms'", anna));
                Assert.Equal(0L, db.Scalar("SELECT COUNT(*) FROM `communication` WHERE `patient_id` = ?p0", bert));

                // A gateway that cannot be reached: nothing is logged, and the run is not a success.
                Preferences.Set("sms.server", "http://127.0.0.1:1/");
                // With the gateway unreachable, Anna's log count stays at 1 and the worker's
                // failed flag is set.
                Practice.Call(worker, "SendSms", anna);
                Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM `communication` WHERE `patient_id` = ?p0", anna));
                Assert.True((bool)typeof(DialogSmsMassWorker).GetField("failed", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(worker));
            }
        }

        [Fact]
        public void EmailNewsletter_SendsThroughSmtp_WithCc_AndLogs()
        {
            int anna = Practice.AddPatient(db, "Anna", "Dijk", email: "anna@example.test", emailCc: "parent@example.test");
            // The sink takes its port and the name of the folder it writes mail into.
            using (var sink = new StandIn("smtp/bin/Debug/net48/SmtpSink.exe", port => port + " mail"))
            using (var worker = new DialogEmailMassWorker(new List<int> { anna }) { Subject = "News", Template = "Hello [patient_first_name]" })
            {
                Practice.SetMail(sink.Port);

                // Sends to the patient's address and also to the CC address, as the two RCPT TO
                // lines show.
                Practice.Call(worker, "SendEmail", anna);

                string mail = Practice.Mail(sink);
                Assert.Contains("RCPT TO:<anna@example.test>", mail);
                Assert.Contains("RCPT TO:<parent@example.test>", mail);
                Assert.Contains("Subject: News", mail);
                Assert.Contains("Hello Anna", mail);
                // The mail is logged with the subject as its description.
                Assert.Equal("News", db.Scalar("SELECT `description` FROM `communication` WHERE `patient_id` = ?p0 AND `type` = 'email'", anna));
            }
        }

        [Fact]
        public void AppointmentConfirmation_IsMailedWithTheAppointment_WhenTurnedOn()
        {
            int anna = Practice.AddPatient(db, "Anna", "Dijk", email: "anna@example.test");
            // Start 510 is 8 hours 30 minutes, rendered as 08:30 in the mail.
            int appointment = Practice.AddAppointment(db, anna, new DateTime(2030, 1, 2));
            var template = new Dalritor.Data.Dental.EmailTemplate { Subject = "Your appointment", Body = "[patient_name], see you at [appointment_time]." };
            template.Save();
            using (var sink = new StandIn("smtp/bin/Debug/net48/SmtpSink.exe", port => port + " mail"))
            {
                Practice.SetMail(sink.Port);
                Preferences.Set(MailNotifications.AutoAppointmentMailKey, true);
                // Selects the saved template by ID as the confirmation template.
                Preferences.Set("mail.templates.appointments.confirmation", template.ID);
                Preferences.Save();

                MailNotifications.AppointmentCreatedOrChanged(anna, appointment, Practice.AdminId(db));

                // The merge fields are filled from the patient and the appointment.
                Assert.Contains("Anna van Dijk, see you at 08:30.", Practice.Mail(sink));
                // The log row is polled for because it may be written after the mail arrives.
                StandIn.Wait(() => Convert.ToInt64(db.Scalar("SELECT COUNT(*) FROM `communication` WHERE `patient_id` = ?p0 AND `description` = 'Your appointment'", anna)) == 1);
            }
        }

        [Fact]
        public void TemplateRenderer_FillsEachMergeField_AndLeavesOthers()
        {
            int anna = Practice.AddPatient(db, "Anna", "Dijk");
            var date = new DateTime(2030, 1, 2);
            var renderer = new TemplateRenderer();
            renderer.AddPatient(anna);
            renderer.AddAppointment(Practice.AddAppointment(db, anna, date));
            renderer.AddUser(Practice.AdminId(db));

            var expected = new Dictionary<string, string>
            {
                ["patient_name"] = "Anna van Dijk",
                ["patient_first_name"] = "Anna",
                ["patient_last_name"] = "van Dijk",
                ["patient_initials"] = "A.",
                ["patient_date_of_birth"] = new DateTime(1980, 3, 5).ToShortDateString(),
                ["appointment_date"] = date.ToShortDateString(),
                ["appointment_time"] = "08:30",
                ["appointment_duration"] = "20",
                ["appointment_user"] = "Test Admin",
                ["user_name"] = "Test Admin",
            };
            // GetTemplateFields must return exactly these ten keys, no more and no less.
            Assert.Equal(expected.Keys.OrderBy(k => k), TemplateRenderer.GetTemplateFields().OrderBy(k => k));
            foreach (var field in expected)
                Assert.Equal("<" + field.Value + ">", renderer.Render("<[" + field.Key.ToUpper() + "]>"));
            // A field the renderer does not know is left in the text as written.
            Assert.Equal("[unknown]", renderer.Render("[unknown]"));
        }

        [Fact]
        public void NewsletterRecipients_AllActive_OrWithoutFutureAppointment()
        {
            int booked = Practice.AddPatient(db, "Booked", "A");
            Practice.AddAppointment(db, booked, DateTime.Today.AddDays(7));
            int seenBefore = Practice.AddPatient(db, "Seen", "B");
            Practice.AddAppointment(db, seenBefore, DateTime.Today.AddDays(-7));
            int inactive = Practice.AddPatient(db, "Inactive", "C", active: false);
            // An appointment at 23:59 today is still ahead.
            int laterToday = Practice.AddPatient(db, "Later", "D");
            // Start 1439 is 23:59 with a 1-minute duration, the last minute of today, inserted
            // with user 1.
            db.Scalar("INSERT INTO `appointments` (`appointment_book_id`, `patient_id`, `user_id`, `date`, `start`, `duration`) VALUES (1, ?p0, 1, CURDATE(), 1439, 1)", laterToday);

            using (var dialog = new DialogEmailMass())
            {
                // By default every active patient is returned, whatever their appointments, so the
                // inactive one is left out.
                Assert.Equal(new[] { booked, seenBefore, laterToday }, ((List<int>)Practice.Call(dialog, "GetPatients")).OrderBy(i => i));

                var noFuture = (System.Windows.Forms.RadioButton)typeof(DialogEmailMass).GetField("noFutureAppointmentsRadioButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                noFuture.Checked = true;
                // Patients with no appointment from today onward qualify, including inactive ones:
                // booked and laterToday drop out, and inactive is now included.
                Assert.Equal(new[] { seenBefore, inactive }, ((List<int>)Practice.Call(dialog, "GetPatients")).OrderBy(i => i));
            }
        }
    }
}
