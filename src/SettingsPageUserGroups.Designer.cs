namespace Dalritor {
	partial class SettingsPageUserGroups {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsPageUserGroups));
			this.userGroupsDataGridView = new System.Windows.Forms.DataGridView();
			this.descriptionTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.userGroupsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.addButton = new Dalritor.UI.SlButton();
			this.deleteButton = new Dalritor.UI.SlButton();
			this.editButton = new Dalritor.UI.SlButton();
			((System.ComponentModel.ISupportInitialize)(this.userGroupsDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.userGroupsBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// userGroupsDataGridView
			// 
			this.userGroupsDataGridView.AllowUserToAddRows = false;
			this.userGroupsDataGridView.AllowUserToDeleteRows = false;
			this.userGroupsDataGridView.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(253)))), ((int)(((byte)(248)))));
			this.userGroupsDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.userGroupsDataGridView, "userGroupsDataGridView");
			this.userGroupsDataGridView.AutoGenerateColumns = false;
			this.userGroupsDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.userGroupsDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.userGroupsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.userGroupsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.descriptionTextBoxColumn});
			this.userGroupsDataGridView.DataSource = this.userGroupsBindingSource;
			this.userGroupsDataGridView.EnableHeadersVisualStyles = false;
			this.userGroupsDataGridView.MultiSelect = false;
			this.userGroupsDataGridView.Name = "userGroupsDataGridView";
			this.userGroupsDataGridView.ReadOnly = true;
			this.userGroupsDataGridView.RowHeadersVisible = false;
			this.userGroupsDataGridView.RowTemplate.Height = 26;
			this.userGroupsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.userGroupsDataGridView.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.userGroupsDataGridView_CellMouseDoubleClick);
			this.userGroupsDataGridView.SelectionChanged += new System.EventHandler(this.userGroupsDataGridView_SelectionChanged);
			// 
			// descriptionTextBoxColumn
			// 
			this.descriptionTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.descriptionTextBoxColumn.DataPropertyName = "description";
			resources.ApplyResources(this.descriptionTextBoxColumn, "descriptionTextBoxColumn");
			this.descriptionTextBoxColumn.Name = "descriptionTextBoxColumn";
			this.descriptionTextBoxColumn.ReadOnly = true;
			// 
			// addButton
			// 
			resources.ApplyResources(this.addButton, "addButton");
			this.addButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.addButton.Image = null;
			this.addButton.Name = "addButton";
			this.addButton.Style = Dalritor.UI.SlButtonStyle.Default;
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// deleteButton
			// 
			resources.ApplyResources(this.deleteButton, "deleteButton");
			this.deleteButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.deleteButton.Image = null;
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Style = Dalritor.UI.SlButtonStyle.Default;
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// editButton
			// 
			resources.ApplyResources(this.editButton, "editButton");
			this.editButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.editButton.Image = null;
			this.editButton.Name = "editButton";
			this.editButton.Style = Dalritor.UI.SlButtonStyle.Default;
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			// 
			// SettingsPageUserGroups
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.editButton);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.userGroupsDataGridView);
			this.Name = "SettingsPageUserGroups";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.userGroupsDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.userGroupsBindingSource)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.DataGridView userGroupsDataGridView;
		private Dalritor.UI.SlButton addButton;
		private Dalritor.UI.SlButton deleteButton;
		private Dalritor.UI.SlButton editButton;
		private System.Windows.Forms.DataGridViewTextBoxColumn descriptionTextBoxColumn;
		private System.Windows.Forms.BindingSource userGroupsBindingSource;
	}
}
