/*
 * Base form for treatment dialogs that book procedures for one patient, optionally under a
 * treatment plan and as history, and keeps the ids of the rows it creates. CreatePatientProcedure
 * reads the procedure list from preferences, resolves a code within it, loads that procedure's
 * catalogue row and passes it to PatientProcedureFactory, then writes any extra costs to the new
 * row. SetPatientProcedurePrice reprices a row later and recomputes both totals. The other members
 * lay out OK and Cancel buttons for dialogs built in code, repaint when a tab-container flag
 * changes, and run Theme.Modern2A.SweepDialog on first load.
 */
using MySql.Data.MySqlClient;
using Dalritor.Data;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dalritor
{
    public class DialogTreatmentBase : FormBase
    {
        /// <summary>
        /// Changed only through SetTabContainer, which invalidates the form whenever the value
        /// changes.
        /// </summary>
        private bool tabContainer;
        /// <summary>
        /// Keeps SweepDialog to at most one run per form instance, even if OnLoad is called again.
        /// </summary>
        private bool modernSwept;

        public int PatientId { get; }
        public int? PatientTreatmentPlanId { get; }
        public int? Element { get; }
        public bool History { get; }
        /// <summary>
        /// Ids of patient_procedures rows created through CreatePatientProcedure, in creation
        /// order; calls that return 0 add nothing.
        /// </summary>
        public List<int> Procedures { get; } = new List<int>();

        /// <summary>
        /// Leaves PatientId at 0, PatientTreatmentPlanId and Element null, and History false.
        /// </summary>
        public DialogTreatmentBase() { }

        public DialogTreatmentBase(int patientId, int? patientTreatmentPlanId, int? element, bool history)
        {
            PatientId = patientId;
            PatientTreatmentPlanId = patientTreatmentPlanId;
            Element = element;
            History = history;
        }

        /// <summary>
        /// Returns the new row id, or 0 when no procedure list is set, the code does not resolve in
        /// it, or the procedure row is missing. An elementFlags of 0 or blank elementColors falls
        /// back to the catalogue values: with catalogue flags 4, passing 0 books 4 and passing 2
        /// books 2. A caller therefore cannot book flags of 0 or empty colors over non-empty
        /// catalogue values.
        /// </summary>
        protected int CreatePatientProcedure(string code, int? element = null, int quantity = 1, int? materialId = null, int? anesthesiaId = null, int elementFlags = 0, string elementColors = "", string elementOverrides = "", string color = "", string invoiceDescription = "", decimal priceMaterial = 0, decimal priceTechnical = 0, int carpules = 0, string surfaces = "", int jaw = 0)
        {
            int procedureListId = Preferences.GetInt("procedure_list_id", 0);
            if (procedureListId != 0)
            {
                // A result of 0 means the code was not found in that list.
                int procedureId = PatientProcedureFactory.ResolveProcedureId(procedureListId, code);
                if (procedureId != 0)
                {
                    // The connection and command are disposed when their using blocks end.
                    using (MySqlConnection connection = Database.Connection)
                    {
                        using (MySqlCommand command = connection.CreateCommand())
                        {
                            command.CommandText = "SELECT `id`, `code`, `description`, `element_flags`, `element_colors`, `price` FROM `procedures` WHERE `id` = ?procedureId";
                            command.Parameters.Add("?procedureId", MySqlDbType.Int32).Value = procedureId;
                            // The direct casts below expect non-null columns of matching types; a
                            // DBNull value throws InvalidCastException.
                            using (MySqlDataReader reader = command.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    // The element argument is passed through as given, so it does
                                    // not fall back to the Element property. The booked price is
                                    // the catalogue price.
                                    int id = PatientProcedureFactory.CreatePatientProcedure(
                                        PatientId,
                                        PatientTreatmentPlanId,
                                        History,
                                        (int)reader["id"],
                                        (string)reader["code"],
                                        (string)reader["description"],
                                        element,
                                        elementFlags == 0 ? (int)reader["element_flags"] : elementFlags,
                                        string.IsNullOrWhiteSpace(elementColors) ? (string)reader["element_colors"] : elementColors,
                                        elementOverrides,
                                        (decimal)reader["price"],
                                        quantity,
                                        materialId,
                                        anesthesiaId,
                                        color,
                                        carpules,
                                        surfaces,
                                        jaw
                                    );
                                    // The factory books the list price only; the dialog's
                                    // material and technical costs and invoice text are added to
                                    // the new row with its totals.
                                    if (priceMaterial != 0 || priceTechnical != 0 || invoiceDescription != "")
                                        SetPatientProcedureCosts(id, priceMaterial, priceTechnical, invoiceDescription);
                                    // The id is recorded only after any extra costs have been
                                    // written.
                                    Procedures.Add(id);
                                    return id;
                                }
                            }
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Sets price_total to price + material + technical and total_price to that times quantity.
        /// For example, price 50, material 20, technical 10 and quantity 2 give 80 and 160.
        /// invoice_description is overwritten even when the passed text is empty.
        /// </summary>
        private void SetPatientProcedureCosts(int patientProcedureId, decimal priceMaterial, decimal priceTechnical, string invoiceDescription)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "UPDATE `patient_procedures` SET `price_material` = ?priceMaterial, `price_technical` = ?priceTechnical, `invoice_description` = ?invoiceDescription, `price_total` = (`price` + ?priceMaterial + ?priceTechnical), `total_price` = ((`price` + ?priceMaterial + ?priceTechnical) * `quantity`) WHERE `id` = ?patientProcedureId";
                    // ?priceMaterial and ?priceTechnical each occur twice in the SQL; one
                    // parameter supplies every occurrence.
                    command.Parameters.Add("?patientProcedureId", MySqlDbType.Int32).Value = patientProcedureId;
                    command.Parameters.Add("?priceMaterial", MySqlDbType.Decimal).Value = priceMaterial;
                    command.Parameters.Add("?priceTechnical", MySqlDbType.Decimal).Value = priceTechnical;
                    command.Parameters.Add("?invoiceDescription", MySqlDbType.VarChar).Value = invoiceDescription;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Replaces the list price and keeps the row's stored material and technical costs. For
        /// example, price 60, material 20, technical 10 and quantity 3 give price_total 90 and
        /// total_price 270.
        /// </summary>
        protected void SetPatientProcedurePrice(int patientProcedureId, decimal price)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "UPDATE `patient_procedures` SET `price` = ?price, `price_total` = (?price + `price_material` + `price_technical`), `total_price` = ((?price + `price_material` + `price_technical`) * `quantity`) WHERE `id` = ?patientProcedureId";
                    command.Parameters.Add("?patientProcedureId", MySqlDbType.Int32).Value = patientProcedureId;
                    command.Parameters.Add("?price", MySqlDbType.Decimal).Value = price;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Gives a dialog built in code its OK and Cancel buttons at the bottom right; OK runs
        /// accept, which sets DialogResult itself.
        /// </summary>
        protected void AddDialogButtons(System.EventHandler accept)
        {
            var acceptButton = new UI.SlButton { Text = "OK", Style = UI.SlButtonStyle.Primary, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var cancelButton = new UI.SlButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            // Positions come from the current ClientSize, so size the form before calling this. OK
            // sits 200 px from the right edge and Cancel sits 100 px from it, each 90×30 with a 10
            // px gap. The bottom-right anchors keep them in the corner on resize.
            acceptButton.SetBounds(ClientSize.Width - 200, ClientSize.Height - 40, 90, 30);
            cancelButton.SetBounds(ClientSize.Width - 100, ClientSize.Height - 40, 90, 30);
            acceptButton.Click += accept;
            Controls.Add(acceptButton);
            Controls.Add(cancelButton);
            // Enter clicks OK. Escape clicks Cancel, which closes the form with
            // DialogResult.Cancel.
            AcceptButton = acceptButton;
            CancelButton = cancelButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        protected void SetTabContainer(bool tabContainer)
        {
            // Repaints only on an actual change of the flag.
            if (this.tabContainer != tabContainer)
            {
                this.tabContainer = tabContainer;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e) { base.OnPaint(e); }

        protected override void OnLoad(System.EventArgs e)
        {
            // base.OnLoad raises the Load event, so handlers such as those adding controls have
            // run before the sweep.
            base.OnLoad(e);
            if (!modernSwept)
            {
                modernSwept = true;
                Theme.Modern2A.SweepDialog(this);
            }
        }
    }
}
