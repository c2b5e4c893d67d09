/*
 * Base control for period reports. It builds a top flow panel (From/To pickers, then the
 * subclass's filters and buttons), a read-only grid and a bottom totals label. A subclass's
 * constructor calls AddFilter, AddButtons and SetHeaders in that order, so the buttons follow the
 * filters. It also implements RefreshReport, which sets the grid's data source and the totals
 * text. The base calls RefreshReport on Load and on each Refresh click. After every binding,
 * columns that SetHeaders did not name are hidden, and decimal columns are formatted with two
 * decimals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Dalritor.Data;

namespace Dalritor.Modules.Management
{
    /// <summary>
    /// Common frame of the management reports over a period: from/to dates and the report's own
    /// filters on top, the rows in a grid and a totals line under it. Refresh reloads the rows.
    /// </summary>
    public abstract class PeriodReport : UserControl
    {
        private readonly DateTimePicker fromPicker, toPicker;
        private readonly FlowLayoutPanel filterPanel;
        /// <summary>
        /// Maps a data column name to its header text; filled by SetHeaders and read on every
        /// DataBindingComplete.
        /// </summary>
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        protected readonly DataGridView dataGridView;
        protected readonly Label totalsLabel;

        /// <summary>Start of the period (from midnight).</summary>
        protected DateTime FromDate => fromPicker.Value.Date;

        /// <summary>End of the period, the whole last day included.</summary>
        protected DateTime ToDate => toPicker.Value.Date.AddDays(1).AddSeconds(-1);

        protected PeriodReport()
        {
            BackColor = Color.White;
            Font = new Font("Segoe UI", 9.75f);

            filterPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(4, 8, 4, 4) };
            // The default period runs from 1 January of the current year to today.
            fromPicker = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 120, Value = new DateTime(DateTime.Today.Year, 1, 1) };
            toPicker = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 120, Value = DateTime.Today };
            AddFilter("From", fromPicker);
            AddFilter("To", toPicker);

            dataGridView = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                BackgroundColor = Color.White,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            dataGridView.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(240, 240, 240);
            // Runs after every rebinding, so a new DataSource is filtered and titled again. A
            // column with no entry gets a null header and is hidden.
            dataGridView.DataBindingComplete += (sender, e) =>
            {
                foreach (DataGridViewColumn column in dataGridView.Columns)
                {
                    column.Visible = headers.TryGetValue(column.DataPropertyName, out string header);
                    column.HeaderText = header;
                    if (column.ValueType == typeof(decimal))
                        column.DefaultCellStyle.Format = "N2";
                }
            };
            totalsLabel = new Label { Dock = DockStyle.Bottom, Height = 32, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(6, 0, 0, 0) };

            // The Fill grid is added before the bottom and top docked controls, so those take
            // their space first and the grid fills the rest.
            Controls.Add(dataGridView);
            Controls.Add(totalsLabel);
            Controls.Add(filterPanel);
            Load += async (sender, e) => await RefreshReport();
        }

        /// <summary>
        /// Adds the Refresh button and the report's print buttons after its own filters.
        /// </summary>
        protected void AddButtons(params (string Text, Func<Task> Print)[] prints)
        {
            // Each call adds its own Refresh button, so a report calls this once, after its
            // filters.
            var refreshButton = new Button { Text = "&Refresh", AutoSize = true, Margin = new Padding(12, 0, 0, 0) };
            refreshButton.Click += async (sender, e) => await RefreshReport();
            filterPanel.Controls.Add(refreshButton);
            foreach (var print in prints)
            {
                var printButton = new Button { Text = print.Text, AutoSize = true };
                // Each button runs the Print delegate of its own entry.
                printButton.Click += async (sender, e) => await print.Print();
                filterPanel.Controls.Add(printButton);
            }
        }

        protected void AddFilter(string caption, Control control)
        {
            filterPanel.Controls.Add(new Label { Text = caption, AutoSize = true, Margin = new Padding(8, 6, 2, 0) });
            filterPanel.Controls.Add(control);
        }

        /// <summary>
        /// The grid shows the named columns under these headers; the others stay hidden.
        /// </summary>
        protected void SetHeaders(params string[] nameAndHeader)
        {
            // The arguments are name/header pairs; a trailing unpaired name is ignored, and a
            // repeated name keeps its last header.
            for (int i = 0; i + 1 < nameAndHeader.Length; i += 2)
                headers[nameAndHeader[i]] = nameAndHeader[i + 1];
        }

        /// <summary>
        /// A combo box with "all" and the practitioners (users marked as provider).
        /// </summary>
        protected static ComboBox CreateDentistComboBox()
        {
            // Runs its query synchronously while the report is being built. Entry 0 is the "all"
            // string, which is selected, so a new report starts with every practitioner.
            var comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            comboBox.Items.Add(Strings.all);
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `id`, `name` FROM `users` WHERE `provider` = 1 AND `deleted` = 0 ORDER BY `name`";
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        comboBox.Items.Add(new ReportItem(reader.GetInt32(0), reader.GetString(1)));
                }
            }
            comboBox.SelectedIndex = 0;
            return comboBox;
        }

        /// <summary>
        /// A subclass loads its rows here and sets the grid's DataSource and totalsLabel.
        /// </summary>
        protected abstract Task RefreshReport();

        /// <summary>
        /// An entry of a filter combo box: an id with its name.
        /// </summary>
        protected class ReportItem
        {
            /// <summary>
            /// The id that filters use; Name is what the combo box shows.
            /// </summary>
            public int Id { get; }
            public string Name { get; }

            public ReportItem(int id, string name)
            {
                Id = id;
                Name = name;
            }

            public override string ToString()
            {
                return Name;
            }
        }
    }
}
