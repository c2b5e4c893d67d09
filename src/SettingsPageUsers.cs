/*
 * Shows the users stored in MySQL in a one-column grid and lets the operator add, edit and
 * soft-delete them. Initialize loads the id, name, administrator flag and active flag of every
 * non-deleted user into usersTable, which the grid shows through usersBindingSource. The add, edit
 * and delete handlers go through DialogUser or a confirmation box, write to the database, then
 * change usersTable directly so the grid updates without a reload. Every query opens and disposes
 * its own connection from Database.Connection. The handlers that touch usersTable rely on
 * Initialize having run first.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using MySql.Data.MySqlClient;
using Dalritor.Data;

using System.Windows.Forms;

namespace Dalritor {
	[ToolboxItem(false)]
	public class SettingsPageUsers : SettingsPage {
		/// <summary>
		/// In-memory copy of the grid's rows, with columns id, name, administrator and active; the
		/// add, edit and delete handlers change its rows in step with the database.
		/// </summary>
		DataTable usersTable;
		/// <summary>
		/// Created on the first formatting pass over an administrator's name cell, then reused for
		/// every later one.
		/// </summary>
		Font boldFont = null;

		private IContainer components;
		private DataGridView usersDataGridView;
		private Dalritor.UI.SlButton deleteButton;
		private Dalritor.UI.SlButton addButton;
		private Dalritor.UI.SlButton editButton;
		private BindingSource usersBindingSource;
		private DataGridViewTextBoxColumn nameTextBoxColumn;

		/// <summary>
		/// Runs after InitializeComponent, so the border style set here replaces the Fixed3D style
		/// set there.
		/// </summary>
		public SettingsPageUsers() {
			InitializeComponent();

			Dalritor.Theme.DialogChrome.Pillify(addButton, true, "plus");
			Dalritor.Theme.DialogChrome.Pillify(editButton, false, "edit");
			Dalritor.Theme.DialogChrome.Pillify(deleteButton, false, null);
			usersDataGridView.BackgroundColor = Dalritor.Theme.ThemeManager.PaperHigh;
			usersDataGridView.BorderStyle = BorderStyle.None;

			SetIcon(Resources.user);
			SetTitle(Strings.settings_users);
		}

		/// <summary>
		/// Builds a new table on each call, so calling again drops any rows added since. Casts
		/// elsewhere, such as (int)user["id"] and (bool)row["active"], rely on these column types.
		/// </summary>
		public override void Initialize() {
			// Fetch all users from the Database which are not deleted.
			usersTable = new DataTable();
			usersTable.Columns.Add("id", typeof(int));
			usersTable.Columns.Add("name", typeof(string));
			usersTable.Columns.Add("administrator", typeof(bool));
			usersTable.Columns.Add("active", typeof(bool));

			// BeginLoadData turns off notifications, index upkeep and constraints while Load runs;
			// EndLoadData turns them back on.
			usersTable.BeginLoadData();
			using (var connection = Database.Connection)
			using (var command = connection.CreateCommand()) {
				command.CommandText =
					"SELECT `id`, `name`, `administrator`, `active` " +
					"FROM `users` " +
					"WHERE `deleted` = 0 " +
					"ORDER BY `name`";

				using (var reader = command.ExecuteReader()) {
					usersTable.Load(reader);
				}
			}
			usersTable.EndLoadData();

			// Bound only after loading, so the grid receives the complete table.
			usersBindingSource.DataSource = usersTable;
		}

		/// <summary>
		/// Inserts one users row and returns its new id, which addButton_Click stores in the
		/// matching grid row.
		/// </summary>
		private int CreateUser(
			int userGroupId,
			string name, string username, string password,
			string code, string specialization,
			string phone, string email, string address,
			bool provider, bool active, bool administrator
		) {
			// The password is replaced by the result of PasswordHasher.EnsureHashed before it is
			// bound. The three flags are bound as Byte parameters.
			using (var connection = Database.Connection)
			using (var command = connection.CreateCommand()) {
				// Hash the password
				password = PasswordHasher.EnsureHashed(password);

				command.CommandText =
					"INSERT INTO users (user_group_id, name, username, password, code, specialization, phone, email, address, provider, active, administrator) " +
					"VALUES (?userGroupId, ?name, ?username, ?password, ?code, ?specialization, ?phone, ?email, ?address, ?provider, ?active, ?administrator)";

				command.Parameters.Add("userGroupId", MySqlDbType.Int32).Value = userGroupId;
				command.Parameters.Add("name", MySqlDbType.String).Value = name;
				command.Parameters.Add("username", MySqlDbType.String).Value = username;
				command.Parameters.Add("password", MySqlDbType.String).Value = password;
				command.Parameters.Add("code", MySqlDbType.String).Value = code;
				command.Parameters.Add("specialization", MySqlDbType.String).Value = specialization;
				command.Parameters.Add("phone", MySqlDbType.String).Value = phone;
				command.Parameters.Add("email", MySqlDbType.String).Value = email;
				command.Parameters.Add("address", MySqlDbType.String).Value = address;
				command.Parameters.Add("provider", MySqlDbType.Byte).Value = provider;
				command.Parameters.Add("active", MySqlDbType.Byte).Value = active;
				command.Parameters.Add("administrator", MySqlDbType.Byte).Value = administrator;

				command.ExecuteNonQuery();
				// LastInsertedId is a long, so Convert.ToInt32 throws OverflowException if the id
				// is outside the int range.
				return Convert.ToInt32(command.LastInsertedId);
			}
		}

		/// <summary>
		/// Overwrites every editable column of the row with id userId, the password included.
		/// OpenUser fills the dialog with the stored password, so an unchanged password goes
		/// through EnsureHashed again.
		/// </summary>
		private void UpdateUser(
			int userId,
			int userGroupId,
			string name, string username, string password,
			string code, string specialization,
			string phone, string email, string address,
			bool provider, bool active, bool administrator
		) {
			using (var connection = Database.Connection)
			using (var command = connection.CreateCommand()) {
				// Hash the password
				password = PasswordHasher.EnsureHashed(password);

				command.CommandText =
					"UPDATE `users` SET " +
					"`user_group_id` = ?userGroupId, " +
					"`name` = ?name, " +
					"`username` = ?username, " +
					"`password` = ?password, " +
					"`code` = ?code, " +
					"`specialization` = ?specialization, " +
					"`phone` = ?phone, " +
					"`email` = ?email, " +
					"`address` = ?address, " +
					"`provider` = ?provider, " +
					"`active` = ?active, " +
					"`administrator` = ?administrator " +
					"WHERE id = ?userId";

				command.Parameters.Add("?userId", MySqlDbType.Int32).Value = userId;
				command.Parameters.Add("userGroupId", MySqlDbType.Int32).Value = userGroupId;
				command.Parameters.Add("name", MySqlDbType.String).Value = name;
				command.Parameters.Add("username", MySqlDbType.String).Value = username;
				command.Parameters.Add("password", MySqlDbType.String).Value = password;
				command.Parameters.Add("code", MySqlDbType.String).Value = code;
				command.Parameters.Add("specialization", MySqlDbType.String).Value = specialization;
				command.Parameters.Add("phone", MySqlDbType.String).Value = phone;
				command.Parameters.Add("email", MySqlDbType.String).Value = email;
				command.Parameters.Add("address", MySqlDbType.String).Value = address;
				command.Parameters.Add("provider", MySqlDbType.Byte).Value = provider;
				command.Parameters.Add("active", MySqlDbType.Byte).Value = active;
				command.Parameters.Add("administrator", MySqlDbType.Byte).Value = administrator;

				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Counts users who are both administrator and active; DeleteUser uses this to keep the
		/// last administrator from being deleted.
		/// </summary>
		private int GetAdministratorCount() {
			using (var connection = Database.Connection)
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(`id`) FROM `users` WHERE `administrator` = 1 AND `active` = 1";

				return Convert.ToInt32(command.ExecuteScalar());
			}
		}

		/// <summary>
		/// Marks a user as deleted in place of removing the database row, then removes the row from
		/// the grid.
		/// </summary>
		private void DeleteUser(DataRowView user) {
			var id = (int)user["id"];

			// A row whose id is zero or less skips the checks and the database update and is only
			// removed from usersTable.
			if (id > 0) {
				if (id == Program.User.Id) {
					MessageBox.Show(
						Strings.user_unable_to_delete_self,
						Strings.user,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);

					return;
				}

				// Example: when the selected user is an administrator and exactly one active
				// administrator exists, deletion is refused.
				if ((bool)user["administrator"] && GetAdministratorCount() == 1) {
					MessageBox.Show(
						Strings.user_unable_to_delete_only_admin,
						Strings.user,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);

					return;
				}

				// Button2, which is No, is the default, so pressing Enter cancels.
				var result = MessageBox.Show(
					Strings.confirm_delete_user,
					Strings.user,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2
				);

				if (result == DialogResult.No)
					return;

				using (var connection = Database.Connection)
				using (var command = connection.CreateCommand()) {
					command.CommandText =
						"UPDATE `users` SET " +
						"`username` = ?userName, " +
						"`active` = 0, " +
						"`deleted` = 1 " +
						"WHERE `id` = ?userId";

					command.Parameters.Add("?userId", MySqlDbType.Int32).Value = id;
					// The username is overwritten, so the old value no longer appears in the row.
					// "N6" formatting depends on the current culture: under en-US, id 42 gives
					// "__DELETED_42.000000__".
					command.Parameters.Add("?userName", MySqlDbType.String).Value = "__DELETED_" + id.ToString("N6") + "__";

					command.ExecuteNonQuery();
				}
			}

			// Reached only when no guard returned and the user did not answer No. Removing the
			// DataRow also removes it from the grid.
			usersTable.Rows.Remove(user.Row);
		}

		/// <summary>
		/// Loads the full users row, shows it in DialogUser, and on OK saves it and copies the
		/// shown columns back into the grid row.
		/// </summary>
		private void OpenUser(DataRowView user) {
			var id = (int)user["id"];
			if (id == 0) return;

			using (var connection = Database.Connection)
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT * FROM `users` WHERE `id` = ?userId";
				command.Parameters.Add("?userId", MySqlDbType.Int32).Value = id;

				using (var reader = command.ExecuteReader()) {
					// If no row matches, the method returns without showing a dialog.
					if (!reader.Read())
						return;

					using (var dialog = new DialogUser()) {
						dialog.UserId = id;
						// These casts throw InvalidCastException when a column holds NULL, because
						// the reader then returns DBNull.
						dialog.FullName = (string)reader["name"];
						dialog.UserName = (string)reader["username"];
						dialog.Password = (string)reader["password"];
						dialog.UserGroupId = (int)reader["user_group_id"];
						dialog.Code = (string)reader["code"];
						dialog.Specialization = (string)reader["specialization"];
						dialog.Phone = (string)reader["phone"];
						dialog.Email = (string)reader["email"];
						dialog.Address = (string)reader["address"];
						dialog.Provider = (bool)reader["provider"];
						dialog.Administrator = (bool)reader["administrator"];
						dialog.Active = (bool)reader["active"];

						// The dialog is modal while the reader and its connection are still open;
						// UpdateUser opens a second connection.
						if (dialog.ShowDialog(this) == DialogResult.OK) {
							UpdateUser(
								dialog.UserId,
								dialog.UserGroupId,
								dialog.FullName,
								dialog.UserName,
								dialog.Password,
								dialog.Code,
								dialog.Specialization,
								dialog.Phone,
								dialog.Email,
								dialog.Address,
								dialog.Provider,
								dialog.Active,
								dialog.Administrator
							);

							// Only the columns that usersTable holds are refreshed; the grid
							// repaints from them.
							user["name"] = dialog.FullName;
							user["administrator"] = dialog.Administrator;
							user["active"] = dialog.Active;
						}
					}
				}
			}
		}

		/// <summary>
		/// Acts on the current selection, not on the clicked cell. With FullRowSelect, clicking a
		/// row selects it first; a double-click on the header edits whatever row is selected.
		/// </summary>
		void usersDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e) {
			editButton_Click(sender, EventArgs.Empty);
		}

		private void usersDataGridView_SelectionChanged(object sender, EventArgs e) {
			// Edit and Delete are usable only while a row is selected.
			deleteButton.Enabled = editButton.Enabled = (usersDataGridView.SelectedRows.Count > 0);
		}

		/// <summary>
		/// The new row is appended at the end, so it stays out of name order until the next
		/// Initialize.
		/// </summary>
		private void addButton_Click(object sender, EventArgs e) {
			using (var dialog = new DialogUser()) {
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					var userId = CreateUser(
						dialog.UserGroupId,
						dialog.FullName,
						dialog.UserName,
						dialog.Password,
						dialog.Code,
						dialog.Specialization,
						dialog.Phone,
						dialog.Email,
						dialog.Address,
						dialog.Provider,
						dialog.Active,
						dialog.Administrator
					);

					// Add the created user to our list.
					usersTable.Rows.Add(new object[] {
						userId,
						dialog.FullName,
						dialog.Administrator,
						dialog.Active
					});
				}
			}
		}

		private void editButton_Click(object sender, EventArgs e) {
			if (usersDataGridView.SelectedRows.Count > 0) {
				// MultiSelect is off, so index 0 is the only selected row.
				var row = usersDataGridView.SelectedRows[0].DataBoundItem as DataRowView;

				if (row != null)
					OpenUser(row);
			}
		}

		private void deleteButton_Click(object sender, EventArgs e) {
			if (usersDataGridView.SelectedRows.Count > 0) {
				var row = usersDataGridView.SelectedRows[0].DataBoundItem as DataRowView;

				if (row != null)
					DeleteUser(row);
			}
		}

		/// <summary>
		/// Draws the name cell itself: the icon at X+4, the name at X+24, and for inactive users an
		/// "inactive" label 4 px from the right edge.
		/// </summary>
		private void usersDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
			// Draw user icons alongside the name.
			if (e.RowIndex != -1 && e.ColumnIndex == nameTextBoxColumn.Index) {
				var row = usersDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;

				if (row != null) {
					e.PaintBackground(e.ClipBounds, true);

					var isActive = (bool)row["active"];
					// A selected row uses the highlight text colour; otherwise active users use
					// ControlText and inactive users ControlDark.
					var brush = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected
						? SystemBrushes.HighlightText
						: isActive
							? SystemBrushes.ControlText
							: SystemBrushes.ControlDark;

					// row[1] is the name column by position. CellStyle.Font is the bold font when
					// CellFormatting set it, so administrators' names come out bold.
					e.Graphics.DrawString((string)row[1], e.CellStyle.Font, brush, new PointF(e.CellBounds.X + 24, e.CellBounds.Y + 6));
					e.Graphics.DrawImage(!(bool)row["administrator"]
						? isActive ? Resources.user : Resources.user_gray
						: isActive ? Resources.administrator : Resources.administrator_gray,
						new Point(e.CellBounds.X + 4, e.CellBounds.Y + 5)
					);
					const string label = "inactive";
					if (!isActive) {
						var size = e.Graphics.MeasureString(label, e.CellStyle.Font);
						e.Graphics.DrawString(label, e.CellStyle.Font, brush, new PointF(e.CellBounds.Right - size.Width -4, e.CellBounds.Y + 6));
					}
					// Marking the event handled stops the grid from also drawing the bound text.
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Switches administrators' name cells to the shared bold font; CellPainting then draws
		/// with this font.
		/// </summary>
		private void usersDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
			if (e.RowIndex != -1 && e.ColumnIndex == nameTextBoxColumn.Index) {
				var row = usersDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;

				if (row != null && (bool)row["administrator"]) {
					if (boldFont == null) {
						boldFont = new Font(e.CellStyle.Font, FontStyle.Bold);
					}

					e.CellStyle.Font = boldFont;
				}
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// AutoGenerateColumns is false, so the grid shows only nameTextBoxColumn, bound to "name",
		/// even though usersTable has four columns. The grid is read-only and the user cannot add
		/// or delete rows in it. All grid and button handlers are wired here.
		/// </summary>
		private void InitializeComponent() {
			components = new Container();
			var alternatingCellStyle = new DataGridViewCellStyle();
			var resources = new ComponentResourceManager(typeof(SettingsPageUsers));
			usersDataGridView = new DataGridView();
			nameTextBoxColumn = new DataGridViewTextBoxColumn();
			usersBindingSource = new BindingSource(components);
			deleteButton = new Dalritor.UI.SlButton();
			addButton = new Dalritor.UI.SlButton();
			editButton = new Dalritor.UI.SlButton();
			((ISupportInitialize)usersDataGridView).BeginInit();
			((ISupportInitialize)usersBindingSource).BeginInit();
			SuspendLayout();
			//
			// usersDataGridView
			//
			usersDataGridView.AllowUserToAddRows = false;
			usersDataGridView.AllowUserToDeleteRows = false;
			usersDataGridView.AllowUserToResizeRows = false;
			alternatingCellStyle.BackColor = Color.FromArgb(255, 253, 248);
			usersDataGridView.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
			resources.ApplyResources(usersDataGridView, "usersDataGridView");
			usersDataGridView.AutoGenerateColumns = false;
			usersDataGridView.BorderStyle = BorderStyle.Fixed3D;
			usersDataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
			usersDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			usersDataGridView.Columns.AddRange(new DataGridViewColumn[] { nameTextBoxColumn });
			usersDataGridView.DataSource = usersBindingSource;
			usersDataGridView.EnableHeadersVisualStyles = false;
			usersDataGridView.MultiSelect = false;
			usersDataGridView.Name = "usersDataGridView";
			usersDataGridView.ReadOnly = true;
			usersDataGridView.RowHeadersVisible = false;
			usersDataGridView.RowTemplate.Height = 26;
			usersDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			usersDataGridView.CellFormatting += usersDataGridView_CellFormatting;
			usersDataGridView.CellMouseDoubleClick += usersDataGridView_CellMouseDoubleClick;
			usersDataGridView.CellPainting += usersDataGridView_CellPainting;
			usersDataGridView.SelectionChanged += usersDataGridView_SelectionChanged;
			//
			// nameTextBoxColumn
			//
			nameTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			nameTextBoxColumn.DataPropertyName = "name";
			resources.ApplyResources(nameTextBoxColumn, "nameTextBoxColumn");
			nameTextBoxColumn.Name = "nameTextBoxColumn";
			nameTextBoxColumn.ReadOnly = true;
			//
			// deleteButton
			//
			resources.ApplyResources(deleteButton, "deleteButton");
			deleteButton.DialogResult = DialogResult.None;
			deleteButton.Image = null;
			deleteButton.Name = "deleteButton";
			deleteButton.Style = Dalritor.UI.SlButtonStyle.Default;
			deleteButton.Click += deleteButton_Click;
			//
			// addButton
			//
			resources.ApplyResources(addButton, "addButton");
			addButton.DialogResult = DialogResult.None;
			addButton.Image = null;
			addButton.Name = "addButton";
			addButton.Style = Dalritor.UI.SlButtonStyle.Default;
			addButton.Click += addButton_Click;
			//
			// editButton
			//
			resources.ApplyResources(editButton, "editButton");
			editButton.DialogResult = DialogResult.None;
			editButton.Image = null;
			editButton.Name = "editButton";
			editButton.Style = Dalritor.UI.SlButtonStyle.Default;
			editButton.Click += editButton_Click;
			//
			// SettingsPageUsers
			//
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(editButton);
			Controls.Add(addButton);
			Controls.Add(deleteButton);
			Controls.Add(usersDataGridView);
			Name = "SettingsPageUsers";
			resources.ApplyResources(this, "$this");
			((ISupportInitialize)usersDataGridView).EndInit();
			((ISupportInitialize)usersBindingSource).EndInit();
			ResumeLayout(false);
		}
	}
}
