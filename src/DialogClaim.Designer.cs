namespace Dalritor
{
    partial class DialogClaim
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogClaim));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.acceptButton = new Dalritor.UI.SlButton();
            this.recipientCaptionLabel = new System.Windows.Forms.Label();
            this.recipientLabel = new System.Windows.Forms.Label();
            this.numberLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.statusCaptionLabel = new System.Windows.Forms.Label();
            this.numberCaptionLabel = new System.Windows.Forms.Label();
            this.totalLabel = new System.Windows.Forms.Label();
            this.totalCaptionLabel = new System.Windows.Forms.Label();
            this.totalGrantedLabel = new System.Windows.Forms.Label();
            this.totalGrantedCaptionLabel = new System.Windows.Forms.Label();
            this.claimLinesDataGridView = new System.Windows.Forms.DataGridView();
            this.patientProcedureLinkColumn = new System.Windows.Forms.DataGridViewLinkColumn();
            this.patientTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.amountTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.amountGrantedTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.claimLinesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.claimLineContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cancelButton = new Dalritor.UI.SlButton();
            this.claimTabControl = new System.Windows.Forms.TabControl();
            this.claimItemsTabPage = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.claimLinesDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.claimLinesBindingSource)).BeginInit();
            this.claimTabControl.SuspendLayout();
            this.claimItemsTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // acceptButton
            // 
            resources.ApplyResources(this.acceptButton, "acceptButton");
            this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.acceptButton.Image = null;
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Style = Dalritor.UI.SlButtonStyle.Primary;
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // recipientCaptionLabel
            // 
            resources.ApplyResources(this.recipientCaptionLabel, "recipientCaptionLabel");
            this.recipientCaptionLabel.BackColor = System.Drawing.Color.White;
            this.recipientCaptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.recipientCaptionLabel.Name = "recipientCaptionLabel";
            // 
            // recipientLabel
            // 
            this.recipientLabel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.recipientLabel, "recipientLabel");
            this.recipientLabel.Name = "recipientLabel";
            // 
            // numberLabel
            // 
            this.numberLabel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.numberLabel, "numberLabel");
            this.numberLabel.Name = "numberLabel";
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.BackColor = System.Drawing.Color.White;
            this.statusLabel.ForeColor = System.Drawing.Color.Blue;
            this.statusLabel.Name = "statusLabel";
            // 
            // statusCaptionLabel
            // 
            resources.ApplyResources(this.statusCaptionLabel, "statusCaptionLabel");
            this.statusCaptionLabel.BackColor = System.Drawing.Color.White;
            this.statusCaptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.statusCaptionLabel.Name = "statusCaptionLabel";
            // 
            // numberCaptionLabel
            // 
            resources.ApplyResources(this.numberCaptionLabel, "numberCaptionLabel");
            this.numberCaptionLabel.BackColor = System.Drawing.Color.White;
            this.numberCaptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.numberCaptionLabel.Name = "numberCaptionLabel";
            // 
            // totalLabel
            // 
            resources.ApplyResources(this.totalLabel, "totalLabel");
            this.totalLabel.Name = "totalLabel";
            // 
            // totalCaptionLabel
            // 
            resources.ApplyResources(this.totalCaptionLabel, "totalCaptionLabel");
            this.totalCaptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.totalCaptionLabel.Name = "totalCaptionLabel";
            // 
            // totalGrantedLabel
            // 
            resources.ApplyResources(this.totalGrantedLabel, "totalGrantedLabel");
            this.totalGrantedLabel.Name = "totalGrantedLabel";
            // 
            // totalGrantedCaptionLabel
            // 
            resources.ApplyResources(this.totalGrantedCaptionLabel, "totalGrantedCaptionLabel");
            this.totalGrantedCaptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.totalGrantedCaptionLabel.Name = "totalGrantedCaptionLabel";
            // 
            // claimLinesDataGridView
            // 
            this.claimLinesDataGridView.AllowUserToAddRows = false;
            this.claimLinesDataGridView.AllowUserToDeleteRows = false;
            this.claimLinesDataGridView.AllowUserToResizeColumns = false;
            this.claimLinesDataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.claimLinesDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.claimLinesDataGridView.AutoGenerateColumns = false;
            this.claimLinesDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.claimLinesDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            resources.ApplyResources(this.claimLinesDataGridView, "claimLinesDataGridView");
            this.claimLinesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.claimLinesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.patientProcedureLinkColumn,
            this.patientTextBoxColumn,
            this.descriptionTextBoxColumn,
            this.statusTextBoxColumn,
            this.amountTextBoxColumn,
            this.amountGrantedTextBoxColumn});
            this.claimLinesDataGridView.DataSource = this.claimLinesBindingSource;
            this.claimLinesDataGridView.EnableHeadersVisualStyles = false;
            this.claimLinesDataGridView.Name = "claimLinesDataGridView";
            this.claimLinesDataGridView.ReadOnly = true;
            this.claimLinesDataGridView.RowHeadersVisible = false;
            this.claimLinesDataGridView.RowTemplate.Height = 26;
            this.claimLinesDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.claimLinesDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.claimLinesDataGridView_CellDoubleClick);
            this.claimLinesDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.claimLinesDataGridView_CellFormatting);
            this.claimLinesDataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.claimLinesDataGridView_CellMouseClick);
            // 
            // patientProcedureLinkColumn
            // 
            this.patientProcedureLinkColumn.DataPropertyName = "patient_procedure_id";
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle2.Format = "D8";
            this.patientProcedureLinkColumn.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.patientProcedureLinkColumn, "patientProcedureLinkColumn");
            this.patientProcedureLinkColumn.Name = "patientProcedureLinkColumn";
            this.patientProcedureLinkColumn.ReadOnly = true;
            this.patientProcedureLinkColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.patientProcedureLinkColumn.VisitedLinkColor = System.Drawing.Color.Blue;
            // 
            // patientTextBoxColumn
            // 
            this.patientTextBoxColumn.DataPropertyName = "patient_name";
            resources.ApplyResources(this.patientTextBoxColumn, "patientTextBoxColumn");
            this.patientTextBoxColumn.Name = "patientTextBoxColumn";
            this.patientTextBoxColumn.ReadOnly = true;
            // 
            // descriptionTextBoxColumn
            // 
            this.descriptionTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.descriptionTextBoxColumn.DataPropertyName = "description";
            resources.ApplyResources(this.descriptionTextBoxColumn, "descriptionTextBoxColumn");
            this.descriptionTextBoxColumn.Name = "descriptionTextBoxColumn";
            this.descriptionTextBoxColumn.ReadOnly = true;
            // 
            // statusTextBoxColumn
            // 
            resources.ApplyResources(this.statusTextBoxColumn, "statusTextBoxColumn");
            this.statusTextBoxColumn.Name = "statusTextBoxColumn";
            this.statusTextBoxColumn.ReadOnly = true;
            // 
            // amountTextBoxColumn
            // 
            this.amountTextBoxColumn.DataPropertyName = "amount";
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle3.Format = "C";
            this.amountTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.amountTextBoxColumn, "amountTextBoxColumn");
            this.amountTextBoxColumn.Name = "amountTextBoxColumn";
            this.amountTextBoxColumn.ReadOnly = true;
            this.amountTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // amountGrantedTextBoxColumn
            // 
            this.amountGrantedTextBoxColumn.DataPropertyName = "amount_granted";
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle4.Format = "C";
            this.amountGrantedTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.amountGrantedTextBoxColumn, "amountGrantedTextBoxColumn");
            this.amountGrantedTextBoxColumn.Name = "amountGrantedTextBoxColumn";
            this.amountGrantedTextBoxColumn.ReadOnly = true;
            this.amountGrantedTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // claimLineContextMenuStrip
            // 
            this.claimLineContextMenuStrip.Name = "claimLineContextMenuStrip";
            resources.ApplyResources(this.claimLineContextMenuStrip, "claimLineContextMenuStrip");
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Image = null;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Style = Dalritor.UI.SlButtonStyle.Default;
            // 
            // claimTabControl
            // 
            resources.ApplyResources(this.claimTabControl, "claimTabControl");
            this.claimTabControl.Controls.Add(this.claimItemsTabPage);
            this.claimTabControl.Name = "claimTabControl";
            this.claimTabControl.SelectedIndex = 0;
            this.claimTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            // 
            // claimItemsTabPage
            // 
            this.claimItemsTabPage.Controls.Add(this.claimLinesDataGridView);
            resources.ApplyResources(this.claimItemsTabPage, "claimItemsTabPage");
            this.claimItemsTabPage.Name = "claimItemsTabPage";
            this.claimItemsTabPage.UseVisualStyleBackColor = true;
            // 
            // DialogClaim
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.claimTabControl);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.totalLabel);
            this.Controls.Add(this.totalCaptionLabel);
            this.Controls.Add(this.totalGrantedLabel);
            this.Controls.Add(this.totalGrantedCaptionLabel);
            this.Controls.Add(this.recipientCaptionLabel);
            this.Controls.Add(this.recipientLabel);
            this.Controls.Add(this.numberLabel);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.statusCaptionLabel);
            this.Controls.Add(this.numberCaptionLabel);
            this.Controls.Add(this.acceptButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogClaim";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.claimLinesDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.claimLinesBindingSource)).EndInit();
            this.claimTabControl.ResumeLayout(false);
            this.claimItemsTabPage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Dalritor.UI.SlButton acceptButton;
        private System.Windows.Forms.Label recipientCaptionLabel;
        private System.Windows.Forms.Label recipientLabel;
        private System.Windows.Forms.Label numberLabel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Label statusCaptionLabel;
        private System.Windows.Forms.Label numberCaptionLabel;
        private System.Windows.Forms.Label totalLabel;
        private System.Windows.Forms.Label totalCaptionLabel;
        private System.Windows.Forms.Label totalGrantedLabel;
        private System.Windows.Forms.Label totalGrantedCaptionLabel;
        private System.Windows.Forms.DataGridView claimLinesDataGridView;
        private System.Windows.Forms.ContextMenuStrip claimLineContextMenuStrip;
        private Dalritor.UI.SlButton cancelButton;
        private System.Windows.Forms.TabControl claimTabControl;
        private System.Windows.Forms.TabPage claimItemsTabPage;
        private System.Windows.Forms.BindingSource claimLinesBindingSource;
        private System.Windows.Forms.DataGridViewLinkColumn patientProcedureLinkColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn patientTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn descriptionTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn amountTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn amountGrantedTextBoxColumn;


        private static class DalritorColors
        {
            public static readonly System.Drawing.Color Red = System.Drawing.Color.Red;
            public static readonly System.Drawing.Color Orange = System.Drawing.Color.FromArgb(255, 128, 0);
            public static readonly System.Drawing.Color Green = System.Drawing.Color.FromArgb(0, 192, 0);
        }
    }
}
