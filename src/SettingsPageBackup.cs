/*
 * Settings page for backing up and restoring the database through BackupService. The backup and
 * restore calls run on worker threads so the page stays responsive. While an operation runs, its
 * button is disabled and relabelled, and both handlers restore it in finally. A label shows the
 * latest .sql file in the backup folder. It is refreshed on Initialize and after every backup
 * attempt, and a link opens that folder.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dalritor.Data;
using Dalritor.Theme;

namespace Dalritor
{
    /// <summary>
    /// Database backup and restore through <see cref="BackupService"/>;
    /// backups are .sql files in the backup folder.
    /// </summary>
    public class SettingsPageBackup : SettingsPage
    {
        private Label lastBackupLabel;
        private Button backupButton, restoreButton;
        private LinkLabel folderLink;

        public SettingsPageBackup()
        {
            SetIcon(Resources.bank);
            SetTitle("Backup");

            var intro = new Label
            {
                Text = "Back up everything — patients, appointments, invoices — into one " +
                    "file you can keep anywhere. Restoring replays a backup over the current data.",
                AutoSize = true,
                MaximumSize = new Size(500, 0),
                Location = new Point(12, 12)
            };

            backupButton = new Button { Text = "Back up now", Bounds = new Rectangle(12, 76, 150, 34) };
            restoreButton = new Button { Text = "Restore from backup…", Bounds = new Rectangle(170, 76, 180, 34) };
            lastBackupLabel = new Label { AutoSize = true, Location = new Point(12, 124), ForeColor = ThemeManager.InkSoft };
            folderLink = new LinkLabel { Text = "Open the backup folder", AutoSize = true, Location = new Point(12, 148) };

            ThemeManager.PrimaryButton(backupButton);
            ThemeManager.SecondaryButton(restoreButton);
            backupButton.Click += BackupButton_Click;
            restoreButton.Click += RestoreButton_Click;
            folderLink.LinkClicked += (_, __) =>
            {
                // Created first so the folder can be opened even before any backup exists.
                Directory.CreateDirectory(BackupService.BackupsDir);
                Process.Start("explorer.exe", BackupService.BackupsDir);
            };

            Controls.Add(intro);
            Controls.Add(backupButton);
            Controls.Add(restoreButton);
            Controls.Add(lastBackupLabel);
            Controls.Add(folderLink);
        }

        public override void Initialize()
        {
            RefreshLastBackup();
        }

        private void RefreshLastBackup()
        {
            try
            {
                // Takes the file whose name sorts last, not the one written last; the time shown
                // is that file's last write time.
                var latest = Directory.Exists(BackupService.BackupsDir)
                    ? Directory.GetFiles(BackupService.BackupsDir, "*.sql").OrderByDescending(f => f).FirstOrDefault()
                    : null;
                lastBackupLabel.Text = latest == null
                    ? "No backups yet."
                    : "Last backup: " + Path.GetFileName(latest) + " (" + File.GetLastWriteTime(latest).ToString("g") + ")";
            }
            catch (Exception ex)
            {
                // Any error reading the folder is shown in the label instead of propagating out of
                // Initialize.
                lastBackupLabel.Text = "Backup folder unavailable: " + ex.Message;
            }
        }

        private async void BackupButton_Click(object sender, EventArgs e)
        {
            backupButton.Enabled = false;
            backupButton.Text = "Backing up…";
            try
            {
                // Returns the path of the written file, which is shown to the user.
                string file = await System.Threading.Tasks.Task.Run(
                    () => BackupService.Backup(Database.ConnectionString));
                MessageBox.Show("Backup written:\n" + file, "TelteTia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "TelteTia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                backupButton.Enabled = true;
                backupButton.Text = "Back up now";
                // Runs after success or failure so the label reflects whatever file now exists.
                RefreshLastBackup();
            }
        }

        private async void RestoreButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog
            {
                Title = "Restore from backup",
                Filter = "Backup files (*.sql)|*.sql",
                InitialDirectory = Directory.Exists(BackupService.BackupsDir) ? BackupService.BackupsDir : null
            })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                // Button2 (No) is the default so pressing Enter does not confirm replacing the
                // data.
                if (MessageBox.Show(
                        "Restore \"" + Path.GetFileName(dialog.FileName) + "\"?\n\n" +
                        "This REPLACES the current data with the backup. Anything entered since " +
                        "that backup will be lost.",
                        "TelteTia", MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;

                restoreButton.Enabled = false;
                restoreButton.Text = "Restoring…";
                try
                {
                    string file = dialog.FileName;
                    await System.Threading.Tasks.Task.Run(
                        () => BackupService.Restore(Database.ConnectionString, file, null));
                    // Only reports completion; nothing on this page reloads data after a restore.
                    MessageBox.Show("Restore complete. Please restart TelteTia.", "TelteTia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Restore failed: " + ex.Message, "TelteTia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    restoreButton.Enabled = true;
                    restoreButton.Text = "Restore from backup…";
                }
            }
        }
    }
}
