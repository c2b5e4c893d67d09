#pragma warning disable 1591

namespace Dalritor
{
    partial class FinancialPageClaims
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinancialPageClaims));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.claimsDataGridView = new System.Windows.Forms.DataGridView();
            this.idTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.recipientTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalGrantedTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.claimsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.createButton = new System.Windows.Forms.Button();
            this.claimContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.statusComboBox = new System.Windows.Forms.ComboBox();
            this.refreshButton = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.claimsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.claimsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // claimsDataGridView
            // 
            this.claimsDataGridView.AllowUserToAddRows = false;
            this.claimsDataGridView.AllowUserToDeleteRows = false;
            this.claimsDataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.claimsDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.claimsDataGridView, "claimsDataGridView");
            this.claimsDataGridView.AutoGenerateColumns = false;
            this.claimsDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.claimsDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.claimsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.claimsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.idTextBoxColumn,
            this.dateTextBoxColumn,
            this.recipientTextBoxColumn,
            this.statusTextBoxColumn,
            this.totalTextBoxColumn,
            this.totalGrantedTextBoxColumn});
            this.claimsDataGridView.DataSource = this.claimsBindingSource;
            this.claimsDataGridView.EnableHeadersVisualStyles = false;
            this.claimsDataGridView.Name = "claimsDataGridView";
            this.claimsDataGridView.ReadOnly = true;
            this.claimsDataGridView.RowHeadersVisible = false;
            this.claimsDataGridView.RowTemplate.Height = 26;
            this.claimsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.claimsDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.claimsDataGridView_CellDoubleClick);
            this.claimsDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.claimsDataGridView_CellFormatting);
            this.claimsDataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.claimsDataGridView_CellMouseClick);
            // 
            // idTextBoxColumn
            // 
            this.idTextBoxColumn.DataPropertyName = "id";
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.idTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.idTextBoxColumn, "idTextBoxColumn");
            this.idTextBoxColumn.Name = "idTextBoxColumn";
            this.idTextBoxColumn.ReadOnly = true;
            // 
            // dateTextBoxColumn
            // 
            this.dateTextBoxColumn.DataPropertyName = "date";
            resources.ApplyResources(this.dateTextBoxColumn, "dateTextBoxColumn");
            this.dateTextBoxColumn.Name = "dateTextBoxColumn";
            this.dateTextBoxColumn.ReadOnly = true;
            // 
            // recipientTextBoxColumn
            // 
            this.recipientTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.recipientTextBoxColumn.DataPropertyName = "recipient";
            resources.ApplyResources(this.recipientTextBoxColumn, "recipientTextBoxColumn");
            this.recipientTextBoxColumn.Name = "recipientTextBoxColumn";
            this.recipientTextBoxColumn.ReadOnly = true;
            // 
            // statusTextBoxColumn
            // 
            this.statusTextBoxColumn.DataPropertyName = "status";
            resources.ApplyResources(this.statusTextBoxColumn, "statusTextBoxColumn");
            this.statusTextBoxColumn.Name = "statusTextBoxColumn";
            this.statusTextBoxColumn.ReadOnly = true;
            // 
            // totalTextBoxColumn
            // 
            this.totalTextBoxColumn.DataPropertyName = "total";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.Format = "C";
            this.totalTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.totalTextBoxColumn, "totalTextBoxColumn");
            this.totalTextBoxColumn.Name = "totalTextBoxColumn";
            this.totalTextBoxColumn.ReadOnly = true;
            // 
            // totalGrantedTextBoxColumn
            // 
            this.totalGrantedTextBoxColumn.DataPropertyName = "total_granted";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.Format = "C";
            this.totalGrantedTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.totalGrantedTextBoxColumn, "totalGrantedTextBoxColumn");
            this.totalGrantedTextBoxColumn.Name = "totalGrantedTextBoxColumn";
            this.totalGrantedTextBoxColumn.ReadOnly = true;
            // 
            // createButton
            // 
            resources.ApplyResources(this.createButton, "createButton");
            this.createButton.Name = "createButton";
            this.createButton.UseVisualStyleBackColor = true;
            this.createButton.Click += new System.EventHandler(this.createButton_Click);
            // 
            // claimContextMenu
            // 
            this.claimContextMenu.Name = "claimContextMenu";
            resources.ApplyResources(this.claimContextMenu, "claimContextMenu");
            // 
            // statusComboBox
            // 
            this.statusComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.statusComboBox.FormattingEnabled = true;
            this.statusComboBox.Items.AddRange(new object[] {
            resources.GetString("statusComboBox.Items"),
            resources.GetString("statusComboBox.Items1"),
            resources.GetString("statusComboBox.Items2"),
            resources.GetString("statusComboBox.Items3")});
            resources.ApplyResources(this.statusComboBox, "statusComboBox");
            this.statusComboBox.Name = "statusComboBox";
            this.statusComboBox.SelectedIndexChanged += new System.EventHandler(this.statusComboBox_SelectedIndexChanged);
            // 
            // refreshButton
            // 
            resources.ApplyResources(this.refreshButton, "refreshButton");
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // FinancialPageClaims
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.statusComboBox);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.createButton);
            this.Controls.Add(this.claimsDataGridView);
            resources.ApplyResources(this, "$this");
            this.Name = "FinancialPageClaims";
            this.Load += new System.EventHandler(this.FinancialPageClaims_Load);
            ((System.ComponentModel.ISupportInitialize)(this.claimsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.claimsBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView claimsDataGridView;
        private System.Windows.Forms.Button createButton;
        private System.Windows.Forms.ContextMenuStrip claimContextMenu;
        private System.Windows.Forms.ComboBox statusComboBox;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.BindingSource claimsBindingSource;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn idTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn recipientTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalGrantedTextBoxColumn;
    }
}
