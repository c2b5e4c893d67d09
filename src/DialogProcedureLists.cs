/*
 * Manages procedure lists stored in MySQL through a resizable WinForms dialog. It loads the lists
 * that have `active` = 1 and owner-draws them, showing in bold the one whose id is stored in the
 * "procedure_list_id" preference. The user can add, rename, soft-delete and activate lists, and
 * can move a list with its categories and procedures to and from XML. The `procedureListId` field
 * holds that preference value, and the drawing, enabling, activate and delete code all compare
 * against it. Export nests one query per level (list, categories, procedures); import passes a
 * single XmlReader down the same three levels, and each level returns on its own end element.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using MySql.Data;
using MySql.Data.MySqlClient;

namespace Dalritor
{
	public class DialogProcedureLists : FormBase
	{
		/// <summary>
		/// An in-memory row of `procedure_lists`. Because the list box is Sorted, it orders items
		/// by ToString, which returns Name.
		/// </summary>
		private class ProcedureList
		{
			public int Id { get; }

			/// <summary>
			/// Name is settable so that a rename can update the existing list item without
			/// replacing it.
			/// </summary>
			public string Name { get; set; }

			public ProcedureList(int id, string name)
			{
				Id = id;
				Name = name;
			}

			public override string ToString()
			{
				return Name;
			}
		};
		/// <summary>
		/// Id of the active list. It is read from preferences in LoadProcedureLists and changed
		/// only by activateButton_Click. The parameters and local of the same name in the export
		/// and import methods hide this field.
		/// </summary>
		private int procedureListId;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button acceptButton;
		private System.Windows.Forms.ListBox procedureListsListBox;
		private System.Windows.Forms.ContextMenuStrip procedureListContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button editButton;
		private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
		private System.Windows.Forms.Button activateButton;
		private System.Windows.Forms.Button importButton;
		private System.Windows.Forms.ToolStripMenuItem activateToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.Button exportButton;

		public DialogProcedureLists()
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();

			// These lines run after InitializeComponent, which sets FixedDialog and no maximize
			// box. Moving them before that call would undo them.
			FormBorderStyle = FormBorderStyle.Sizable;
			MaximizeBox = true;

			ModernizeUi();

			// Any load failure is swallowed here, so the dialog opens with whatever items were
			// added before the error.
			try
			{
				LoadProcedureLists();
			}
			catch (Exception)
			{
			}
		}

		private void ModernizeUi()
		{
			Theme.DialogChrome.Pillify(addButton, true);
			Theme.DialogChrome.Pillify(importButton);
			Theme.DialogChrome.Pillify(editButton);
			Theme.DialogChrome.Pillify(exportButton);
			Theme.DialogChrome.Pillify(deleteButton);
			Theme.DialogChrome.Pillify(activateButton);
			Theme.DialogChrome.Pillify(acceptButton);
			// The form is now sizable, so this sets how far the user can shrink it.
			MinimumSize = new Size(480, 500);
		}

		private void LoadProcedureLists()
		{
			// Clearing first means a repeated call does not duplicate entries.
			procedureListsListBox.Items.Clear();

			using (var databaseConnection = Data.Database.Connection)
			using (var databaseCommand = databaseConnection.CreateCommand())
			{
				procedureListId = Preferences.GetInt("procedure_list_id");

				// Rows set to `active` = 0 by deleteButton_Click are left out here but stay in the
				// table.
				databaseCommand.CommandText = "SELECT `id`, `description` FROM `procedure_lists` WHERE `active` = 1 ORDER BY `description`";

				using (var reader = databaseCommand.ExecuteReader())
				{
					while (reader.Read())
					{
						// The casts require an integer `id` and a non-null `description`. A NULL
						// description throws InvalidCastException at this point.
						ProcedureList procedureList = new ProcedureList((int)reader["id"], (string)reader["description"]);

						procedureListsListBox.Items.Add(procedureList);
					}
				}
			}
		}

		private void procedureListsListBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			// A ListBox raises DrawItem with index -1 when it has no items.
			if (e.Index == -1)
				return;
			var procedureList = procedureListsListBox.Items[e.Index] as ProcedureList;
			if (procedureList == null)
				return;

			bool isSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

			// The background and the accent bar both change colour when the item is selected.
			using (var backgroundBrush = new SolidBrush(isSelected ? Theme.ThemeManager.PetrolTint : Theme.ThemeManager.PaperHigh))
				e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
			// The accent bar is 3 px wide, inset 4 px from the top and bottom. For a 20 px item it
			// runs from Y+4 to Y+16.
			using (var accentBrush = new SolidBrush(isSelected ? Theme.ThemeManager.Petrol : Theme.ThemeManager.Line))
				e.Graphics.FillRectangle(accentBrush, new Rectangle(e.Bounds.X + 4, e.Bounds.Y + 4, 3, e.Bounds.Height - 8));

			// Only the active list gets a bold copy of the list box font.
			Font itemFont = procedureListId == procedureList.Id ? new Font(procedureListsListBox.Font, FontStyle.Bold) : procedureListsListBox.Font;
			TextRenderer.DrawText(e.Graphics, procedureList.Name, itemFont, Rectangle.FromLTRB(e.Bounds.Left + 14, e.Bounds.Top - 1, e.Bounds.Right, e.Bounds.Bottom), Theme.ThemeManager.Ink, TextFormatFlags.VerticalCenter);
			if (procedureListId == procedureList.Id)
			{
				// The name is measured in the same font it was drawn in, so the suffix starts
				// right after it. A name 80 px wide places the suffix at Left + 94.
				int nameWidth = TextRenderer.MeasureText(procedureList.Name, itemFont).Width;

				TextRenderer.DrawText(e.Graphics, Resources.lang_procedure_list_active, procedureListsListBox.Font, Rectangle.FromLTRB(e.Bounds.Left + nameWidth + 14, e.Bounds.Top - 1, e.Bounds.Right, e.Bounds.Bottom), Theme.ThemeManager.Petrol, TextFormatFlags.VerticalCenter);
			}
		}

		private void procedureListsListBox_MouseClick(object sender, MouseEventArgs e)
		{
			// A right click first selects the item under the cursor, so the menu handlers, which
			// read SelectedItem, act on that item.
			if (e.Button == MouseButtons.Right)
			{
				int index = procedureListsListBox.IndexFromPoint(e.Location);
				if (index != -1)
				{
					procedureListsListBox.SelectedIndex = index;
					procedureListContextMenuStrip.Show(procedureListsListBox, e.Location);
				}
			}
		}

		private void procedureListsListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Edit, delete and export need a selection. Activate is enabled only for a list that
			// is not already active, and the active list cannot be deleted.
			editButton.Enabled = deleteButton.Enabled = exportButton.Enabled = procedureListsListBox.SelectedItem != null;
			if (procedureListsListBox.SelectedItem is ProcedureList item)
			{
				activateButton.Enabled = item.Id != procedureListId;
				if (item.Id == procedureListId)
				{
					deleteButton.Enabled = false;
				}
			}
		}

		private void activateButton_Click(object sender, EventArgs e)
		{

			// The context menu item runs this handler too, so the guard repeats the button's
			// enabling rule.
			if (procedureListsListBox.SelectedItem is ProcedureList item && item.Id != procedureListId)
			{
				// Confirm the operation
				if (MessageBox.Show(Resources.lang_procedure_list_activate, Resources.lang_procedure_list, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;

				// The field is updated before Invalidate so that DrawItem moves the bold marker on
				// repaint. The preference is then saved to disk.
				procedureListId = item.Id;
				procedureListsListBox.Invalidate();

				Preferences.Set("procedure_list_id", procedureListId);
				Preferences.Save();

				activateButton.Enabled = false;
			}
		}


		private void deleteButton_Click(object sender, EventArgs e)
		{

			// The active list is refused here as well, since the menu item bypasses the button
			// state.
			if (procedureListsListBox.SelectedItem is ProcedureList procedureList && procedureList.Id != procedureListId)
			{
				// Confirm the operation
				if (MessageBox.Show(Resources.lang_procedure_list_delete_confirm, Resources.lang_procedure_list_delete, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;

				using (var databaseConnection = Data.Database.Connection)
				using (var databaseCommand = databaseConnection.CreateCommand())
				{
					// A soft delete: only the flag changes, and the list's categories and
					// procedures are not touched.
					databaseCommand.CommandText = "UPDATE `procedure_lists` SET `active` = 0 WHERE `id` = ?procedureListId";
					databaseCommand.Parameters.Add("?procedureListId", MySqlDbType.Int32).Value = procedureList.Id;

					databaseCommand.ExecuteNonQuery();
				}

				// The item is removed only after ExecuteNonQuery returns. If that call throws, the
				// exception leaves the handler and the item stays.
				procedureListsListBox.Items.Remove(procedureList);
			}
		}


		private void editButton_Click(object sender, EventArgs e)
		{
			if (procedureListsListBox.SelectedItem is not ProcedureList procedureList)
				return;

			using var dialog = new DialogProcedureListEdit();
			// Prefills the edit dialog with the current name.
			dialog.Description = procedureList.Name;

			if (dialog.ShowDialog(this) != DialogResult.OK)
				return;

			// The in-memory name and the repaint come before the UPDATE runs.
			procedureList.Name = dialog.Description;
			procedureListsListBox.Invalidate();

			using var databaseConnection = Data.Database.Connection;
			using var databaseCommand = databaseConnection.CreateCommand();
			databaseCommand.CommandText = "UPDATE `procedure_lists` SET `description` = ?description WHERE `id` = ?procedureListId";
			databaseCommand.Parameters.Add("?description", MySqlDbType.VarChar).Value = procedureList.Name;
			databaseCommand.Parameters.Add("?procedureListId", MySqlDbType.Int32).Value = procedureList.Id;
			databaseCommand.ExecuteNonQuery();
		}


		private void addButton_Click(object sender, EventArgs e)
		{
			// Get the values
			using var dialog = new DialogProcedureListEdit();
			if (dialog.ShowDialog(this) != DialogResult.OK)
				return;

			// Insert record into database
			using var databaseConnection = Data.Database.Connection;
			using var databaseCommand = databaseConnection.CreateCommand();

			// Only `description` is given; every other column takes its database default.
			databaseCommand.CommandText = "INSERT INTO `procedure_lists` (`description`) VALUES (?description)";

			databaseCommand.Parameters.Add("?description", MySqlDbType.VarChar).Value = dialog.Description;

			databaseCommand.ExecuteNonQuery();

			// LastInsertedId is the auto-increment id MySQL reports for this insert. When it is
			// not positive, nothing is added to the list box.
			int id = Convert.ToInt32(databaseCommand.LastInsertedId);
			if (id > 0)
			{
				ProcedureList procedureList = new ProcedureList(id, dialog.Description);
				procedureListsListBox.Items.Add(procedureList);
			}
		}

		private void procedureListContextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			// Copies the button states set in SelectedIndexChanged. The edit and export items are
			// not changed here.
			activateToolStripMenuItem.Enabled = activateButton.Enabled;
			deleteToolStripMenuItem.Enabled = deleteButton.Enabled;
		}

		private void procedureListsListBox_MouseDown(object sender, MouseEventArgs e)
		{
			// MouseDown forwards to the click handler, so the right-button select and the menu
			// happen on press.
			procedureListsListBox_MouseClick(sender, e);
		}
		/// <summary>
		/// Writes the whole document into memory before asking for a file name, so an exception in
		/// a query leaves no file behind. The result has the form procedures[description] &gt;
		/// category[description] &gt; procedure[code, description, price, priceFixed, flags,
		/// quantityPrompt].
		/// </summary>
		private async Task ExportXml(int procedureListId)
		{
			XmlWriterSettings settings = new XmlWriterSettings
			{
				Async = true,
				Indent = true,
				Encoding = UTF8Encoding.UTF8
			};

			UseWaitCursor = true;

			using (MemoryStream output = new MemoryStream())
			{
				using (XmlWriter xmlWriter = XmlWriter.Create(output, settings))
				{
					// The description attribute must be written before any child element. That is
					// why this scalar query runs before ExportProcedureCategories.
					await xmlWriter.WriteStartElementAsync(null, "procedures", null);

					using (var connection = Data.Database.Connection)
					{
						using (var command = connection.CreateCommand())
						{
							command.CommandText = "SELECT `description` FROM `procedure_lists` WHERE `id` = ?procedureListId";
							command.Parameters.Add("?procedureListId", MySqlDbType.Int32).Value = procedureListId;

							object result = await command.ExecuteScalarAsync();
							// Null means no row has that id; the method then returns without
							// offering to save.
							if (result == null)
							{
								return;
							}
							await xmlWriter.WriteAttributeStringAsync(null, "description", null, ((string)result).Trim());
						}

						await ExportProcedureCategories(procedureListId, xmlWriter);
					}

					await xmlWriter.WriteEndElementAsync();
					// Flushing pushes the buffered XML into the MemoryStream before ToArray reads
					// it; the writer is still open at this point.
					await xmlWriter.FlushAsync();

					UseWaitCursor = false;

					using var saveFileDialog = new SaveFileDialog();
					saveFileDialog.Filter = "XML Files (*.xml)|*.xml";
					if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
					{
						try
						{
							// Write errors are shown to the user instead of being thrown out of
							// the async event handler.
							File.WriteAllText(saveFileDialog.FileName, UTF8Encoding.UTF8.GetString(output.ToArray()));
						}
						catch (Exception ex)
						{
							MessageBox.Show(this, ex.Message, Resources.lang_procedure_list, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
			}
		}

		/// <summary>
		/// Exports every category of the list, because this query has no `active` filter.
		/// ExportProcedureCategoryProcedures gets a connection from Data.Database.Connection while
		/// this reader is still open. A MySqlConnection allows only one open reader, so the two
		/// calls must not share a connection.
		/// </summary>
		private async Task ExportProcedureCategories(int procedureListId, XmlWriter xmlWriter)
		{
			using (var connection = Data.Database.Connection)
			{
				using (var command = connection.CreateCommand())
				{
					command.CommandText = "SELECT * FROM procedure_categories WHERE procedure_list_id = ?procedureListId";
					command.Parameters.Add("?procedureListId", MySqlDbType.Int32).Value = procedureListId;


					using (var reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// The description attribute must be written right after the start
							// element and before the nested procedure elements.
							await xmlWriter.WriteStartElementAsync(null, "category", null);
							await xmlWriter.WriteAttributeStringAsync(null, "description", null, ((string)reader["description"]).Trim());
							await ExportProcedureCategoryProcedures((int)reader["id"], xmlWriter);
							await xmlWriter.WriteEndElementAsync();
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes only procedures with `active` = 1, each as an empty element that carries all its
		/// values as attributes.
		/// </summary>
		private async Task ExportProcedureCategoryProcedures(int procedureCategoryId, XmlWriter xmlWriter)
		{
			using (var connection = Data.Database.Connection)
			{
				using (var command = connection.CreateCommand())
				{
					command.CommandText = "SELECT * FROM `procedures` WHERE `procedure_category_id` = ?procedureCategoryId AND `active` = 1";
					command.Parameters.Add("?procedureCategoryId", MySqlDbType.Int32).Value = procedureCategoryId;

					using (var reader = await command.ExecuteReaderAsync())
					{
						while (reader.Read())
						{
							// decimal.ToString() follows the current culture, so a comma separator
							// is turned into a point. For example, "12,50" becomes "12.50", which
							// Import parses under en-US.
							string price = Convert.ToDecimal(reader["price"]).ToString().Replace(',', '.');
							await xmlWriter.WriteStartElementAsync(null, "procedure", null);
							await xmlWriter.WriteAttributeStringAsync(null, "code", null, ((string)reader["code"]));
							await xmlWriter.WriteAttributeStringAsync(null, "description", null, ((string)reader["description"]).Trim());
							await xmlWriter.WriteAttributeStringAsync(null, "price", null, price);
							// "True" and "False" are the strings that bool.TryParse accepts on
							// import.
							await xmlWriter.WriteAttributeStringAsync(null, "priceFixed", null, ((bool)reader["price_fixed"]) ? "True" : "False");
							await xmlWriter.WriteAttributeStringAsync(null, "flags", null, ((int)reader["element_flags"]).ToString());
							await xmlWriter.WriteAttributeStringAsync(null, "quantityPrompt", null, ((bool)reader["quantity_prompt"]) ? "True" : "False");

							await xmlWriter.WriteEndElementAsync();
						}
					}
				}
			}
		}

		/// <summary>
		/// The export menu item and the export button run the same path with the selected list's
		/// id.
		/// </summary>
		private async void exportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (procedureListsListBox.SelectedItem is ProcedureList procedureList)
			{
				await ExportXml(procedureList.Id);
			}
		}

		private async void importButton_Click(object sender, EventArgs e)
		{
			using var openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "XML Files (*.xml)|*.xml";
			openFileDialog.Title = "Import";
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				// Import only starts after a file is chosen; a cancelled dialog does nothing.
				await Import(openFileDialog.FileName);
			}
		}

		/// <summary>
		/// Returns the new auto-increment id. Callers treat 0 as failure and stop reading.
		/// </summary>
		private async Task<int> CreateProcedureList(string description)
		{
			using (var connection = Data.Database.Connection)
			{
				using (var command = connection.CreateCommand())
				{
					command.CommandText = "INSERT INTO `procedure_lists` (`description`) VALUES (?description)";
					command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;

					await command.ExecuteNonQueryAsync();

					return Convert.ToInt32(command.LastInsertedId);
				}
			}
		}

		/// <summary>
		/// Inserts a category linked to the given list and returns its id in the same way as
		/// CreateProcedureList.
		/// </summary>
		private async Task<int> CreateProcedureCategory(int procedureListId, string description)
		{
			using (var connection = Data.Database.Connection)
			{
				using (var command = connection.CreateCommand())
				{
					command.CommandText = "INSERT INTO `procedure_categories` (`procedure_list_id`, `description`) VALUES (?procedureListId, ?description)";
					command.Parameters.Add("?procedureListId", MySqlDbType.Int32).Value = procedureListId;
					command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;

					await command.ExecuteNonQueryAsync();

					return Convert.ToInt32(command.LastInsertedId);
				}
			}
		}

		/// <summary>
		/// Reads only the attributes of the current element and never advances the reader, so the
		/// caller's loop position is unchanged.
		/// </summary>
		private async Task CreateProcedure(XmlReader reader, int procedureListId, int procedureCategoryId)
		{
			if (reader.HasAttributes)
			{
				string code = reader.GetAttribute("code");
				// A procedure with no code, or only whitespace, is skipped. Missing or unparsable
				// fields fall back to "", 0 or false.
				if (string.IsNullOrWhiteSpace(code))
				{
					return;
				}
				string description = reader.GetAttribute("description") ?? "";
				// The decimal is parsed with the current culture, which Import has set to en-US so
				// that "12.50" reads as 12.50.
				decimal price = decimal.TryParse(reader.GetAttribute("price"), out decimal p) ? p : 0;
				bool priceFixed = bool.TryParse(reader.GetAttribute("priceFixed"), out bool pf) ? pf : false;
				int flags = int.TryParse(reader.GetAttribute("flags"), out int f) ? f : 0;
				bool quantityPrompt = bool.TryParse(reader.GetAttribute("quantityPrompt"), out bool qp) ? qp : false;

				using (var connection = Data.Database.Connection)
				{
					using (var command = connection.CreateCommand())
					{
						command.CommandText = "INSERT INTO `procedures` (`procedure_category_id`, `procedure_list_id`, `code`, `description`, `price`, `price_fixed`, `element_flags`, `quantity_prompt`) VALUES (?procedureCategoryId, ?procedureListId, ?code, ?description, ?price, ?priceFixed, ?elementFlags, ?quantityPrompt)";
						command.Parameters.Add("?procedureCategoryId", MySqlDbType.Int32).Value = procedureCategoryId;
						command.Parameters.Add("?procedureListId", MySqlDbType.Int32).Value = procedureListId;
						command.Parameters.Add("?code", MySqlDbType.VarChar).Value = code;
						command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
						command.Parameters.Add("?price", MySqlDbType.Decimal).Value = price;
						command.Parameters.Add("?priceFixed", MySqlDbType.Bit).Value = priceFixed;
						command.Parameters.Add("?elementFlags", MySqlDbType.Int32).Value = flags;
						command.Parameters.Add("?quantityPrompt", MySqlDbType.Bit).Value = quantityPrompt;

						await command.ExecuteNonQueryAsync();
					}
				}
			}
		}

		/// <summary>
		/// Creates a new list from the file instead of merging into an existing one.
		/// </summary>
		private async Task Import(string fileName)
		{
			int procedureListId = 0;

			UseWaitCursor = true;

			var previousCultureInfo = Thread.CurrentThread.CurrentCulture;
			// Exported prices use '.' as the decimal separator, so parsing runs under en-US. The
			// user's culture is restored after the catch.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			try
			{

				XmlReaderSettings settings = new XmlReaderSettings
				{
					Async = true
				};

				using (var stream = File.OpenRead(fileName))
				using (var reader = XmlReader.Create(stream, settings))
				{
					// Each <procedures> element creates a separate list. Only the last id is kept,
					// so only that list appears in the list box afterwards.
					while (await reader.ReadAsync())
					{
						if (reader.NodeType == XmlNodeType.Element
							&& reader.Name == "procedures")
						{
							procedureListId = await CreateProcedureList(reader.GetAttribute("description"));
							if (procedureListId == 0)
							{
								return;
							}
							await ImportCategories(reader, procedureListId);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Rows inserted before the error stay in the database. If a list id was already
				// created, that list is still added to the list box below.
				MessageBox.Show(this, ex.Message, Resources.lang_procedure_list, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			Thread.CurrentThread.CurrentCulture = previousCultureInfo;

			// The description is read back from the database instead of the file. Selecting the
			// new item raises SelectedIndexChanged, which sets the button states.
			if (procedureListId > 0)
			{
				using (var connection = Data.Database.Connection)
				{
					using (var command = connection.CreateCommand())
					{
						command.CommandText = "SELECT `description` FROM `procedure_lists` WHERE `id` = ?procedureListId";
						command.Parameters.Add("?procedureListId", MySqlDbType.Int32).Value = procedureListId;

						object result = await command.ExecuteScalarAsync();
						if (result != null)
						{
							ProcedureList procedureList = new ProcedureList(procedureListId, (string)result);
							procedureListsListBox.Items.Add(procedureList);
							procedureListsListBox.SelectedItem = procedureList;
						}
					}
				}
			}

			UseWaitCursor = false;
		}

		/// <summary>
		/// Consumes nodes up to &lt;/procedures&gt;, so the outer loop in Import carries on after
		/// that element.
		/// </summary>
		private async Task ImportCategories(XmlReader reader, int procedureListId)
		{
			while (await reader.ReadAsync())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						{
							if (reader.Name == "category")
							{
								int procedureCategoryId = await CreateProcedureCategory(procedureListId, reader.GetAttribute("description"));
								// A zero id ends this method early. Import's loop then keeps
								// scanning the rest of the file for further <procedures> elements.
								if (procedureCategoryId == 0)
								{
									return;
								}
								await ImportCategoryProcedures(reader, procedureListId, procedureCategoryId);
							}
							break;
						}

					case XmlNodeType.EndElement:
						{
							if (reader.Name == "procedures")
							{
								return;
							}
							break;
						}
				}
			}
		}

		/// <summary>
		/// Inserts each &lt;procedure&gt; element and ignores any other element until
		/// &lt;/category&gt; hands control back to ImportCategories.
		/// </summary>
		private async Task ImportCategoryProcedures(XmlReader reader, int procedureListId, int procedureCategoryId)
		{
			while (await reader.ReadAsync())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						if (reader.Name == "procedure")
						{
							await CreateProcedure(reader, procedureListId, procedureCategoryId);
						}
						break;
					case XmlNodeType.EndElement:
						if (reader.Name == "category")
						{
							return;
						}
						break;
				}
			}
		}

		private async void exportButton_Click(object sender, EventArgs e)
		{
			if (procedureListsListBox.SelectedItem is ProcedureList procedureList)
			{
				await ExportXml(procedureList.Id);
			}
		}

		private void procedureListsListBox_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// IndexFromPoint returns -1 when the double click lands on empty space below the
			// items.
			int index = procedureListsListBox.IndexFromPoint(e.Location);
			if (index != -1 && procedureListsListBox.Items[index] is ProcedureList)
			{
				// The first click of the double click has already selected the item.
				// editButton_Click uses SelectedItem and ignores the sender.
				editButton_Click(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are disposed, and only when called from Dispose rather than
			// a finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogProcedureLists));
			this.acceptButton = new System.Windows.Forms.Button();
			this.procedureListsListBox = new System.Windows.Forms.ListBox();
			this.procedureListContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.activateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteButton = new System.Windows.Forms.Button();
			this.addButton = new System.Windows.Forms.Button();
			this.editButton = new System.Windows.Forms.Button();
			this.activateButton = new System.Windows.Forms.Button();
			this.importButton = new System.Windows.Forms.Button();
			this.exportButton = new System.Windows.Forms.Button();
			this.procedureListContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// acceptButton
			// 
			resources.ApplyResources(this.acceptButton, "acceptButton");
			this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.acceptButton.Name = "acceptButton";
			// 
			// procedureListsListBox
			// 
			resources.ApplyResources(this.procedureListsListBox, "procedureListsListBox");
			this.procedureListsListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.procedureListsListBox.FormattingEnabled = true;
			this.procedureListsListBox.Name = "procedureListsListBox";
			this.procedureListsListBox.Sorted = true;
			this.procedureListsListBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.procedureListsListBox_MouseClick);
			this.procedureListsListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.procedureListsListBox_DrawItem);
			this.procedureListsListBox.SelectedIndexChanged += new System.EventHandler(this.procedureListsListBox_SelectedIndexChanged);
			this.procedureListsListBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.procedureListsListBox_MouseDoubleClick);
			this.procedureListsListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.procedureListsListBox_MouseDown);
			// 
			// procedureListContextMenuStrip
			// 
			resources.ApplyResources(this.procedureListContextMenuStrip, "procedureListContextMenuStrip");
			this.procedureListContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.activateToolStripMenuItem,
            this.toolStripMenuItem2,
            this.editToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.toolStripMenuItem1,
            this.deleteToolStripMenuItem});
			this.procedureListContextMenuStrip.Name = "procedureListContextMenuStrip";
			this.procedureListContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.procedureListContextMenuStrip_Opening);
			// 
			// activateToolStripMenuItem
			// 
			resources.ApplyResources(this.activateToolStripMenuItem, "activateToolStripMenuItem");
			this.activateToolStripMenuItem.Name = "activateToolStripMenuItem";
			this.activateToolStripMenuItem.Click += new System.EventHandler(this.activateButton_Click);
			// 
			// toolStripMenuItem2
			// 
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			// 
			// editToolStripMenuItem
			// 
			resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Click += new System.EventHandler(this.editButton_Click);
			// 
			// exportToolStripMenuItem
			// 
			resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
			this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
			this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			// 
			// deleteToolStripMenuItem
			// 
			resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// deleteButton
			// 
			resources.ApplyResources(this.deleteButton, "deleteButton");
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// addButton
			// 
			resources.ApplyResources(this.addButton, "addButton");
			this.addButton.Name = "addButton";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// editButton
			// 
			resources.ApplyResources(this.editButton, "editButton");
			this.editButton.Name = "editButton";
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			// 
			// activateButton
			// 
			resources.ApplyResources(this.activateButton, "activateButton");
			this.activateButton.Name = "activateButton";
			this.activateButton.Click += new System.EventHandler(this.activateButton_Click);
			// 
			// importButton
			// 
			resources.ApplyResources(this.importButton, "importButton");
			this.importButton.Name = "importButton";
			this.importButton.Click += new System.EventHandler(this.importButton_Click);
			// 
			// exportButton
			// 
			resources.ApplyResources(this.exportButton, "exportButton");
			this.exportButton.Name = "exportButton";
			this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
			// 
			// DialogProcedureLists
			// 
			this.AcceptButton = this.acceptButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.exportButton);
			this.Controls.Add(this.importButton);
			this.Controls.Add(this.activateButton);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.editButton);
			this.Controls.Add(this.procedureListsListBox);
			this.Controls.Add(this.acceptButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogProcedureLists";
			this.ShowInTaskbar = false;
			this.procedureListContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
