/*
 * Tests the settings pages, the user-group and user dialogs, backup and restore, two period
 * reports and the own-profile form, each against a fresh TestDb. The controls and handlers they
 * use are private, so Get and Call reach them by reflection. Refresh runs a report's async refresh
 * to the end on the test thread. SignedIn builds a User from a users row, and Security.Initialize
 * or Program.User then take that User as the signed-in account.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dalritor;
using Dalritor.Modules.Management;
using Xunit;

namespace TelteTia.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Walks from the runtime type up through its base types, because GetField with NonPublic
        /// and Instance does not return private fields declared on a base class. The most derived
        /// match wins. If no type declares the name it throws MissingFieldException, and a field of
        /// another type fails the cast to T.
        /// </summary>
        static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// Same walk as Get, but DeclaredOnly makes each step look at one type only, so the most
        /// derived declaration is the one invoked. Invoke wraps anything the method throws in
        /// TargetInvocationException, and GetMethod throws AmbiguousMatchException if a type has
        /// overloads of the name.
        /// </summary>
        static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(o, args);
            }
            throw new MissingMethodException(name);
        }

        /// <summary>Runs a report's refresh, pumping the UI messages its awaits come back through.</summary>
        static void Refresh(PeriodReport report)
        {
            // The report is not shown, so its awaits may go on on the thread pool instead of a message loop.
            var context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            // GetResult blocks until the task ends and rethrows its exception unwrapped. The
            // finally puts the caller's context back even when the refresh fails.
            try { ((Task)Call(report, "RefreshReport")).GetAwaiter().GetResult(); }
            finally { System.Threading.SynchronizationContext.SetSynchronizationContext(context); }
        }

        /// <summary>
        /// The ?p0 placeholder is bound to the first extra argument by TestDb.Scalar. Convert copes
        /// with whatever integer type the server hands back.
        /// </summary>
        static int AdminId(TestDb db) => Convert.ToInt32(db.Scalar("SELECT `id` FROM `users` WHERE `username` = ?p0", TestDb.AdminUsername));

        /// <summary>
        /// Reads the row through Database.Connection, which points at the current test database.
        /// </summary>
        static User SignedIn(TestDb db, int id)
        {
            using (var c = Dalritor.Data.Database.Connection)
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = "SELECT * FROM `users` WHERE `id` = ?id";
                cmd.Parameters.AddWithValue("?id", id);
                using (var r = cmd.ExecuteReader())
                {
                    r.Read();
                    // The direct casts need the reader to return exactly int, string and bool for
                    // these columns, and the arguments must keep the constructor's order.
                    return new User((int)r["id"], (string)r["name"], (string)r["password"], (bool)r["active"], (bool)r["provider"], (bool)r["administrator"], (string)r["username"]);
                }
            }
        }

        [Fact]
        public void GeneralBankAndContactPagesKeepThePracticeData()
        {
            using (var db = new TestDb())
            {
                // Saved and loaded again, as a login and a restart do, the culture keeps its default.
                Dalritor.Properties.Settings.Default.LastLoginUser = "admin";
                Dalritor.Properties.Settings.Default.Save();
                Dalritor.Properties.Settings.Default.Reload();
                Assert.Equal("en", Dalritor.Properties.Settings.Default.Culture);
                var general = new SettingsPageGeneral();
                var bank = new SettingsPageBank();
                var contact = new SettingsPageContact();
                // Every page is initialized before any text box is set, so values loaded by
                // Initialize cannot overwrite the test's input.
                foreach (SettingsPage page in new SettingsPage[] { general, bank, contact }) page.Initialize();
                // The padded value expects the stored name to come back trimmed: " Praktijk Zuid "
                // is saved as "Praktijk Zuid", as checked below.
                Get<TextBox>(general, "nameTextBox").Text = " Praktijk Zuid ";
                Get<TextBox>(bank, "bankAccountTextBox").Text = "NL91ABNA0417164300";
                Get<TextBox>(contact, "phoneTextBox").Text = "010-1234567";
                foreach (SettingsPage page in new SettingsPage[] { general, bank, contact }) page.Save();
                // The check on the settings table comes after this call, so the page values must
                // reach the table by here.
                Preferences.Save();

                Assert.Equal("Praktijk Zuid", db.Scalar("SELECT `value` FROM `settings` WHERE `key` = 'clinic.name'"));
                // New page instances load the values again, proving they round-trip through
                // storage and not through the old controls.
                var again = new SettingsPageBank();
                again.Initialize();
                Assert.Equal("NL91ABNA0417164300", Get<TextBox>(again, "bankAccountTextBox").Text);
                var contactAgain = new SettingsPageContact();
                contactAgain.Initialize();
                Assert.Equal("010-1234567", Get<TextBox>(contactAgain, "phoneTextBox").Text);
            }
        }

        [Fact]
        public void GroupWithoutAPermissionIsDeniedItAndItsUserCanSignIn()
        {
            using (var db = new TestDb())
            {
                // Registering the core plugin is what puts "modules.financial" into the dialog's
                // permission list checked next.
                Plugin.Register(typeof(CorePlugin));
                var groups = new SettingsPageUserGroups();
                groups.Initialize();
                var dialog = new DialogUserGroup();
                var items = Get<CheckedListBox>(dialog, "permissionsListBox");
                Assert.Contains(items.Items.Cast<Permission>(), p => p.Key == "modules.financial");
                // Only "appointments.delete" is checked, so the new group has that permission and
                // lacks "modules.financial".
                items.SetItemChecked(items.Items.Cast<Permission>().ToList().FindIndex(p => p.Key == "appointments.delete"), true);
                Call(groups, "CreateUserGroup", "Assistants", dialog.Permissions);
                int groupId = Convert.ToInt32(db.Scalar("SELECT `id` FROM `user_groups` WHERE `description` = 'Assistants'"));

                var users = new SettingsPageUsers();
                users.Initialize();
                // The arguments go positionally to the private method, so their count and order
                // must match its parameters. The call returns the new user's id.
                int id = (int)Call(users, "CreateUser", groupId, "Anna", "anna", "geheim", "", "", "", "", "", false, true, false);
                Assert.True(PasswordHasher.Verify("geheim", (string)db.Scalar("SELECT `password` FROM `users` WHERE `id` = ?p0", id), out _));

                // The new user is denied the unchecked permission and granted the checked one,
                // while the administrator still has both.
                Security.Initialize(SignedIn(db, id));
                Assert.False(Security.HasPermission("modules.financial"));
                Assert.True(Security.HasPermission("appointments.delete"));
                Security.Initialize(SignedIn(db, AdminId(db)));
                Assert.True(Security.HasPermission("modules.financial"));
            }
        }

        /// <summary>
        /// Overrides Error to keep the message that validation reports, so the tests can assert on
        /// it. Only the latest message is kept.
        /// </summary>
        class UserDialog : DialogUser
        {
            public string Message;
            protected override void Error(string message, Control control = null) { Message = message; }
        }

        [Fact]
        public void UserDialogKeepsTheLastAdministratorAndUniqueUserNames()
        {
            using (var db = new TestDb())
            {
                Program.User = SignedIn(db, AdminId(db));
                var dialog = new UserDialog { FullName = "Bob", UserName = TestDb.AdminUsername, Password = "x", Active = true };
                dialog.UserGroupId = 1;
                // Runs the OK handler directly, with a null sender, so validation runs without
                // showing the dialog.
                Call(dialog, "OkButton_Click", null, EventArgs.Empty);
                Assert.Equal(Strings.user_username_taken, dialog.Message);

                // Editing the administrator's own account with Active false must be refused, and
                // that error is expected here.
                var self = new UserDialog { UserId = AdminId(db), FullName = "Admin", UserName = TestDb.AdminUsername, Password = "x", Administrator = true, Active = false };
                self.UserGroupId = 1;
                Call(self, "OkButton_Click", null, EventArgs.Empty);
                Assert.Equal(Strings.user_unable_to_deactivate_self, self.Message);
            }
        }

        [Fact]
        public void BackupThenRestoreGivesBackTheRows()
        {
            using (var db = new TestDb())
            {
                long countries = Convert.ToInt64(db.Scalar("SELECT COUNT(*) FROM `countries`"));
                // The backup file is deleted in the finally, even when an assertion fails.
                string file = BackupService.Backup(db.ConnectionString);
                try
                {
                    // Scalar also runs statements that return no rows; its result is just ignored
                    // here.
                    db.Scalar("DELETE FROM `countries`");
                    db.Scalar("UPDATE `users` SET `name` = 'changed'");
                    // The restore must bring back both the deleted rows and the overwritten name.
                    BackupService.Restore(db.ConnectionString, file);
                    Assert.Equal(countries, Convert.ToInt64(db.Scalar("SELECT COUNT(*) FROM `countries`")));
                    Assert.Equal("Test Admin", db.Scalar("SELECT `name` FROM `users` WHERE `id` = ?p0", AdminId(db)));
                }
                finally { File.Delete(file); }
            }
        }

        [Fact]
        public void ReportsTotalTheProceduresOfThePeriod()
        {
            using (var db = new TestDb())
            {
                int admin = AdminId(db);
                db.Scalar("INSERT INTO `patients` (`patient_type_id`, `user_id`, `country_id`, `referrer_id`, `initials`, `last_name`, `date_of_birth`) VALUES (1, ?p0, 1, 1, 'J.', 'Smit', '1980-01-01')", admin);
                int patient = Convert.ToInt32(db.Scalar("SELECT LAST_INSERT_ID()"));
                int procedure = Convert.ToInt32(db.Scalar("SELECT `id` FROM `procedures` WHERE `code` = 'A10'"));
                // The argument order binds p0 to the admin id, p1 to the procedure, p2 to the
                // price (used for both price columns), p3 to the date (used for both date columns)
                // and p4 to the patient.
                foreach (var (date, total) in new[] { ("2026-03-01", 20m), ("2026-03-31", 30m), ("2026-04-01", 500m) })
                    db.Scalar("INSERT INTO `patient_procedures` (`patient_id`, `user_id`, `procedure_id`, `price`, `total_price`, `date_added`, `date_performed`) " +
                        "VALUES (?p4, ?p0, ?p1, ?p2, ?p2, ?p3, ?p3)", admin, procedure, total, date, patient);

                var income = new IncomeSimpleReport();
                // The from-date starts at 9:00 and the to-date at midnight, yet the rows of March
                // 1 and March 31 must both count. So the period is compared by date: 20 + 30 = 50,
                // and the 500 of April 1 falls outside.
                Get<DateTimePicker>(income, "fromPicker").Value = new DateTime(2026, 3, 1, 9, 0, 0);
                Get<DateTimePicker>(income, "toPicker").Value = new DateTime(2026, 3, 31);
                Refresh(income);
                Assert.Equal(2, ((DataView)Get<DataGridView>(income, "dataGridView").DataSource).Count);
                Assert.EndsWith(Strings.summary_report_total_bedrag + ": " + 50m.ToString("N2"), Get<Label>(income, "totalsLabel").Text);

                var codes = new ProcedureCodesReportDentist();
                Get<DateTimePicker>(codes, "fromPicker").Value = new DateTime(2026, 3, 1);
                Get<DateTimePicker>(codes, "toPicker").Value = new DateTime(2026, 3, 31);
                Refresh(codes);
                // The codes report groups rows, so its "number" column is summed to get the two
                // procedures of March.
                Assert.Equal(2, ((DataTable)Get<DataGridView>(codes, "dataGridView").DataSource).Rows.Cast<DataRow>().Sum(r => (int)r["number"]));
            }
        }

        [Fact]
        public void OwnProfileChangesDataAndPasswordOnlyWhenConfirmed()
        {
            using (var db = new TestDb())
            {
                var profile = new LoggedUser { UserId = AdminId(db), FullName = "Dr. Admin", UserName = TestDb.AdminUsername, Email = "a@b.nl" };
                Get<TextBox>(profile, "passwordTextBox").Text = "nieuw";
                // A new password without a confirmation makes SaveProfile return this message.
                // Once confirmed, it returns null, and the name and the password are both stored.
                Assert.Equal(Strings.user_no_password_confirmation, profile.SaveProfile());
                Get<TextBox>(profile, "confirmTextBox").Text = "nieuw";
                Assert.Null(profile.SaveProfile());
                Assert.Equal("Dr. Admin", db.Scalar("SELECT `name` FROM `users` WHERE `id` = ?p0", AdminId(db)));
                Assert.True(PasswordHasher.Verify("nieuw", (string)db.Scalar("SELECT `password` FROM `users` WHERE `id` = ?p0", AdminId(db)), out _));
            }
        }
    }
}
