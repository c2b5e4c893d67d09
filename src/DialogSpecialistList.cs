/*
 * Shows the rows of the `specialists` table in a read-only grid, lets the user add, edit or delete
 * them, and returns the chosen row's id through SpecialistId when closed with OK. The constructor
 * builds the form and then calls LoadSpecialists, which fills a local DataTable that reaches the
 * grid through the binding source. Add and edit open DialogSpecialist and copy its results into
 * that table instead of reloading. Delete removes the database row first and the local row only if
 * that succeeds.
 */
using MySql.Data.MySqlClient;
using Dalritor.Data;
using System;
using System.Data;
using System.Windows.Forms;

namespace Dalritor
{
  public partial class DialogSpecialistList : FormBase
  {
    /// <summary>
    /// The getter returns the id of the first selected row, or 0 when nothing is selected, so 0
    /// also means "no choice". The setter selects the first row with a matching id and leaves the
    /// selection alone if none matches.
    /// </summary>
    public int SpecialistId
    {
      get
      {
        if (specialistsDataGridView.SelectedRows.Count > 0)
        {
          DataRowView data = specialistsDataGridView.SelectedRows[0].DataBoundItem as DataRowView;

          if (data != null)
          {
            return (int)data["id"];
          }
        }

        return 0;
      }
      set
      {
        foreach (DataGridViewRow row in specialistsDataGridView.Rows)
        {
          DataRowView data = row.DataBoundItem as DataRowView;

          if (data != null && value == (int)data["id"])
          {
            row.Selected = true;
            break;
          }
        }
      }
    }

    public DialogSpecialistList()
    {
      InitializeComponent();

      // Replaces the fixed, non-maximizable border set in InitializeComponent so the list can be
      // resized, down to 800x420 at the smallest.
      FormBorderStyle = FormBorderStyle.Sizable;
      MaximizeBox = true;
      MinimumSize = new System.Drawing.Size(800, 420);

      Theme.DialogChrome.Pillify(acceptButton, true, null);

      LoadSpecialists();
    }

    private void LoadSpecialists()
    {
      // The schema is built here so the columns the grid binds to, plus the id read by
      // SpecialistId, exist even when the query fails.
      specialistsDataTable = new DataTable();
      specialistsDataTable.Columns.Add("id", typeof(int));
      specialistsDataTable.Columns.Add("name", typeof(string));
      specialistsDataTable.Columns.Add("specialization", typeof(string));
      specialistsDataTable.Columns.Add("phone_number", typeof(string));
      specialistsDataTable.Columns.Add("email", typeof(string));

      // EndLoadData sits after the catch, so it runs whether or not the load succeeds.
      specialistsDataTable.BeginLoadData();
      try
      {
        // The column list is fixed and sorted server-side.
        using (MySqlConnection connection = Database.Connection)
        using (MySqlCommand command = connection.CreateCommand())
        {
          command.CommandText = "SELECT `id`, `name`, `specialization`, `phone_number`, `email` FROM `specialists` ORDER BY `name`";

          using (MySqlDataReader reader = command.ExecuteReader())
          {
            specialistsDataTable.Load(reader);
          }
        }
      }
      catch
      {
        // A load failure leaves the grid empty.
      }
      specialistsDataTable.EndLoadData();

      specialistsBindingSource.DataSource = specialistsDataTable;
    }

    private void addButton_Click(object sender, EventArgs e)
    {
      using (DialogSpecialist dialog = new DialogSpecialist())
      {
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
          // Values go in schema order (id, name, specialization, phone_number, email); the new row
          // is appended at the end, not sorted by name.
          specialistsDataTable.Rows.Add(dialog.SpecialistId, dialog.SpecialistName, dialog.Specialization,
                                        dialog.PhoneNumber, dialog.Email);
        }
      }
    }

    private void editButton_Click(object sender, EventArgs e)
    {
      if (specialistsDataGridView.SelectedRows.Count == 0)
        return;

      DataRowView data = specialistsDataGridView.SelectedRows[0].DataBoundItem as DataRowView;

      if (data == null)
        return;

      using (DialogSpecialist dialog = new DialogSpecialist())
      {
        // The dialog receives the id of the row being edited.
        dialog.SpecialistId = (int)data["id"];

        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
          data["name"] = dialog.SpecialistName;
          data["specialization"] = dialog.Specialization;
          data["phone_number"] = dialog.PhoneNumber;
          data["email"] = dialog.Email;
          specialistsDataGridView.InvalidateRow(specialistsDataGridView.SelectedRows[0].Index);
        }
      }
    }

    private void deleteButton_Click(object sender, EventArgs e)
    {
      if (specialistsDataGridView.SelectedRows.Count == 0)
        return;

      DataRowView data = specialistsDataGridView.SelectedRows[0].DataBoundItem as DataRowView;

      if (data == null)
        return;

      // The default button is No, so pressing Enter does not delete.
      if (MessageBox.Show(Strings.confirm_delete_specialist, Strings.specialists,
                          MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
      {
        return;
      }

      try
      {
        using (MySqlConnection connection = Database.Connection)
        using (MySqlCommand command = connection.CreateCommand())
        {
          command.CommandText = "DELETE FROM `specialists` WHERE `id` = ?specialistId";
          command.Parameters.Add("?specialistId", MySqlDbType.Int32).Value = (int)data["id"];
          command.ExecuteNonQuery();
        }
      }
      catch (Exception exception)
      {
        // The local row is kept on failure, so the grid still matches the database.
        Error("The specialist could not be deleted: " + exception.Message, null);

        return;
      }

      // A loaded row is marked Deleted and hidden from the bound view; a row added in this session
      // is removed outright.
      data.Delete();
    }

    private void specialistsDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        // A left double-click acts the same as the accept button.
        acceptButton_Click(sender, e);
      }
    }

    private void specialistsDataGridView_SelectionChanged(object sender, EventArgs e)
    {
      // Accept, edit and delete stay enabled only while a row is selected.
      acceptButton.Enabled = editButton.Enabled = deleteButton.Enabled = (specialistsDataGridView.SelectedRows.Count > 0);
    }

    private void acceptButton_Click(object sender, EventArgs e)
    {
      // An id of 0 means nothing is selected, so the dialog stays open.
      if (SpecialistId != 0)
      {
        DialogResult = DialogResult.OK;
      }
    }
  }
}
