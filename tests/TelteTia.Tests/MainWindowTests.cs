/*
 * Checks the main window's module toolbar against the signed-in user's group permissions, and the
 * switch-user dialog. Both tests set the static `Program.User` before building the form, since the
 * forms work from that user. The dialog test calls its private loader and accept handler by
 * reflection and then reads `Program.User` to see who is signed in.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Dalritor;
using Dalritor.Forms;
using Xunit;

namespace TelteTia.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Rebuilds the module buttons and returns their captions. `Single` assumes the form holds
        /// exactly one `ToolStrip`.
        /// </summary>
        private static string[] ModuleButtons(FormMain form)
        {
            form.ShowModuleButtons();
            return form.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void MainWindowOffersTheModulesTheUsersGroupMayOpen()
        {
            using (var db = new TestDb())
            {
                // A new group whose only permission is the management module, with one user in it.
                long groupId = Convert.ToInt64(db.Scalar("INSERT INTO `user_groups` (`description`) VALUES ('Desk'); SELECT LAST_INSERT_ID()"));
                db.Scalar("INSERT INTO `user_group_permissions` (`user_group_id`, `permission`) VALUES (?p0, 'modules.management')", groupId);
                long userId = Convert.ToInt64(db.Scalar("INSERT INTO `users` (`user_group_id`, `name`, `username`) VALUES (?p0, 'Desk', 'desk'); SELECT LAST_INSERT_ID()", groupId));

                // Signs in as that user before the form is created.
                Program.User = new User((int)userId, "Desk", "", true, false, false, "desk");
                using (var form = new FormMain())
                {
                    string[] buttons = ModuleButtons(form);
                    // Management is granted and financial is not; patients, the tasks button and
                    // settings appear without any permission row for this group.
                    Assert.Contains(Strings.management, buttons);
                    Assert.DoesNotContain(Strings.financial, buttons);
                    Assert.Contains(Strings.patients, buttons);
                    Assert.Contains("Tasks", buttons);
                    Assert.Contains(Strings.settings, buttons);
                }

                // The admin user, id 1, does get the financial module.
                Program.User = new User(1, "Admin", "", true, true, true, TestDb.AdminUsername);
                using (var form = new FormMain())
                    Assert.Contains(Strings.financial, ModuleButtons(form));
            }
        }

        [Fact]
        public void SwitchUserListsTheOtherActiveUsersWithoutPasswordsAndSignsOneIn()
        {
            using (var db = new TestDb())
            {
                // A second active user in group 1 with a stored password hash.
                long userId = Convert.ToInt64(db.Scalar("INSERT INTO `users` (`user_group_id`, `name`, `username`, `password`) VALUES (1, 'Desk', 'desk', 'pbkdf2$1$x$y'); SELECT LAST_INSERT_ID()"));
                Program.User = new User(1, "Admin", "", true, true, true, TestDb.AdminUsername);
                System.Threading.SynchronizationContext.SetSynchronizationContext(null);
                using (var dialog = new DialogSelectUser())
                {
                    var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                    ((System.Threading.Tasks.Task)typeof(DialogSelectUser).GetMethod("LoadUsers", flags).Invoke(dialog, null)).Wait();
                    var users = (ComboBox)typeof(DialogSelectUser).GetField("usersComboBox", flags).GetValue(dialog);
                    // The signed-in admin is left out, so the list holds only the new user, and
                    // the entry carries no password.
                    var desk = users.Items.OfType<DialogSelectUser.UserFilter>().Single();
                    Assert.Null(desk.Password);
                    users.SelectedItem = desk;
                    // The click handler is called directly with a null sender, as no button is
                    // pressed.
                    typeof(DialogSelectUser).GetMethod("acceptButton_Click", flags).Invoke(dialog, new object[] { null, EventArgs.Empty });
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // Accepting replaces `Program.User` with the chosen user.
                Assert.Equal((int)userId, Program.User.Id);
            }
        }
    }
}
