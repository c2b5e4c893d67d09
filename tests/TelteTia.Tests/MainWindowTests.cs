using System;
using System.Linq;
using System.Windows.Forms;
using Dalritor;
using Xunit;

namespace TelteTia.Tests
{
    public class MainWindowTests
    {
        private static string[] ModuleButtons(FormMain form)
        {
            form.ShowModuleButtons();
            // Single fails unless the form has exactly one ToolStrip; its item texts are the
            // module buttons.
            return form.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void MainWindowOffersTheModulesTheUsersGroupMayOpen()
        {
            using (var db = new TestDb())
            {
                long groupId = Convert.ToInt64(db.Scalar("INSERT INTO `user_groups` (`description`) VALUES ('Desk'); SELECT LAST_INSERT_ID()"));
                // The group's only permission is modules.management.
                db.Scalar("INSERT INTO `user_group_permissions` (`user_group_id`, `permission`) VALUES (?p0, 'modules.management')", groupId);
                long userId = Convert.ToInt64(db.Scalar("INSERT INTO `users` (`user_group_id`, `name`, `username`) VALUES (?p0, 'Desk', 'desk'); SELECT LAST_INSERT_ID()", groupId));

                Program.User = new User((int)userId, "Desk", "", true, false, false, "desk");
                using (var form = new FormMain())
                {
                    string[] buttons = ModuleButtons(form);
                    Assert.Contains(Strings.management, buttons);
                    Assert.DoesNotContain(Strings.financial, buttons);
                    // Patients, Tasks and settings appear without any group permission.
                    Assert.Contains(Strings.patients, buttons);
                    Assert.Contains("Tasks", buttons);
                    Assert.Contains(Strings.settings, buttons);
                }

                // The administrator built here does see the financial module.
                Program.User = new User(1, "Admin", "", true, true, true, TestDb.AdminUsername);
                using (var form = new FormMain())
                    Assert.Contains(Strings.financial, ModuleButtons(form));
            }
        }
    }
}
