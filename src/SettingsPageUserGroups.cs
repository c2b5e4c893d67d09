/*
 * Lists the user groups that are not marked deleted from the MySQL database in a grid, and lets
 * the user add, edit and soft-delete them. Initialize loads the rows into a DataTable shown
 * through the designer's binding source. Each add, edit or delete writes to the database first and
 * then changes that same table, so the grid updates without a reload. A group's permissions are
 * replaced as a whole after each create or edit, and Initialize must run before any add because
 * new rows go into the table it creates.
 */
using MySql.Data.MySqlClient;
using Dalritor.Theme;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Dalritor {
	[System.ComponentModel.ToolboxItem(false)]
	public partial class SettingsPageUserGroups: SettingsPage {
		/// <summary>
		/// Created in Initialize; its "id" and "description" columns are the ones the grid column
		/// and the handlers read by name.
		/// </summary>
		private DataTable userGroupsTable;

		public SettingsPageUserGroups() {
			this.InitializeComponent();

			DialogChrome.Pillify(this.addButton, primary: true, icon: "plus");
			DialogChrome.Pillify(this.editButton, primary: false, icon: "edit");
			DialogChrome.Pillify(this.deleteButton);
			// Set after InitializeComponent so they replace the designer's Fixed3D border and
			// default background.
			this.userGroupsDataGridView.BackgroundColor = ThemeManager.PaperHigh;
			this.userGroupsDataGridView.BorderStyle = BorderStyle.None;

			this.SetIcon(Resources.group);
			this.SetTitle(Strings.settings_user_groups);
		}

		public override void Initialize() {
			this.userGroupsTable = new DataTable();
			// Declaring typed columns before Load lets the reader's columns map onto them by name,
			// so "id" comes back as int for the casts in the handlers.
			this.userGroupsTable.Columns.Add("id", typeof(int));
			this.userGroupsTable.Columns.Add("description", typeof(string));
			this.userGroupsTable.BeginLoadData();
			using(MySqlConnection connection = Data.Database.Connection)
			using(MySqlCommand command = connection.CreateCommand()) {
				// Later inserts are appended to the table, so new groups show at the bottom until
				// the next load rather than in description order.
				command.CommandText = "SELECT `id`, `description` FROM `user_groups` WHERE `deleted` = 0 ORDER BY `description`";
				using(MySqlDataReader reader = command.ExecuteReader()) {
					this.userGroupsTable.Load(reader);
				}
			}
			this.userGroupsTable.EndLoadData();
			this.userGroupsBindingSource.DataSource = this.userGroupsTable;
		}

		private void userGroupsDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e) {
			// Reuses the edit path, including its guard for an empty selection.
			this.editButton_Click(sender, e);
		}

		private void userGroupsDataGridView_SelectionChanged(object sender, EventArgs e) {
			this.editButton.Enabled = this.deleteButton.Enabled = this.userGroupsDataGridView.SelectedRows.Count > 0;
		}

		private void CreateUserGroup(string description, IEnumerable<Permission> permissions) {
			using(MySqlConnection connection = Data.Database.Connection)
			using(MySqlCommand command = connection.CreateCommand()) {
				command.CommandText = "INSERT INTO `user_groups` (`description`) VALUES (?description)";
				command.Parameters.Add("?description", MySqlDbType.VarString).Value = description;
				command.ExecuteNonQuery();
				// If no positive id comes back, nothing is added to the grid and no permissions
				// are written, though the insert has already run.
				int userGroupId = Convert.ToInt32(command.LastInsertedId);
				if (userGroupId > 0) {
					this.userGroupsTable.Rows.Add(new object[] { userGroupId, description });
					this.UpdatePermission(userGroupId, permissions);
				}
			}
		}

		private void addButton_Click(object sender, EventArgs e) {
			using(DialogUserGroup dialog = new DialogUserGroup()) {
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					this.CreateUserGroup(dialog.Description, dialog.Permissions);
				}
			}
		}

		private void editButton_Click(object sender, EventArgs e) {
			if (this.userGroupsDataGridView.SelectedRows.Count <= 0
			|| !(this.userGroupsDataGridView.SelectedRows[0].DataBoundItem is DataRowView view)) {
				return;
			}
			using(DialogUserGroup dialog = new DialogUserGroup()) {
				// Both values are cast directly, relying on the typed columns set up in
				// Initialize.
				dialog.UserGroupId = (int)view["id"];
				dialog.Description = (string)view["description"];
				if(dialog.ShowDialog(this) != DialogResult.OK) {
					return;
				}
				// The description is saved on its own connection before the permission
				// transaction, so the two writes commit separately.
				using(MySqlConnection connection = Data.Database.Connection)
				using(MySqlCommand command = connection.CreateCommand()) {
					command.CommandText = "UPDATE `user_groups` SET `description` = ?description WHERE `id` = ?userGroupId";
					command.Parameters.Add("?description", MySqlDbType.VarString).Value = dialog.Description;
					command.Parameters.Add("?userGroupId", MySqlDbType.Int32).Value = dialog.UserGroupId;
					command.ExecuteNonQuery();
				}
				this.UpdatePermission(dialog.UserGroupId, dialog.Permissions);
				// The grid row changes only after both database writes return without throwing.
				view.BeginEdit();
				view["description"] = dialog.Description;
				view.EndEdit();
			}
		}

		/// <summary>
		/// Clears and rewrites the group's permissions in one transaction; an exception skips
		/// Commit and the using block disposes the uncommitted transaction. An empty permissions
		/// list leaves the group with none.
		/// </summary>
		private void UpdatePermission(int userGroupId, IEnumerable<Permission> permissions) {
			using(MySqlConnection connection = Data.Database.Connection)
			using(MySqlTransaction transaction = connection.BeginTransaction()) {
				using(MySqlCommand deleteCommand = connection.CreateCommand()) {
					deleteCommand.Transaction = transaction;
					deleteCommand.CommandText = "DELETE FROM `user_group_permissions` WHERE `user_group_id` = ?userGroupId";
					deleteCommand.Parameters.Add("?userGroupId", MySqlDbType.Int32).Value = userGroupId;
					deleteCommand.ExecuteNonQuery();
				}

				using(MySqlCommand insertCommand = connection.CreateCommand()) {
					insertCommand.Transaction = transaction;
					insertCommand.CommandText = "INSERT INTO `user_group_permissions` (`user_group_id`, `permission`)"
					                     +      " VALUES (?userGroupId, ?permission) ON DUPLICATE KEY UPDATE `permission` = ?permission";
					insertCommand.Parameters.Add("?userGroupId", MySqlDbType.Int32).Value = userGroupId;
					// One prepared command is reused, changing only this parameter per permission.
					MySqlParameter permissionParameter = insertCommand.Parameters.Add("?permission", MySqlDbType.VarString);
					foreach(Permission permission in permissions) {
						permissionParameter.Value = permission.Key;
						insertCommand.ExecuteNonQuery();
					}
				}

				transaction.Commit();
			}
		}

		private void deleteButton_Click(object sender, EventArgs e) {
			if (this.userGroupsDataGridView.SelectedRows.Count <= 0
			|| !(this.userGroupsDataGridView.SelectedRows[0].DataBoundItem is DataRowView row)) {
				return;
			}
			int userGroupId = (int)row["id"];
			// Id 0 is never deleted.
			if (userGroupId == 0) {
				return; // Default user group, should be always there
			}
			using(MySqlConnection connection = Data.Database.Connection) {
				using(MySqlCommand selectCommand = connection.CreateCommand()) {
					selectCommand.CommandText = "SELECT COUNT(*) FROM `users` WHERE `user_group_id` = ?userGroupId AND `deleted` = 0";
					selectCommand.Parameters.Add("?userGroupId", MySqlDbType.Int32).Value = userGroupId;
					// MySQL returns COUNT(*) as a 64-bit integer, which is why the result is
					// unboxed as long.
					long usersCount = (long)selectCommand.ExecuteScalar();
					if (usersCount > 0) {
						// For example, 3 active users picks the plural message with 3 formatted
						// in; exactly 1 picks the singular one.
						MessageBox.Show(usersCount == 1 ? Strings.user_group_not_empty_one : string.Format(Strings.user_group_not_empty_plural, usersCount), Strings.error, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
				}

				// Button2 makes No the default, so pressing Enter does not delete.
				if (MessageBox.Show(Strings.confirm_delete_user_group, Strings.user_group, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) {
					return;
				}

				using(MySqlCommand deleteCommand = connection.CreateCommand()) {
					// A soft delete; Initialize's query skips rows with this flag set.
					deleteCommand.CommandText = "UPDATE `user_groups` SET `deleted` = 1 WHERE `id` = ?userGroupId";
					deleteCommand.Parameters.Add("?userGroupId", MySqlDbType.Int32).Value = userGroupId;
					deleteCommand.ExecuteNonQuery();
				}
			}
			// Marks the table row deleted, which removes it from the bound grid.
			row.Delete();
		}
	}
}
