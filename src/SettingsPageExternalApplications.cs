/*
 * Lists the rows of the `bridges` table in a grid, lets the user add, configure and delete them,
 * and lets the user pick one of them as the X-Ray application kept in preferences. Initialize
 * fills an in-memory DataTable that the grid shows through a BindingSource, reads the saved X-Ray
 * id and fills the combo box. Add, edit and delete write to the database first and then change the
 * in-memory table, so the grid follows without a reload; add and delete also rebuild the combo
 * box. OnSave writes the combo box choice back to the preference. Initialize has to run before the
 * buttons are used, because CreateBridge adds rows to the table it creates.
 */
using MySql.Data.MySqlClient;
using Dalritor.Bridges;
using Dalritor.Data;
using Dalritor.Theme;
using Dalritor.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
  /// <summary>
  /// Represents a setting page for external applications.
  /// </summary>
  [ToolboxItem(false)]
  public class SettingsPageExternalApplications : SettingsPage
  {
    /// <summary>
    /// In-memory copy of the bridges rows with id, name, type and settings; the grid reads it
    /// through bridgesBindingSource.
    /// </summary>
    private DataTable bridgesDataTable;
    /// <summary>
    /// X-Ray bridge id read from preferences, where 0 means none; LoadXray uses it only when the
    /// combo box holds no Bridge selection.
    /// </summary>
    private int xrayId;

    private IContainer components;
    private DataGridView programsDataGridView;
    private SlButton addButton;
    private ComboBox xrayComboBox;
    private Label xrayLabel;
    private SlButton deleteButton;
    private SlButton editButton;
    private DataGridViewTextBoxColumn nameTextBoxColumn;
    private BindingSource bridgesBindingSource;

    /// <summary>
    /// Initializes a new instance of the <see cref="SettingsPageExternalApplications"/> class.
    /// </summary>
    public SettingsPageExternalApplications()
    {
      InitializeComponent();
      Dalritor.Theme.DialogChrome.Pillify(addButton, isPrimary: true, glyph: "plus");
      Dalritor.Theme.DialogChrome.Pillify(editButton, isPrimary: false, glyph: "edit");
      Dalritor.Theme.DialogChrome.Pillify(deleteButton, isPrimary: false);
      // These lines replace the Fixed3D border and the grid look set in InitializeComponent, so
      // they must stay after that call.
      programsDataGridView.BackgroundColor = ThemeManager.PaperHigh;
      programsDataGridView.BorderStyle = BorderStyle.None;

      SetIcon(Resources.application_link);
      SetTitle(Strings.settings_external_applications);
    }

    /// <summary>
    /// Initializes the data.
    /// </summary>
    public override void Initialize()
    {
      bridgesDataTable = new DataTable();
      bridgesDataTable.Columns.Add("id", typeof(int));
      bridgesDataTable.Columns.Add("name", typeof(string));
      bridgesDataTable.Columns.Add("type", typeof(string));
      bridgesDataTable.Columns.Add("settings", typeof(string));

      // Pauses notifications, index upkeep and constraint checks while Load adds the rows;
      // EndLoadData below turns them back on.
      bridgesDataTable.BeginLoadData();

      using (MySqlConnection connection = Database.Connection)
      {
        using (MySqlCommand command = connection.CreateCommand())
        {
          command.CommandText = "SELECT `id`, `name`, `type`, `settings` FROM `bridges` ORDER BY `name`";
          using (MySqlDataReader reader = command.ExecuteReader())
          {
            // Load fills the four preset columns by matching the reader's column names.
            bridgesDataTable.Load(reader);
          }
        }
      }

      bridgesDataTable.EndLoadData();
      // The table is bound only after it is fully loaded, so the grid gets the whole list at once.
      bridgesBindingSource.DataSource = bridgesDataTable;

      xrayId = Preferences.GetInt("applications.xray", 0);
      LoadXray();
    }

    /// <summary>
    /// Loads X-Ray programs.
    /// </summary>
    private void LoadXray()
    {
      // A Bridge already selected in the combo box wins over xrayId, so a rebuild after add or
      // delete keeps an unsaved choice; on the first call nothing is selected yet. Example: saved
      // id 5, user picks 8, then adds a bridge; the rebuilt list selects 8 again.
      int selectedXrayId = xrayId;

      Bridge xray = xrayComboBox.SelectedItem as Bridge;
      if (xray != null)
      {
        selectedXrayId = xray.Id;
      }

      xrayComboBox.Items.Clear();
      // The placeholder is a plain string, not a Bridge, so OnSave reads it as id 0.
      xrayComboBox.Items.Add("<" + Strings.none + ">");

      using (MySqlConnection connection = Database.Connection)
      {
        using (MySqlCommand command = connection.CreateCommand())
        {
          command.CommandText = "SELECT `id`, `name` FROM `bridges` ORDER BY `name`";
          using (MySqlDataReader reader = command.ExecuteReader())
          {
            while (reader.Read())
            {
              Bridge bridge = new Bridge((int)reader["id"], (string)reader["name"]);
              xrayComboBox.Items.Add(bridge);
              // The guard keeps an id of 0 from ever matching a row.
              if (selectedXrayId > 0 && selectedXrayId == bridge.Id)
              {
                xrayComboBox.SelectedItem = bridge;
              }
            }
          }
        }
      }

      // If the wanted id is 0 or no longer exists, nothing got selected, so the list falls back to
      // the placeholder at index 0; the count is at least 1 because of it.
      if (xrayComboBox.Items.Count > 0 && xrayComboBox.SelectedItem == null)
      {
        xrayComboBox.SelectedIndex = 0;
      }
    }

    /// <summary>
    /// Saves the data.
    /// </summary>
    protected override void OnSave()
    {
      // Anything other than a Bridge, such as the placeholder, is stored as 0.
      int xray = 0;
      Bridge xrayApplication = xrayComboBox.SelectedItem as Bridge;
      if (xrayApplication != null)
      {
        xray = xrayApplication.Id;
      }
      Preferences.Set("applications.xray", xray);
    }

    /// <summary>
    /// Saves the bridge settings.
    /// </summary>
    /// <param name="bridgeId">The bridge unique identifier.</param>
    /// <param name="settings">The settings.</param>
    private void SaveBridgeSettings(int bridgeId, string settings)
    {
      using (MySqlConnection connection = Database.Connection)
      {
        using (MySqlCommand command = connection.CreateCommand())
        {
          // Values are passed as parameters named with the ? prefix, not written into the SQL
          // text.
          command.CommandText = "UPDATE `bridges` SET `settings` = ?settings WHERE `id` = ?bridgeId";
          command.Parameters.Add("?bridgeId", MySqlDbType.Int32).Value = bridgeId;
          command.Parameters.Add("?settings", MySqlDbType.Text).Value = settings;
          command.ExecuteNonQuery();
        }
      }
    }

    /// <summary>
    /// Creates a new bridge.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="type">The type.</param>
    /// <param name="settings">The settings.</param>
    private void CreateBridge(string name, string type, string settings)
    {
      using (MySqlConnection connection = Database.Connection)
      {
        using (MySqlCommand command = connection.CreateCommand())
        {
          command.CommandText = "INSERT INTO `bridges` (`name`, `type`, `settings`) VALUES (?name, ?type, ?settings)";
          command.Parameters.Add("?name", MySqlDbType.VarChar).Value = name;
          command.Parameters.Add("?type", MySqlDbType.VarChar).Value = type;
          command.Parameters.Add("?settings", MySqlDbType.Text).Value = settings;
          command.ExecuteNonQuery();
          // LastInsertedId is the id the database generated for the new row; the grid gets the row
          // only when that id is positive.
          int id = Convert.ToInt32(command.LastInsertedId);
          if (id > 0)
          {
            bridgesDataTable.Rows.Add(new object[] { id, name, type, settings });
          }
        }
      }
      // Rebuilding the combo box adds the new bridge as an X-Ray choice.
      LoadXray();
    }

    private void addButton_Click(object sender, EventArgs e)
    {
      using (DialogBridge dialog = new DialogBridge())
      {
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
          // The type is stored as the full name of the bridge object's class; editButton_Click
          // later builds a new instance from this name with Type.GetType and
          // Activator.CreateInstance.
          CreateBridge(dialog.Bridge.Name,
                       dialog.Bridge.GetType().FullName,
                       dialog.Settings);
        }
      }
    }

    private void programsDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      // A RowIndex of -1 is the header row. Selecting the clicked row first makes the edit act on
      // that row, because the edit handler reads the selected row.
      if (e.RowIndex != -1 && !programsDataGridView.Rows[e.RowIndex].Selected)
      {
        programsDataGridView.Rows[e.RowIndex].Selected = true;
      }
      editButton_Click(sender, EventArgs.Empty);
    }

    private void programsDataGridView_SelectionChanged(object sender, EventArgs e)
    {
      // Edit and delete are enabled only while a row is selected.
      editButton.Enabled = deleteButton.Enabled = programsDataGridView.SelectedRows.Count > 0;
    }

    private void editButton_Click(object sender, EventArgs e)
    {
      DataRowView item;
      if (programsDataGridView.SelectedRows.Count == 0 ||
          (item = programsDataGridView.SelectedRows[0].DataBoundItem as DataRowView) == null)
      {
        return;
      }

      int bridgeId = (int)item["id"];
      // An id of 0 is treated as no usable row.
      if (bridgeId == 0)
      {
        return;
      }

      try
      {
        // An unknown type name makes Type.GetType return null and CreateInstance throw, which the
        // catch below reports. An object that is not an IBridge is skipped quietly.
        IBridge bridge = Activator.CreateInstance(Type.GetType((string)item["type"])) as IBridge;
        if (bridge != null)
        {
          BridgeSettings settings = new BridgeSettings();
          settings.Unserialize((string)item["settings"]);
          // Settings are serialized and saved only when Configure returns true. The database is
          // written before the row, so a failed update leaves the grid unchanged.
          if (bridge.Configure(settings))
          {
            string value = settings.Serialize();
            SaveBridgeSettings(bridgeId, value);
            item["settings"] = value;
          }
        }
      }
      catch (Exception ex)
      {
        // Any exception from the type lookup, Configure or the update is shown as a message
        // instead of being thrown.
        MessageBox.Show(ex.Message,
                        Strings.settings_external_applications,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    private void deleteButton_Click(object sender, EventArgs e)
    {
      DataRowView item;
      if (programsDataGridView.SelectedRows.Count == 0 ||
          (item = programsDataGridView.SelectedRows[0].DataBoundItem as DataRowView) == null)
      {
        return;
      }

      int bridgeId = (int)item["id"];
      // The check short-circuits, so an id of 0 returns without asking. Answering No cancels
      // before anything is deleted.
      if (bridgeId == 0 || MessageBox.Show(Strings.confirm_delete_external_application,
                                           Strings.settings_external_applications,
                                           MessageBoxButtons.YesNo,
                                           MessageBoxIcon.Question) == DialogResult.No)
      {
        return;
      }

      using (MySqlConnection connection = Database.Connection)
      {
        using (MySqlCommand command = connection.CreateCommand())
        {
          command.CommandText = "DELETE FROM `bridges` WHERE `id` = ?bridgeId";
          command.Parameters.Add("?bridgeId", MySqlDbType.Int32).Value = bridgeId;
          command.ExecuteNonQuery();
        }
      }

      // The row is removed from the in-memory table only after the database delete succeeds.
      item.Delete();

      // Clearing the id stops LoadXray from looking for the deleted bridge when nothing is
      // selected in the combo box.
      if (bridgeId == xrayId)
      {
        xrayId = 0;
      }

      LoadXray();
    }

    /// <summary>
    /// Releases the resources used by this page.
    /// </summary>
    /// <param name="disposing"><c>true</c> to release managed resources.</param>
    protected override void Dispose(bool disposing)
    {
      // components owns bridgesBindingSource, so disposing it releases the binding source.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// AutoGenerateColumns is off, so the grid shows only the name column. The grid is read-only
    /// with single full-row selection, and the double-click and selection handlers are wired here.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      DataGridViewCellStyle alternatingRowStyle = new DataGridViewCellStyle();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsPageExternalApplications));
      programsDataGridView = new DataGridView();
      nameTextBoxColumn = new DataGridViewTextBoxColumn();
      bridgesBindingSource = new BindingSource(components);
      addButton = new SlButton();
      xrayComboBox = new ComboBox();
      xrayLabel = new Label();
      deleteButton = new SlButton();
      editButton = new SlButton();
      ((ISupportInitialize)programsDataGridView).BeginInit();
      ((ISupportInitialize)bridgesBindingSource).BeginInit();
      SuspendLayout();
      // 
      // programsDataGridView
      // 
      programsDataGridView.AllowUserToAddRows = false;
      programsDataGridView.AllowUserToResizeRows = false;
      alternatingRowStyle.BackColor = Color.FromArgb(255, 253, 248);
      programsDataGridView.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
      resources.ApplyResources(programsDataGridView, "programsDataGridView");
      programsDataGridView.AutoGenerateColumns = false;
      programsDataGridView.BorderStyle = BorderStyle.Fixed3D;
      programsDataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
      programsDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      programsDataGridView.Columns.AddRange(new DataGridViewColumn[] { nameTextBoxColumn });
      programsDataGridView.DataSource = bridgesBindingSource;
      programsDataGridView.EnableHeadersVisualStyles = false;
      programsDataGridView.MultiSelect = false;
      programsDataGridView.Name = "programsDataGridView";
      programsDataGridView.ReadOnly = true;
      programsDataGridView.RowHeadersVisible = false;
      programsDataGridView.RowTemplate.Height = 26;
      programsDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      programsDataGridView.CellDoubleClick += programsDataGridView_CellDoubleClick;
      programsDataGridView.SelectionChanged += programsDataGridView_SelectionChanged;
      // 
      // nameTextBoxColumn
      // 
      nameTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      nameTextBoxColumn.DataPropertyName = "Name";
      resources.ApplyResources(nameTextBoxColumn, "nameTextBoxColumn");
      nameTextBoxColumn.Name = "nameTextBoxColumn";
      nameTextBoxColumn.ReadOnly = true;
      // 
      // addButton
      // 
      resources.ApplyResources(addButton, "addButton");
      addButton.DialogResult = DialogResult.None;
      addButton.Image = null;
      addButton.Name = "addButton";
      addButton.Style = SlButtonStyle.Default;
      addButton.Click += addButton_Click;
      // 
      // xrayComboBox
      // 
      resources.ApplyResources(xrayComboBox, "xrayComboBox");
      xrayComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      xrayComboBox.FormattingEnabled = true;
      xrayComboBox.Name = "xrayComboBox";
      // 
      // xrayLabel
      // 
      resources.ApplyResources(xrayLabel, "xrayLabel");
      xrayLabel.Name = "xrayLabel";
      // 
      // deleteButton
      // 
      resources.ApplyResources(deleteButton, "deleteButton");
      deleteButton.DialogResult = DialogResult.None;
      deleteButton.Image = null;
      deleteButton.Name = "deleteButton";
      deleteButton.Style = SlButtonStyle.Default;
      deleteButton.Click += deleteButton_Click;
      // 
      // editButton
      // 
      resources.ApplyResources(editButton, "editButton");
      editButton.DialogResult = DialogResult.None;
      editButton.Image = null;
      editButton.Name = "editButton";
      editButton.Style = SlButtonStyle.Default;
      editButton.Click += editButton_Click;
      // 
      // SettingsPageExternalApplications
      // 
      AutoScaleMode = AutoScaleMode.Inherit;
      Controls.Add(editButton);
      Controls.Add(deleteButton);
      Controls.Add(xrayLabel);
      Controls.Add(xrayComboBox);
      Controls.Add(addButton);
      Controls.Add(programsDataGridView);
      Name = "SettingsPageExternalApplications";
      resources.ApplyResources(this, "$this");
      ((ISupportInitialize)programsDataGridView).EndInit();
      ((ISupportInitialize)bridgesBindingSource).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion

    #region Nested type: Bridge

    /// <summary>
    /// Item for the X-Ray combo box. ToString supplies the text shown, because the combo box sets
    /// no DisplayMember.
    /// </summary>
    private class Bridge
    {
      public Bridge(int id, string name)
      {
        Id = id;
        Name = name;
      }

      public int Id { get; }

      public string Name { get; }

      public override string ToString()
      {
        return Name;
      }
    }

    #endregion
  }
}
