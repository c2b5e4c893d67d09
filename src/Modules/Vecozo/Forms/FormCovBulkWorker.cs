/*
 * Runs the bulk insurance check as soon as the dialog loads. It collects patients through
 * CovHelper.GetPatients for SearchMethod and Date, then passes them to the client's BulkSearch.
 * BulkSearch calls OnFound or OnNotFound per patient, and the results are stored through
 * CovHelper.UpdateBulk. Each callback adds a grid row and raises its counter label. Closing the
 * form cancels the shared token passed to every step.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Collections.Generic;
using Dalritor.Modules.Vecozo.Dtos;

namespace Dalritor.Modules.Vecozo.Forms;

public partial class FormCovBulkWorker : FormBase
{
    /// <summary>
    /// Set both before ShowDialog, because Load starts the check with them; Date is only filled for
    /// AppointmentDate.
    /// </summary>
    public CovBulkSearchMethod SearchMethod { get; set; }
    public DateTime? Date { get; set; }

    /// <summary>
    /// Shared by Load and FormClosing, so closing the window cancels a check that is still running.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource = new();
    private readonly ICovClient _client = new CovClient();
    private int _countNotFound = 0;
    private int _countFound = 0;

    public FormCovBulkWorker()
    {
        InitializeComponent();
    }

    private void SetStatus(string status)
    {
        labelStatus.Text = status;
    }

    private async void FormCovBulkWorker_Load(object sender, EventArgs e)
    {
        Show();

        // Show first so the window is visible while the check is awaited.
        await PerformCheck(_cancellationTokenSource.Token);

        // A run interrupted by closing the form ends with Cancel as the result.
        if (_cancellationTokenSource.IsCancellationRequested)
        {
            DialogResult = DialogResult.Cancel;
        }
    }

    private void FormCovBulkWorker_FormClosing(object sender, FormClosingEventArgs e)
    {
        _cancellationTokenSource.Cancel();
    }

    /// <summary>
    /// Example: prefix "van", last name "Berg", no initials gives "van Berg"; a null prefix gives
    /// "Berg" after Trim.
    /// </summary>
    private static string FormatName(CovResult result)
    {
        string name = (result.LastNamePrefix + " " + result.LastName).Trim();

        if (string.IsNullOrEmpty(result.Initials))
        {
            return name;
        }

        return (result.Initials + name).Trim();
    }

    /// <summary>
    /// 1 maps to "M", 2 to "V", and any other value to an empty cell.
    /// </summary>
    private static string FormatGender(int gender)
    {
        return gender switch
        {
            1 => "M",
            2 => "V",
            _ => string.Empty,
        };
    }

    private void CreateDataGridViewRow(string bsn, string name, DateTime birthDate, int gender, bool deceased, bool failed)
    {
        // Rows.Add returns the new row's index, used below to colour failed rows red.
        int row = gridResults.Rows.Add(bsn, name, birthDate.ToShortDateString(), FormatGender(gender), deceased ? "J" : "N");

        if (failed)
        {
            gridResults.Rows[row].DefaultCellStyle.BackColor = Color.Red;
        }

        if (gridResults.Rows.Count > 0)
        {
            // Scrolls to the newest row so progress stays visible.
            gridResults.FirstDisplayedScrollingRowIndex = gridResults.Rows.Count - 1;
        }
    }

    private void OnFound(CovResult result)
    {
        // A null Bsn shows as an empty cell.
        CreateDataGridViewRow(result.Bsn?.ToString() ?? string.Empty, FormatName(result), result.BirthDate, result.Gender, result.Deceased, false);

        _countFound++;
        labelFound.Text = _countFound.ToString();
    }

    private void OnNotFound(CovResult result)
    {
        CreateDataGridViewRow(result.Bsn?.ToString() ?? string.Empty, FormatName(result), result.BirthDate, result.Gender, result.Deceased, true);

        _countNotFound++;
        labelNotFound.Text = _countNotFound.ToString();
    }

    private async Task PerformCheck(CancellationToken cancellationToken)
    {
        try
        {
            Cursor = Cursors.WaitCursor;

            SetStatus("Bezig met verzamelen van patiënten...");

            var patients = new List<CovPatient>(await CovHelper.GetPatients(SearchMethod, Date, cancellationToken));

            // Both counters are reset before the search starts.
            labelNotFound.Text = (_countNotFound = 0).ToString();
            labelFound.Text = (_countFound = 0).ToString();

            progressBar.Style = ProgressBarStyle.Continuous;

            SetStatus("Bezig met controleren van patienten...");

            var results = await _client.BulkSearch(patients, OnFound, OnNotFound, cancellationToken);

            // Results are saved only after BulkSearch has finished every patient.
            await CovHelper.UpdateBulk(results, cancellationToken);

            SetStatus("De controle is voltooid.");
        }
        catch
        {
            Cursor = Cursors.Default;
            Error("Er is een onbekende fout opgetreden tijdens de COV. Probeer het later opnieuw.", null);
        }
        finally
        {
            Cursor = Cursors.Default;
            // Once the run ends, the cancel button serves as a close button.
            buttonCancel.Text = "Sluiten";
        }
    }

    private void ButtonCancel_Click(object sender, EventArgs e)
    {
        // Setting DialogResult closes the dialog, which raises FormClosing and cancels the token.
        DialogResult = DialogResult.OK;
    }
}
