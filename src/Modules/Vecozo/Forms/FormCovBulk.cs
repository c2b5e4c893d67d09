/*
 * Lets the user choose which patients to run the insurance data check (COV) for: those with an
 * appointment on a chosen date, those with billable procedures, or all active patients. Accepting
 * hides this dialog, opens the worker dialog with the matching search method, and passes the
 * worker's result back as this dialog's result.
 */
using System;
using System.Windows.Forms;
using Dalritor.Modules.Vecozo.Dtos;

namespace Dalritor.Modules.Vecozo.Forms;

public partial class FormCovBulk : FormBase
{
    public FormCovBulk()
    {
        InitializeComponent();

        // The picker starts on today, so the date option defaults to the current day.
        dateTimePicker.Value = DateTime.Today;
    }

    private void RadioButtonFilterByDate_CheckedChanged(object sender, EventArgs e)
    {
        dateTimePicker.Enabled = radioButtonFilterByDate.Checked;
    }

    private void ButtonAccept_Click(object sender, EventArgs e)
    {
        Hide();

        using var form = new FormCovBulkWorker();

        if (radioButtonFilterByDate.Checked)
        {
            form.SearchMethod = CovBulkSearchMethod.AppointmentDate;
            // Only the day part is passed; the time of day is dropped.
            form.Date = dateTimePicker.Value.Date;
        }
        else if (radioButtonFilterByProcedures.Checked)
        {
            form.SearchMethod = CovBulkSearchMethod.Procedures;
        }
        else // radioButtonFilterByActive.Checked
        {
            form.SearchMethod = CovBulkSearchMethod.Active;
        }

        // Setting DialogResult closes this modal dialog with whatever result the worker returned.
        DialogResult = form.ShowDialog(this);
    }
}
