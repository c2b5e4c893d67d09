using System.ComponentModel;
using System.Windows.Forms;

namespace Dalritor.Modules.Vecozo.Forms;

partial class FormCovBulkWorker
{
    private IContainer components;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        var dataGridViewCellStyle1 = new DataGridViewCellStyle();
        var dataGridViewCellStyle2 = new DataGridViewCellStyle();
        var dataGridViewCellStyle3 = new DataGridViewCellStyle();
        labelFoundCaption = new System.Windows.Forms.Label();
        labelNotFoundCaption = new System.Windows.Forms.Label();
        labelFound = new System.Windows.Forms.Label();
        labelNotFound = new System.Windows.Forms.Label();
        progressBar = new System.Windows.Forms.ProgressBar();
        buttonCancel = new System.Windows.Forms.Button();
        labelStatus = new System.Windows.Forms.Label();
        gridResults = new System.Windows.Forms.DataGridView();
        columnBsn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
        columnBirthDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
        columnGender = new System.Windows.Forms.DataGridViewTextBoxColumn();
        columnDeceased = new System.Windows.Forms.DataGridViewTextBoxColumn();
        ((ISupportInitialize)gridResults).BeginInit();
        SuspendLayout();

        #region labelFoundCaption

        labelFoundCaption.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        labelFoundCaption.Location = new System.Drawing.Point(150, 447);
        labelFoundCaption.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
        labelFoundCaption.Name = "labelFoundCaption";
        labelFoundCaption.Size = new System.Drawing.Size(140, 24);
        labelFoundCaption.TabIndex = 3;
        labelFoundCaption.Text = "Gecontroleerd";
        labelFoundCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        #endregion labelFoundCaption

        #region labelNotFoundCaption

        labelNotFoundCaption.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        labelNotFoundCaption.Location = new System.Drawing.Point(294, 447);
        labelNotFoundCaption.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
        labelNotFoundCaption.Name = "labelNotFoundCaption";
        labelNotFoundCaption.Size = new System.Drawing.Size(140, 24);
        labelNotFoundCaption.TabIndex = 5;
        labelNotFoundCaption.Text = "Mislukt";
        labelNotFoundCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        #endregion labelNotFoundCaption

        #region labelFound

        labelFound.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        labelFound.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        labelFound.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
        labelFound.Location = new System.Drawing.Point(150, 471);
        labelFound.Name = "labelFound";
        labelFound.Size = new System.Drawing.Size(140, 30);
        labelFound.TabIndex = 4;
        labelFound.Text = "0";
        labelFound.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        #endregion labelFound

        #region labelNotFound

        labelNotFound.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        labelNotFound.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        labelNotFound.ForeColor = System.Drawing.Color.Red;
        labelNotFound.Location = new System.Drawing.Point(294, 471);
        labelNotFound.Name = "labelNotFound";
        labelNotFound.Size = new System.Drawing.Size(140, 30);
        labelNotFound.TabIndex = 6;
        labelNotFound.Text = "0";
        labelNotFound.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        #endregion labelNotFound

        #region progressBar

        progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        progressBar.Location = new System.Drawing.Point(13, 33);
        progressBar.Name = "progressBar";
        progressBar.Size = new System.Drawing.Size(558, 30);
        progressBar.TabIndex = 1;

        #endregion progressBar

        #region buttonCancel

        buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        buttonCancel.Location = new System.Drawing.Point(237, 518);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new System.Drawing.Size(110, 30);
        buttonCancel.TabIndex = 7;
        buttonCancel.Text = "Annuleren";
        buttonCancel.Click += new System.EventHandler(ButtonCancel_Click);

        #endregion buttonCancel

        #region labelStatus

        labelStatus.AutoSize = true;
        labelStatus.Location = new System.Drawing.Point(13, 15);
        labelStatus.Name = "labelStatus";
        labelStatus.Size = new System.Drawing.Size(146, 15);
        labelStatus.TabIndex = 0;
        labelStatus.Text = "De controle word gestart...";

