/*
 * Tests that a new practice database gets its schema, seed rows and an administrator who can sign
 * in, and that login refuses bad credentials and rehashes a plain-text password. SignIn drives the
 * real FormLogin through reflection: it puts a private DatabaseInfo holding the test connection
 * string into the database combo, fills both text boxes and invokes the private click handler. It
 * then pumps the message loop until the overridden Error has recorded a message or the dialog
 * result is OK. TestDb supplies the database, its connection string and the admin credentials, and
 * a successful sign-in leaves Program.User set, which the first test reads.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dalritor;
using Dalritor.Data;
using Xunit;

namespace TelteTia.Tests
{
    public class DatabaseTests
    {
        /// <summary>FormLogin with its message box replaced by a recorded message.</summary>
        private class Login : FormLogin
        {
            public string Message;
            /// <summary>
            /// Recording the message instead of showing a modal box keeps the test from blocking,
            /// and the recorded text is what SignIn returns.
            /// </summary>
            protected override void Error(string errorMessage, Control control = null) { Message = errorMessage; }
        }

        /// <summary>Signs in through FormLogin's own button handler; returns its error, or null when signed in.</summary>
        private static string SignIn(string connectionString, string username, string password)
        {
            using (var form = new Login())
            {
                Type t = typeof(FormLogin);
                Func<string, object> field = n => t.GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // DatabaseInfo is a non-public nested type, so it is created by reflection and
                // only its ConnectionString is filled in.
                object info = Activator.CreateInstance(t.GetNestedType("DatabaseInfo", BindingFlags.NonPublic));
                info.GetType().GetProperty("ConnectionString").SetValue(info, connectionString);
                var combo = (ComboBox)field("databaseComboBox");
                combo.Items.Add(info);
                combo.SelectedItem = info;
                ((TextBox)field("usernameTextBox")).Text = username;
                ((TextBox)field("passwordTextBox")).Text = password;
                // The handler is invoked with a null sender and empty event args, as a click would
                // invoke it, but without a visible form.
                t.GetMethod("LoginButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                // Polls at most 200 times with 50 ms sleeps, about ten seconds in all, pumping
                // messages so work the handler hands back to the UI thread can finish.
                for (int i = 0; i < 200 && form.Message == null && form.DialogResult != DialogResult.OK; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                // If neither outcome arrives in time the test fails here rather than returning
                // null, which callers would read as a successful sign-in.
                Assert.True(form.Message != null || form.DialogResult == DialogResult.OK, "login did not finish");
                return form.Message;
            }
        }

        [Fact]
        public void NewPracticeHasSchemaSeedsAndAnAdministratorWhoCanSignIn()
        {
            using (var db = new TestDb())
            {
                string script = new System.IO.StreamReader(typeof(DatabaseBootstrap).Assembly.GetManifestResourceStream("Dalritor.practice-schema.sql")).ReadToEnd();
                // The expected count is the number of "CREATE TABLE" occurrences in the embedded
                // script, because splitting gives one more piece than separators: 3 statements
                // give 4 pieces, so 3 tables.
                Assert.Equal(script.Split(new[] { "CREATE TABLE" }, StringSplitOptions.None).Length - 1,
                    Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = DATABASE()")));
                Assert.Equal(4L, Convert.ToInt64(db.Scalar("SELECT COUNT(*) FROM `materials`")));
                Assert.Equal(1L, Convert.ToInt64(db.Scalar("SELECT COUNT(*) FROM `procedures` WHERE `code` = 'A10'")));
                Assert.Equal(1L, Convert.ToInt64(db.Scalar("SELECT COUNT(*) FROM `appointment_books`")));
                Assert.True(Convert.ToInt64(db.Scalar("SELECT COUNT(*) FROM `countries`")) > 200);

                Assert.Null(SignIn(db.ConnectionString, TestDb.AdminUsername, TestDb.AdminPassword));
                Assert.Equal(TestDb.AdminUsername, Program.User.Username);
                Assert.True(Program.User.Administrator);

                // Creating a practice again under the same database name must throw
                // BootstrapException with "already exists", leaving the existing practice in
                // place.
                var again = Assert.Throws<DatabaseBootstrap.BootstrapException>(() => DatabaseBootstrap.CreateLocalPractice(
                    "127.0.0.1", 3306, TestDb.ServerUser, TestDb.ServerPassword, db.Name, "x", "x", "x"));
                Assert.Contains("already exists", again.Message);
            }
        }

        [Fact]
        public void LoginRefusesWrongPasswordAndEmptyNameAndRehashesAnOldPassword()
        {
            using (var db = new TestDb())
            {
                Assert.Equal("Invalid username or password.", SignIn(db.ConnectionString, TestDb.AdminUsername, "wrong"));
                Assert.Equal("Invalid username or password.", SignIn(db.ConnectionString, "", TestDb.AdminPassword));

                // The password column is overwritten with plain text; the sign-in below must still
                // accept it and store a hash in its place that verifies and needs no further
                // rehash.
                db.Scalar("UPDATE `users` SET `password` = 'plain-old' WHERE `username` = ?p0", TestDb.AdminUsername);
                Assert.Null(SignIn(db.ConnectionString, TestDb.AdminUsername, "plain-old"));
                string stored = (string)db.Scalar("SELECT `password` FROM `users` WHERE `username` = ?p0", TestDb.AdminUsername);
                Assert.NotEqual("plain-old", stored);
                Assert.True(PasswordHasher.Verify("plain-old", stored, out bool needsRehash));
                Assert.False(needsRehash);
            }
        }
    }
}
