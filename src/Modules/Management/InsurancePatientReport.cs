/*
 * Shows insurance companies with patient counts and percentages in a read-only grid. LoadData runs
 * on Load and on Refresh, fetches a table from InsuranceReport and binds it through
 * dataBindingSource. Print calls PrintHelper and passes it nothing from the grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

using Dalritor.Data.Dental;

namespace Dalritor.Modules.Management
{
    public class InsurancePatientReport : UserControl
    {
        private IContainer components;
        private Button printButton;
        private Button refreshButton;
        private DataGridView dataDataGridView;
        private BindingSource dataBindingSource;
        private DataGridViewTextBoxColumn companyCodeColumn;
        private DataGridViewTextBoxColumn companyNameColumn;
        private DataGridViewTextBoxColumn noOfPatientsColumn;
        private DataGridViewTextBoxColumn percentageColumn;

        public InsurancePatientReport()
        {
            InitializeComponent();
        }

        private async void InsurancePatientReport_Load(object sender, EventArgs e)
        {
            await LoadData();
        }


        /// <summary>
        /// Each call replaces the bound table as a whole, so a refresh drops the old rows rather
        /// than merging new ones into them.
        /// </summary>
        private async Task LoadData()
        {
            var data = await InsuranceReport.GetDataTable();
            dataBindingSource.DataSource = data;
            // Mono's DataGridView maps its columns only when its own DataSource is set, so it is set
            // again once the binding source holds the loaded table.
            dataDataGridView.DataSource = null;
            dataDataGridView.DataSource = dataBindingSource;
        }

        private async void refreshButton_Click(object sender, EventArgs e)
        {
            await LoadData();
        }

        private async void printButton_Click(object sender, EventArgs e)
        {
            await PrintHelper.PrintInsuranceReport();
        }

        /// <summary>
        /// The binding source was created inside components, so disposing components releases it
        /// too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoGenerateColumns is off, so only the four columns built here appear, each filled from
        /// the table column named by its DataPropertyName; any other table columns stay hidden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InsurancePatientReport));
            DataGridViewCellStyle alternatingRowStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle noOfPatientsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle percentageStyle = new DataGridViewCellStyle();
            printButton = new Button();
            refreshButton = new Button();
            dataDataGridView = new DataGridView();
            dataBindingSource = new BindingSource(components);
            companyCodeColumn = new DataGridViewTextBoxColumn();
            companyNameColumn = new DataGridViewTextBoxColumn();
            noOfPatientsColumn = new DataGridViewTextBoxColumn();
            percentageColumn = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)dataDataGridView).BeginInit();
            ((ISupportInitialize)dataBindingSource).BeginInit();
            SuspendLayout();

            printButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            printButton.ImeMode = ImeMode.NoControl;
            printButton.Location = new Point(1208, 62);
            printButton.Name = "printButton";
            printButton.Size = new Size(179, 40);
            printButton.TabIndex = 41;
            printButton.Text = "&Print";
            printButton.UseVisualStyleBackColor = true;
            printButton.Click += printButton_Click;

            refreshButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            refreshButton.Image = (Image)resources.GetObject("refreshButton.Image");
            refreshButton.ImageAlign = ContentAlignment.MiddleRight;
            refreshButton.ImeMode = ImeMode.NoControl;
            refreshButton.Location = new Point(1101, 26);
            refreshButton.Name = "refreshButton";
            refreshButton.Size = new Size(100, 30);
            refreshButton.TabIndex = 40;
            refreshButton.Text = "&Refresh";
            refreshButton.TextAlign = ContentAlignment.MiddleLeft;
            refreshButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            refreshButton.UseVisualStyleBackColor = true;
            refreshButton.Click += refreshButton_Click;

            dataDataGridView.AllowUserToAddRows = false;
            dataDataGridView.AllowUserToDeleteRows = false;
            dataDataGridView.AllowUserToResizeRows = false;
            alternatingRowStyle.BackColor = Color.FromArgb(240, 240, 240);
            dataDataGridView.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            dataDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataDataGridView.AutoGenerateColumns = false;
            dataDataGridView.BorderStyle = BorderStyle.Fixed3D;
            dataDataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            dataDataGridView.ColumnHeadersHeight = 40;
            dataDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataDataGridView.Columns.AddRange(new DataGridViewColumn[] { companyCodeColumn, companyNameColumn, noOfPatientsColumn, percentageColumn });
            dataDataGridView.DataSource = dataBindingSource;
            dataDataGridView.EnableHeadersVisualStyles = false;
            dataDataGridView.Location = new Point(3, 62);
            dataDataGridView.MultiSelect = false;
            dataDataGridView.Name = "dataDataGridView";
            dataDataGridView.ReadOnly = true;
            dataDataGridView.RowHeadersVisible = false;
            dataDataGridView.RowTemplate.Height = 26;
            dataDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataDataGridView.Size = new Size(1198, 644);
            dataDataGridView.TabIndex = 39;

            companyCodeColumn.DataPropertyName = "CompanyCode";
            companyCodeColumn.HeaderText = "Uzovi";
            companyCodeColumn.Name = "companyCodeColumn";
            companyCodeColumn.ReadOnly = true;
            companyCodeColumn.Width = 300;

            companyNameColumn.DataPropertyName = "CompanyName";
            companyNameColumn.HeaderText = "Name";
            companyNameColumn.Name = "companyNameColumn";
            companyNameColumn.ReadOnly = true;
            companyNameColumn.Width = 600;

            noOfPatientsColumn.DataPropertyName = "NoOfPatients";
            noOfPatientsStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            noOfPatientsColumn.DefaultCellStyle = noOfPatientsStyle;
            noOfPatientsColumn.HeaderText = "No Of Patients";
            noOfPatientsColumn.Name = "noOfPatientsColumn";
            noOfPatientsColumn.ReadOnly = true;
            noOfPatientsColumn.Width = 150;

            percentageColumn.DataPropertyName = "Percentage";
            percentageStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            percentageColumn.DefaultCellStyle = percentageStyle;
            percentageColumn.HeaderText = "Percentage (%)";
            percentageColumn.Name = "percentageColumn";
            percentageColumn.ReadOnly = true;
            percentageColumn.Width = 150;

            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.White;
            Controls.Add(printButton);
            Controls.Add(refreshButton);
            Controls.Add(dataDataGridView);
            Font = new Font("Segoe UI", 9.75f);
            Margin = new Padding(4);
            Name = "InsurancePatientReport";
            Size = new Size(1387, 809);
            Load += InsurancePatientReport_Load;
            ((ISupportInitialize)dataDataGridView).EndInit();
            ((ISupportInitialize)dataBindingSource).EndInit();
            ResumeLayout(false);
        }
    }
}
