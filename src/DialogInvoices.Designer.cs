namespace Dalritor
{
    partial class DialogInvoices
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogInvoices));
            this.invoicesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.invoicesDataGridView = new System.Windows.Forms.DataGridView();
            this.dateTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.invoiceTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.amountTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paidTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pendingTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paymentButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.showAllCheckBox = new System.Windows.Forms.CheckBox();
            this.genderPictureBox = new System.Windows.Forms.PictureBox();
            this.invoiceContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.creditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.paymentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayNameLabel = new System.Windows.Forms.Label();
            this.dateOfBirthLabel = new System.Windows.Forms.Label();
            this.patientDetailsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.invoicesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoicesDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.genderPictureBox)).BeginInit();
            this.invoiceContextMenuStrip.SuspendLayout();
            this.patientDetailsFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // invoicesBindingSource
            // 
            this.invoicesBindingSource.Filter = "status = 0";
            // 
            // invoicesDataGridView
            // 
            this.invoicesDataGridView.AllowUserToAddRows = false;
            this.invoicesDataGridView.AllowUserToDeleteRows = false;
            this.invoicesDataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.invoicesDataGridView, "invoicesDataGridView");
            this.invoicesDataGridView.AutoGenerateColumns = false;
            this.invoicesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.invoicesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dateTextBoxColumn,
            this.invoiceTextBoxColumn,
            this.amountTextBoxColumn,
            this.paidTextBoxColumn,
            this.pendingTextBoxColumn,
            this.statusTextBoxColumn});
            this.invoicesDataGridView.DataSource = this.invoicesBindingSource;
            this.invoicesDataGridView.MultiSelect = false;
            this.invoicesDataGridView.Name = "invoicesDataGridView";
            this.invoicesDataGridView.ReadOnly = true;
            this.invoicesDataGridView.RowHeadersVisible = false;
            this.invoicesDataGridView.RowTemplate.Height = 26;
            this.invoicesDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.invoicesDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.invoicesDataGridView_CellFormatting);
            this.invoicesDataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.invoicesDataGridView_CellMouseClick);
            this.invoicesDataGridView.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.invoicesDataGridView_CellMouseDoubleClick);
            this.invoicesDataGridView.SelectionChanged += new System.EventHandler(this.invoicesDataGridView_SelectionChanged);
            // 
            // dateTextBoxColumn
            // 
            this.dateTextBoxColumn.DataPropertyName = "date";
            resources.ApplyResources(this.dateTextBoxColumn, "dateTextBoxColumn");
            this.dateTextBoxColumn.Name = "dateTextBoxColumn";
            this.dateTextBoxColumn.ReadOnly = true;
            // 
            // invoiceTextBoxColumn
            // 
            this.invoiceTextBoxColumn.DataPropertyName = "id";
            resources.ApplyResources(this.invoiceTextBoxColumn, "invoiceTextBoxColumn");
            this.invoiceTextBoxColumn.Name = "invoiceTextBoxColumn";
            this.invoiceTextBoxColumn.ReadOnly = true;
            // 
            // amountTextBoxColumn
            // 
            this.amountTextBoxColumn.DataPropertyName = "amount";
            resources.ApplyResources(this.amountTextBoxColumn, "amountTextBoxColumn");
            this.amountTextBoxColumn.Name = "amountTextBoxColumn";
            this.amountTextBoxColumn.ReadOnly = true;
            // 
            // paidTextBoxColumn
            // 
            this.paidTextBoxColumn.DataPropertyName = "amount_paid";
            resources.ApplyResources(this.paidTextBoxColumn, "paidTextBoxColumn");
            this.paidTextBoxColumn.Name = "paidTextBoxColumn";
            this.paidTextBoxColumn.ReadOnly = true;
            // 
            // pendingTextBoxColumn
            // 
            this.pendingTextBoxColumn.DataPropertyName = "amount_pending";
            resources.ApplyResources(this.pendingTextBoxColumn, "pendingTextBoxColumn");
            this.pendingTextBoxColumn.Name = "pendingTextBoxColumn";
            this.pendingTextBoxColumn.ReadOnly = true;
            // 
            // statusTextBoxColumn
            // 
            this.statusTextBoxColumn.DataPropertyName = "status";
            resources.ApplyResources(this.statusTextBoxColumn, "statusTextBoxColumn");
            this.statusTextBoxColumn.Name = "statusTextBoxColumn";
            this.statusTextBoxColumn.ReadOnly = true;
            // 
            // paymentButton
            // 
            resources.ApplyResources(this.paymentButton, "paymentButton");
            this.paymentButton.Image = Resources.coins_add;
            this.paymentButton.Name = "paymentButton";
            this.paymentButton.UseVisualStyleBackColor = true;
            this.paymentButton.Click += new System.EventHandler(this.paymentButton_Click);
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Image = Resources.cancel;
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // showAllCheckBox
            // 
            resources.ApplyResources(this.showAllCheckBox, "showAllCheckBox");
            this.showAllCheckBox.Name = "showAllCheckBox";
            this.showAllCheckBox.UseVisualStyleBackColor = true;
            this.showAllCheckBox.CheckedChanged += new System.EventHandler(this.showAllCheckBox_CheckedChanged);
            // 
            // genderPictureBox
            // 
            resources.ApplyResources(this.genderPictureBox, "genderPictureBox");
            this.genderPictureBox.Name = "genderPictureBox";
            this.genderPictureBox.TabStop = false;
            // 
            // invoiceContextMenuStrip
            // 
            this.invoiceContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.detailsToolStripMenuItem,
            this.creditToolStripMenuItem,
            this.paymentToolStripMenuItem,
            this.toolStripMenuItem1,
            this.printToolStripMenuItem});
            this.invoiceContextMenuStrip.Name = "invoiceContextMenuStrip";
            resources.ApplyResources(this.invoiceContextMenuStrip, "invoiceContextMenuStrip");
            this.invoiceContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.invoiceContextMenuStrip_Opening);
            // 
            // detailsToolStripMenuItem
            // 
            this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            resources.ApplyResources(this.detailsToolStripMenuItem, "detailsToolStripMenuItem");
            this.detailsToolStripMenuItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
            // 
            // creditToolStripMenuItem
            // 
            this.creditToolStripMenuItem.Name = "creditToolStripMenuItem";
            resources.ApplyResources(this.creditToolStripMenuItem, "creditToolStripMenuItem");
            this.creditToolStripMenuItem.Click += new System.EventHandler(this.creditToolStripMenuItem_Click);
            // 
            // paymentToolStripMenuItem
            // 
            this.paymentToolStripMenuItem.Name = "paymentToolStripMenuItem";
            resources.ApplyResources(this.paymentToolStripMenuItem, "paymentToolStripMenuItem");
            this.paymentToolStripMenuItem.Click += new System.EventHandler(this.paymentToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // displayNameLabel
            // 
            resources.ApplyResources(this.displayNameLabel, "displayNameLabel");
            this.displayNameLabel.Name = "displayNameLabel";
            // 
            // dateOfBirthLabel
            // 
            resources.ApplyResources(this.dateOfBirthLabel, "dateOfBirthLabel");
            this.dateOfBirthLabel.Name = "dateOfBirthLabel";
            // 
            // patientDetailsFlowLayoutPanel
            // 
            resources.ApplyResources(this.patientDetailsFlowLayoutPanel, "patientDetailsFlowLayoutPanel");
            this.patientDetailsFlowLayoutPanel.Controls.Add(this.genderPictureBox);
            this.patientDetailsFlowLayoutPanel.Controls.Add(this.displayNameLabel);
            this.patientDetailsFlowLayoutPanel.Controls.Add(this.dateOfBirthLabel);
            this.patientDetailsFlowLayoutPanel.Name = "patientDetailsFlowLayoutPanel";
            // 
            // DialogInvoices
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.patientDetailsFlowLayoutPanel);
            this.Controls.Add(this.showAllCheckBox);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.paymentButton);
            this.Controls.Add(this.invoicesDataGridView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Image = ((System.Drawing.Image)(resources.GetObject("$this.Image")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogInvoices";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.invoicesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoicesDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.genderPictureBox)).EndInit();
            this.invoiceContextMenuStrip.ResumeLayout(false);
            this.patientDetailsFlowLayoutPanel.ResumeLayout(false);
            this.patientDetailsFlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource invoicesBindingSource;
        private System.Windows.Forms.DataGridView invoicesDataGridView;
        private System.Windows.Forms.Button paymentButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.CheckBox showAllCheckBox;
        private System.Windows.Forms.PictureBox genderPictureBox;
        private System.Windows.Forms.ContextMenuStrip invoiceContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem detailsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem creditToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem paymentToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn invoiceTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn amountTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn paidTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pendingTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusTextBoxColumn;
        private System.Windows.Forms.Label displayNameLabel;
        private System.Windows.Forms.Label dateOfBirthLabel;
        private System.Windows.Forms.FlowLayoutPanel patientDetailsFlowLayoutPanel;
    }
}
