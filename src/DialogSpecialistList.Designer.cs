using System.Windows.Forms;

namespace Dalritor
{
  partial class DialogSpecialistList
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogSpecialistList));
      deleteButton = new Dalritor.UI.SlButton();
      addButton = new Dalritor.UI.SlButton();
      editButton = new Dalritor.UI.SlButton();
      specialistsDataGridView = new DataGridView();
      nameTextBoxColumn = new DataGridViewTextBoxColumn();
      specialisationTextBoxColumn = new DataGridViewTextBoxColumn();
      phoneNumberTextBoxColumn = new DataGridViewTextBoxColumn();
      emailTextBoxColumn = new DataGridViewTextBoxColumn();
      specialistsBindingSource = new BindingSource(components);
      btnCancel = new Dalritor.UI.SlButton();
      acceptButton = new Dalritor.UI.SlButton();
      infoLabel = new Label();
      ((System.ComponentModel.ISupportInitialize)specialistsDataGridView).BeginInit();
      ((System.ComponentModel.ISupportInitialize)specialistsBindingSource).BeginInit();
      SuspendLayout();
      // 
      // deleteButton
      // 
      resources.ApplyResources(deleteButton, "deleteButton");
      deleteButton.Name = "deleteButton";
      deleteButton.Style = UI.SlButtonStyle.Default;
      deleteButton.Click += deleteButton_Click;
      // 
      // addButton
      // 
      resources.ApplyResources(addButton, "addButton");
      addButton.Name = "addButton";
      addButton.Style = UI.SlButtonStyle.Default;
      addButton.Click += addButton_Click;
      // 
      // editButton
      // 
      resources.ApplyResources(editButton, "editButton");
      editButton.Name = "editButton";
      editButton.Style = UI.SlButtonStyle.Default;
      editButton.Click += editButton_Click;
      // 
      // specialistsDataGridView
      // 
      specialistsDataGridView.AllowUserToAddRows = false;
      specialistsDataGridView.AllowUserToResizeRows = false;
      resources.ApplyResources(specialistsDataGridView, "specialistsDataGridView");
      specialistsDataGridView.AutoGenerateColumns = false;
      specialistsDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      specialistsDataGridView.Columns.AddRange(new DataGridViewColumn[] { nameTextBoxColumn, specialisationTextBoxColumn, phoneNumberTextBoxColumn, emailTextBoxColumn });
      specialistsDataGridView.DataSource = specialistsBindingSource;
      specialistsDataGridView.EnableHeadersVisualStyles = false;
      specialistsDataGridView.MultiSelect = false;
      specialistsDataGridView.Name = "specialistsDataGridView";
      specialistsDataGridView.ReadOnly = true;
      specialistsDataGridView.RowHeadersVisible = false;
      specialistsDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      specialistsDataGridView.CellMouseDoubleClick += specialistsDataGridView_CellMouseDoubleClick;
      specialistsDataGridView.SelectionChanged += specialistsDataGridView_SelectionChanged;
      // 
      // nameTextBoxColumn
      // 
      nameTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      nameTextBoxColumn.DataPropertyName = "name";
      resources.ApplyResources(nameTextBoxColumn, "nameTextBoxColumn");
      nameTextBoxColumn.Name = "nameTextBoxColumn";
      nameTextBoxColumn.ReadOnly = true;
      // 
      // specialisationTextBoxColumn
      // 
      specialisationTextBoxColumn.DataPropertyName = "specialization";
      resources.ApplyResources(specialisationTextBoxColumn, "specialisationTextBoxColumn");
      specialisationTextBoxColumn.Name = "specialisationTextBoxColumn";
      specialisationTextBoxColumn.ReadOnly = true;
      // 
      // phoneNumberTextBoxColumn
      // 
      phoneNumberTextBoxColumn.DataPropertyName = "phone_number";
      resources.ApplyResources(phoneNumberTextBoxColumn, "phoneNumberTextBoxColumn");
      phoneNumberTextBoxColumn.Name = "phoneNumberTextBoxColumn";
      phoneNumberTextBoxColumn.ReadOnly = true;
      // 
      // emailTextBoxColumn
      // 
      emailTextBoxColumn.DataPropertyName = "email";
      resources.ApplyResources(emailTextBoxColumn, "emailTextBoxColumn");
      emailTextBoxColumn.Name = "emailTextBoxColumn";
      emailTextBoxColumn.ReadOnly = true;
      // 
      // btnCancel
      // 
      resources.ApplyResources(btnCancel, "btnCancel");
      btnCancel.DialogResult = DialogResult.Cancel;
      btnCancel.Name = "btnCancel";
      btnCancel.Style = UI.SlButtonStyle.Default;
      // 
      // acceptButton
      // 
      resources.ApplyResources(acceptButton, "acceptButton");
      acceptButton.Name = "acceptButton";
      acceptButton.Style = UI.SlButtonStyle.Primary;
      acceptButton.Click += acceptButton_Click;
      // 
      // infoLabel
      // 
      resources.ApplyResources(infoLabel, "infoLabel");
      infoLabel.Name = "infoLabel";
      // 
      // DialogSpecialistList
      // 
      AcceptButton = acceptButton;
      AutoScaleMode = AutoScaleMode.None;
      CancelButton = btnCancel;
      resources.ApplyResources(this, "$this");
      Controls.Add(infoLabel);
      Controls.Add(btnCancel);
      Controls.Add(acceptButton);
      Controls.Add(specialistsDataGridView);
      Controls.Add(deleteButton);
      Controls.Add(addButton);
      Controls.Add(editButton);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "DialogSpecialistList";
      ShowIcon = false;
      ShowInTaskbar = false;
      ((System.ComponentModel.ISupportInitialize)specialistsDataGridView).EndInit();
      ((System.ComponentModel.ISupportInitialize)specialistsBindingSource).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion

    private System.Data.DataTable specialistsDataTable;
    private Dalritor.UI.SlButton deleteButton;
    private Dalritor.UI.SlButton addButton;
    private Dalritor.UI.SlButton editButton;
    private DataGridView specialistsDataGridView;
    private Dalritor.UI.SlButton btnCancel;
    private Dalritor.UI.SlButton acceptButton;
    private Label infoLabel;
    private BindingSource specialistsBindingSource;
    private DataGridViewTextBoxColumn nameTextBoxColumn;
    private DataGridViewTextBoxColumn specialisationTextBoxColumn;
    private DataGridViewTextBoxColumn phoneNumberTextBoxColumn;
    private DataGridViewTextBoxColumn emailTextBoxColumn;
  }
}
