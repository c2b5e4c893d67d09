namespace Dalritor
{
	partial class SettingsPageAppointmentBooks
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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsPageAppointmentBooks));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.appointmentBooksDataGridView = new System.Windows.Forms.DataGridView();
			this.nameTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.appointmentBooksBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.editButton = new Dalritor.UI.SlButton();
			this.deleteButton = new Dalritor.UI.SlButton();
			this.addButton = new Dalritor.UI.SlButton();
			this.feeCodeLabel = new System.Windows.Forms.Label();
			this.feeCodeTextBox = new System.Windows.Forms.TextBox();
			this.feeGroupBox = new System.Windows.Forms.GroupBox();
			this.feeFixedCheckBox = new System.Windows.Forms.CheckBox();
			this.feeBrowseButton = new System.Windows.Forms.Button();
			this.feeInformationLabel = new System.Windows.Forms.Label();
			this.feePriceLabel = new System.Windows.Forms.Label();
			this.feeDescriptionLabel = new System.Windows.Forms.Label();
			this.feeDescriptionTextBox = new System.Windows.Forms.TextBox();
			this.feePriceTextBox = new System.Windows.Forms.TextBox();
			this.feeCheckBox = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.appointmentBooksDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.appointmentBooksBindingSource)).BeginInit();
			this.feeGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// appointmentBooksDataGridView
			// 
			resources.ApplyResources(this.appointmentBooksDataGridView, "appointmentBooksDataGridView");
			this.appointmentBooksDataGridView.AllowUserToAddRows = false;
			this.appointmentBooksDataGridView.AllowUserToDeleteRows = false;
			this.appointmentBooksDataGridView.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(253)))), ((int)(((byte)(248)))));
			this.appointmentBooksDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.appointmentBooksDataGridView.AutoGenerateColumns = false;
			this.appointmentBooksDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.appointmentBooksDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.appointmentBooksDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.appointmentBooksDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameTextBoxColumn});
			this.appointmentBooksDataGridView.DataSource = this.appointmentBooksBindingSource;
			this.appointmentBooksDataGridView.EnableHeadersVisualStyles = false;
			this.appointmentBooksDataGridView.MultiSelect = false;
			this.appointmentBooksDataGridView.Name = "appointmentBooksDataGridView";
			this.appointmentBooksDataGridView.ReadOnly = true;
			this.appointmentBooksDataGridView.RowHeadersVisible = false;
			this.appointmentBooksDataGridView.RowTemplate.Height = 26;
			this.appointmentBooksDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.appointmentBooksDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.appointmentBooksDataGridView_CellDoubleClick);
			this.appointmentBooksDataGridView.SelectionChanged += new System.EventHandler(this.appointmentBooksDataGridView_SelectionChanged);
			// 
			// nameTextBoxColumn
			// 
			this.nameTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.nameTextBoxColumn.DataPropertyName = "name";
			resources.ApplyResources(this.nameTextBoxColumn, "nameTextBoxColumn");
			this.nameTextBoxColumn.Name = "nameTextBoxColumn";
			this.nameTextBoxColumn.ReadOnly = true;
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
			// deleteButton
			// 
			resources.ApplyResources(this.deleteButton, "deleteButton");
			this.deleteButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.deleteButton.Image = null;
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Style = Dalritor.UI.SlButtonStyle.Default;
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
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
			// feeCodeLabel
			// 
			resources.ApplyResources(this.feeCodeLabel, "feeCodeLabel");
			this.feeCodeLabel.Name = "feeCodeLabel";
			// 
			// feeCodeTextBox
			// 
			resources.ApplyResources(this.feeCodeTextBox, "feeCodeTextBox");
			this.feeCodeTextBox.Name = "feeCodeTextBox";
			this.feeCodeTextBox.ReadOnly = true;
			// 
			// feeGroupBox
			// 
			resources.ApplyResources(this.feeGroupBox, "feeGroupBox");
			this.feeGroupBox.Controls.Add(this.feeFixedCheckBox);
			this.feeGroupBox.Controls.Add(this.feeBrowseButton);
			this.feeGroupBox.Controls.Add(this.feeInformationLabel);
			this.feeGroupBox.Controls.Add(this.feePriceLabel);
			this.feeGroupBox.Controls.Add(this.feeDescriptionLabel);
			this.feeGroupBox.Controls.Add(this.feeDescriptionTextBox);
			this.feeGroupBox.Controls.Add(this.feePriceTextBox);
			this.feeGroupBox.Controls.Add(this.feeCheckBox);
			this.feeGroupBox.Controls.Add(this.feeCodeLabel);
			this.feeGroupBox.Controls.Add(this.feeCodeTextBox);
			this.feeGroupBox.Name = "feeGroupBox";
			this.feeGroupBox.TabStop = false;
			// 
			// feeFixedCheckBox
			// 
			resources.ApplyResources(this.feeFixedCheckBox, "feeFixedCheckBox");
			this.feeFixedCheckBox.Name = "feeFixedCheckBox";
			this.feeFixedCheckBox.UseVisualStyleBackColor = true;
			// 
			// feeBrowseButton
			// 
			resources.ApplyResources(this.feeBrowseButton, "feeBrowseButton");
			this.feeBrowseButton.Name = "feeBrowseButton";
			this.feeBrowseButton.UseVisualStyleBackColor = true;
			this.feeBrowseButton.Click += new System.EventHandler(this.feeBrowseButton_Click);
			// 
			// feeInformationLabel
			// 
			resources.ApplyResources(this.feeInformationLabel, "feeInformationLabel");
			this.feeInformationLabel.Name = "feeInformationLabel";
			// 
			// feePriceLabel
			// 
			resources.ApplyResources(this.feePriceLabel, "feePriceLabel");
			this.feePriceLabel.Name = "feePriceLabel";
			// 
			// feeDescriptionLabel
			// 
			resources.ApplyResources(this.feeDescriptionLabel, "feeDescriptionLabel");
			this.feeDescriptionLabel.Name = "feeDescriptionLabel";
			// 
			// feeDescriptionTextBox
			// 
			resources.ApplyResources(this.feeDescriptionTextBox, "feeDescriptionTextBox");
			this.feeDescriptionTextBox.Name = "feeDescriptionTextBox";
			this.feeDescriptionTextBox.ReadOnly = true;
			// 
			// feePriceTextBox
			// 
			resources.ApplyResources(this.feePriceTextBox, "feePriceTextBox");
			this.feePriceTextBox.Name = "feePriceTextBox";
			this.feePriceTextBox.ReadOnly = true;
			// 
			// feeCheckBox
			// 
			resources.ApplyResources(this.feeCheckBox, "feeCheckBox");
			this.feeCheckBox.Name = "feeCheckBox";
			this.feeCheckBox.UseVisualStyleBackColor = true;
			this.feeCheckBox.CheckedChanged += new System.EventHandler(this.feeCheckBox_CheckedChanged);
			// 
			// SettingsPageAppointmentBooks
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.feeGroupBox);
			this.Controls.Add(this.editButton);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.appointmentBooksDataGridView);
			this.Name = "SettingsPageAppointmentBooks";
			((System.ComponentModel.ISupportInitialize)(this.appointmentBooksDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.appointmentBooksBindingSource)).EndInit();
			this.feeGroupBox.ResumeLayout(false);
			this.feeGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.DataGridView appointmentBooksDataGridView;
		private UI.SlButton editButton;
		private UI.SlButton deleteButton;
		private UI.SlButton addButton;
		private System.Windows.Forms.BindingSource appointmentBooksBindingSource;
		private System.Windows.Forms.DataGridViewTextBoxColumn nameTextBoxColumn;
		private System.Windows.Forms.Label feeCodeLabel;
		private System.Windows.Forms.TextBox feeCodeTextBox;
		private System.Windows.Forms.GroupBox feeGroupBox;
		private System.Windows.Forms.Button feeBrowseButton;
		private System.Windows.Forms.Label feeInformationLabel;
		private System.Windows.Forms.Label feePriceLabel;
		private System.Windows.Forms.Label feeDescriptionLabel;
		private System.Windows.Forms.TextBox feeDescriptionTextBox;
		private System.Windows.Forms.TextBox feePriceTextBox;
		private System.Windows.Forms.CheckBox feeCheckBox;
		private System.Windows.Forms.CheckBox feeFixedCheckBox;
	}
}
