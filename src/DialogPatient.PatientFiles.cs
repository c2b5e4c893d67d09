/*
 * Confirms with the user, then flips the selected document's patient-files flag in MySQL and
 * reloads the document grid; the print button passes the chosen country's name to the
 * patient-files printout. Designer components are released on dispose.
 */
using System;
using System.Windows.Forms;

namespace Dalritor
{
    public partial class DialogPatient: FormBase, Dalritor.Data.Dental.IPatient
    {
        private void includeInPatientFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (patientDocumentsDataGridView.SelectedRows.Count > 0)
            {
                // The item is a DataRowView only when the grid is bound to a DataTable or
                // DataView; otherwise it is null and nothing happens.
                System.Data.DataRowView dataRow = this.patientDocumentsDataGridView.SelectedRows[0].DataBoundItem as System.Data.DataRowView;

                if (dataRow != null)
                {
                    if (MessageBox.Show(Strings.document_include_in_patient_files_confirm, Strings.document, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        this.IncludeDocumentToPatientFiles(dataRow.Row);
                    }
                }
            }
        }

        private void IncludeDocumentToPatientFiles(System.Data.DataRow dataRow)
        {
            // Unboxing throws if the column holds DBNull or a non-int value.
            int patientDocumentId = (int)dataRow["id"];

            // Ids of zero or below skip the update, but the grid is still reloaded.
            if (patientDocumentId > 0)
            {
                using (var conn = Dalritor.Data.Database.Connection)
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        // NULL or 0 becomes 1 and any other value becomes 0, so running the action
                        // again on the same row toggles it back.
                        cmd.CommandText = @"
                        UPDATE patient_documents 
                        SET include_in_patient_files = (case when ISNULL(include_in_patient_files) then 1 when include_in_patient_files = 0 then 1 ELSE 0 END) 
                        WHERE id = ?patientDocumentId
                    ";
                        cmd.Parameters.Add("?patientDocumentId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = patientDocumentId;

                        cmd.ExecuteNonQuery();
                    }
                }
            }

            this.LoadDocuments(this.patientId);
        }

        private void btnPrintPatientFiles_Click(object sender, EventArgs e)
        {
            // Stays empty when no Country is selected.
            string countryCode = "";

            Country cntry = countryComboBox.SelectedItem as Country;
            if (cntry != null)
            {
                countryCode = cntry.Name;
            }

            PrintHelper.PrintPatientFiles(this, countryCode);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