        #endregion labelStatus

        #region gridResults

        gridResults.AllowUserToAddRows = false;
        gridResults.AllowUserToDeleteRows = false;
        gridResults.AllowUserToResizeColumns = false;
        gridResults.AllowUserToResizeRows = false;
        gridResults.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        gridResults.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        gridResults.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
        gridResults.ColumnHeadersHeight = 30;
        gridResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        gridResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { columnBsn, columnName, columnBirthDate, columnGender, columnDeceased });
        gridResults.Location = new System.Drawing.Point(13, 69);
        gridResults.Name = "gridResults";
        gridResults.ReadOnly = true;
        gridResults.RowHeadersVisible = false;
        gridResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        gridResults.Size = new System.Drawing.Size(558, 365);
        gridResults.TabIndex = 2;

        #endregion gridResults

        #region columnBsn

        columnBsn.DataPropertyName = "ssn";
        dataGridViewCellStyle1.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        columnBsn.DefaultCellStyle = dataGridViewCellStyle1;
        columnBsn.HeaderText = "BSN";
        columnBsn.Name = "columnBsn";
        columnBsn.ReadOnly = true;

        #endregion columnBsn

        #region columnName

        columnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        columnName.HeaderText = "Naam";
        columnName.Name = "columnName";
        columnName.ReadOnly = true;

        #endregion columnName

        #region columnBirthDate

        columnBirthDate.DataPropertyName = "date_of_birth";
        columnBirthDate.HeaderText = "Geboortedatum";
        columnBirthDate.Name = "columnBirthDate";
        columnBirthDate.ReadOnly = true;

        #endregion columnBirthDate

        #region columnGender

        columnGender.DataPropertyName = "gender";
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        columnGender.DefaultCellStyle = dataGridViewCellStyle2;
        columnGender.HeaderText = "Geslacht";
        columnGender.Name = "columnGender";
        columnGender.ReadOnly = true;
        columnGender.Width = 70;

        #endregion columnGender

        #region columnDeceased

        columnDeceased.DataPropertyName = "deceased";
        dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        columnDeceased.DefaultCellStyle = dataGridViewCellStyle3;
        columnDeceased.HeaderText = "Overleden";
        columnDeceased.Name = "columnDeceased";
        columnDeceased.ReadOnly = true;
        columnDeceased.Width = 80;

        #endregion columnDeceased

        #region FormCovBulkWorker

        AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        CancelButton = buttonCancel;
        ClientSize = new System.Drawing.Size(584, 561);
        Controls.Add(gridResults);
        Controls.Add(labelStatus);
        Controls.Add(buttonCancel);
        Controls.Add(progressBar);
        Controls.Add(labelNotFound);
        Controls.Add(labelFound);
        Controls.Add(labelNotFoundCaption);
        Controls.Add(labelFoundCaption);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "FormCovBulkWorker";
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "Controle op verzekeringsgegevens (COV)";
        FormClosing += new System.Windows.Forms.FormClosingEventHandler(FormCovBulkWorker_FormClosing);
        Load += new System.EventHandler(FormCovBulkWorker_Load);
        ((ISupportInitialize)gridResults).EndInit();
        ResumeLayout(false);
        PerformLayout();

        #endregion FormCovBulkWorker
    }

    private System.Windows.Forms.Label labelFoundCaption;
    private System.Windows.Forms.Label labelNotFoundCaption;
    private System.Windows.Forms.Label labelFound;
    private System.Windows.Forms.Label labelNotFound;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Label labelStatus;
    private System.Windows.Forms.DataGridView gridResults;
    private System.Windows.Forms.DataGridViewTextBoxColumn columnBsn;
    private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
    private System.Windows.Forms.DataGridViewTextBoxColumn columnBirthDate;
    private System.Windows.Forms.DataGridViewTextBoxColumn columnGender;
    private System.Windows.Forms.DataGridViewTextBoxColumn columnDeceased;
}
