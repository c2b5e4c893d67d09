/*
 * Supplies the odontogram's quick-treatment menu through a filter and turns each chosen treatment
 * into patient procedure records. The constructor hooks GetTreatments into the get_treatments
 * filter, and GetTreatments appends Treatment entries whose actions are the PerformTreatment
 * methods below. Each action does one of two things: it records a fixed or rule-chosen catalogue
 * code directly through CreatePatientProcedure, or it opens a dialog and takes the procedure ids
 * that dialog collected. CreatePatientProcedure resolves a code against the price list held in
 * preferences, reads that procedure's row and passes its fields to PatientProcedureFactory.
 * Sealant, extraction and implant first query what the patient already has recorded today, so they
 * can choose between a first-item code and a follow-up code.
 */
using MySql.Data.MySqlClient;
using Dalritor.Data.Dental;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Dalritor
{
    /// <summary>
    /// The base constructor gets an id, an author and a description, and all behaviour comes from
    /// the filter registered in the constructor.
    /// </summary>
    public class TreatmentsPlugin : Plugin
    {
        public TreatmentsPlugin()
            : base(
                  "Zalvoro.Plugins.Treatments",
                  "Example Vendor <support@vendor.example>",
                  "Clinical quick-treatments for the odontogram."
                  )
        {
            // GetTreatments adds to the incoming list and returns that same list, so entries
            // already in it are kept.
            RegisterFilter<List<ITreatment>>("get_treatments", GetTreatments);
        }

        /// <summary>
        /// args is not read. The order of the Add calls is the order in which the treatments appear
        /// in the returned list.
        /// </summary>
        private List<ITreatment> GetTreatments(List<ITreatment> value, object[] args)
        {
            // Element-scope treatments, grouped by intent. Code looked up in the active
            // price list: A10 anesthesia, X10 radiograph, V30/V35 sealant, H11/H16 extraction,
            // J20/J22 implant.
            value.Add(new Treatment("Restoration", null, TreatmentScope.Element,
                new TreatmentAction(PerformTreatmentRestoration)));
            value.Add(new Treatment("Endodontics", null, TreatmentScope.Element,
                new TreatmentAction(PerformTreatmentEndodontics)));
            value.Add(new Treatment("Crown / Bridge", null, TreatmentScope.Element,
                new TreatmentAction(PerformTreatmentCrownBridge)));
            value.Add(new Treatment("Sealant", null, TreatmentScope.Element,
                new TreatmentAction(PerformTreatmentSealing)));
            // Null entries are added between the groups, so any code that reads this list has to
            // allow null items.
            value.Add(null);
            value.Add(new Treatment("Anesthesia", null, TreatmentScope.Element,
                new TreatmentAction(PerformTreatmentAnesthesia)));
            value.Add(new Treatment("Radiograph", null, TreatmentScope.Element,
                new TreatmentAction(PerformTreatmentRadiography)));
            value.Add(null);

            // Patient-scope treatments acting on the whole arch / patient.
            value.Add(new Treatment("Denture", null, TreatmentScope.Patient,
                new TreatmentAction(PerformTreatmentProsthetics)));
            // Although this entry is patient-scope, its action still passes the element it
            // receives on to the new record.
            value.Add(new Treatment("Cleaning", null, TreatmentScope.Patient,
                new TreatmentAction(PerformTreatmentCleaning)));
            value.Add(new Treatment("CBCT", null, TreatmentScope.Patient,
                new TreatmentAction(PerformTreatmentRadiographyCBCT)));
            value.Add(new Treatment("Orthodontics", null, TreatmentScope.Patient,
                new TreatmentAction(PerformTreatmentOrthodontics)));
            value.Add(null);

            // Element-scope surgical treatments.
            value.Add(new Treatment("Implant", null, TreatmentScope.Element,
                new TreatmentAction(PerformTreatmentImplant)));
            value.Add(new Treatment("Extraction", null, TreatmentScope.Element,
                new TreatmentAction(PerformTreatmentExtraction)));
            return value;
        }

        // Creates a patient procedure from a catalogue code resolved by the active price
        // list.
        private int CreatePatientProcedure(int patientId, int? patientTreatmentPlanId, int element, bool historical, string code, int quantity = 1, int? materialId = null, int? anesthesiaId = null, string color = "", int carpules = 0, string surfaces = "", int jaw = 0, int elementFlags = 0)
        {
            // Returns 0 instead of an id in four cases: a quantity of zero or less, no price list
            // set in preferences, a code the list cannot resolve, or a resolved id with no
            // procedures row. Callers put that 0 into their result arrays unchanged.
            if (quantity <= 0) return 0;

            // A preference value of 0 means no price list is chosen. The code argument is resolved
            // only against this list id.
            var priceListId = Preferences.GetInt("procedure_list_id", 0);
            if (priceListId == 0) return 0;

            var procedureId = PatientProcedureFactory.ResolveProcedureId(priceListId, code);
            if (procedureId == 0)
            {
                // The practice's active price list has no such procedure — surface it
                // rather than silently recording nothing.
                MessageBox.Show(
                    "No matching procedure was found in the active price list for this treatment. " +
                    "Add or configure the procedure under Settings.",
                    "Treatment", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 0;
            }

            // Each call opens its own connection scope and disposes it on leaving, including on
            // the early returns inside.
            using (var connection = Data.Database.Connection)
            using (var command = connection.CreateCommand())
            {
                // Only the resolved id is queried. The code, description and price stored on the
                // new record come from this row, not from the code argument.
                command.CommandText = "SELECT `id`, `code`, `description`, `element_flags`, `element_colors`, `price` FROM `procedures` WHERE `id` = ?procedureId";
                command.Parameters.Add("?procedureId", MySqlDbType.Int32).Value = procedureId;

                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // An elementFlags of 0 means the procedure's own element_flags are used,
                        // and any other value replaces them. Sealant passes 8, for example, so the
                        // row's flags are ignored. The columns are cast directly, so a NULL in
                        // description, element_colors or price throws here.
                        var patientProcedureId = PatientProcedureFactory.CreatePatientProcedure(patientId, patientTreatmentPlanId, historical, (int)reader["id"], (string)reader["code"], (string)reader["description"], element, elementFlags == 0 ? (int)reader["element_flags"] : elementFlags, (string)reader["element_colors"], "", (decimal)reader["price"], quantity, materialId, anesthesiaId, color, carpules, surfaces, jaw);
                        return patientProcedureId;
                    }
                }
            }

            // Reached when the id resolved but no procedures row matches it.
            return 0;
        }

        /// <summary>
        /// Records one fixed code for the tapped element. It reports true even when the created id
        /// is 0.
        /// </summary>
        private bool PerformTreatmentAnesthesia(int patientId, int? patientTreatmentPlanId, int element, bool historical, out int[] patientProcedureIds)
        {
            patientProcedureIds = new int[] {
                CreatePatientProcedure(patientId, patientTreatmentPlanId, element, historical, "A10")
            };

            return true;
        }

        /// <summary>
        /// Same pattern as anesthesia, with the radiograph code.
        /// </summary>
        private bool PerformTreatmentRadiography(int patientId, int? patientTreatmentPlanId, int element, bool historical, out int[] patientProcedureIds)
        {
            patientProcedureIds = new int[] {
                CreatePatientProcedure(patientId, patientTreatmentPlanId, element, historical, "X10")
            };
    
            return true;
        }

        /// <summary>
        /// Dialog-driven. If the dialog closes with anything but OK, the ids stay null and the
        /// result is false. On OK the ids come from the dialog's Procedures, copied to an array
        /// before the dialog is disposed. The element argument is not given to this dialog.
        /// </summary>
        private bool PerformTreatmentProsthetics(int patientId, int? patientTreatmentPlanId, int element, bool historical, out int[] patientProcedureIds)
        {
            patientProcedureIds = null;
    
            using (var dialog = new DialogTreatmentProsthetics(patientId, patientTreatmentPlanId, historical))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    patientProcedureIds = dialog.Procedures.ToArray();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fixed code for the whole patient, but the element passed in still ends up on the record.
        /// </summary>
        private bool PerformTreatmentCleaning(int patientId, int? patientTreatmentPlanId, int element, bool historical, out int[] patientProcedureIds)
        {
            patientProcedureIds = new int[] {
                CreatePatientProcedure(patientId, patientTreatmentPlanId, element, historical, "M03")
            };

            return true;
        }

        /// <summary>
        /// Same fixed-code pattern as cleaning, with the CBCT code.
        /// </summary>
        private bool PerformTreatmentRadiographyCBCT(int patientId, int? patientTreatmentPlanId, int element, bool historical, out int[] patientProcedureIds)
        {
            patientProcedureIds = new int[] {
                CreatePatientProcedure(patientId, patientTreatmentPlanId, element, historical, "X25")
            };

            return true;
        }

        /// <summary>
        /// Same dialog pattern as the denture action. Only the patient, plan and historical flag
        /// reach the dialog.
        /// </summary>
        private bool PerformTreatmentOrthodontics(int patientId, int? patientTreatmentPlanId, int element, bool historical, out int[] patientProcedureIds)
        {
            patientProcedureIds = null;

            using (var dialog = new DialogTreatmentOrthodontics(patientId, patientTreatmentPlanId, historical))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    patientProcedureIds = dialog.Procedures.ToArray();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike the patient-scope dialogs, this one is also given the element.
        /// </summary>
        private bool PerformTreatmentRestoration(int patientId, int? patientTreatmentPlanId, int element, bool historical, out int[] patientProcedureIds)
        {
            patientProcedureIds = null;

            using (var dialog = new DialogTreatmentRestoration(patientId, patientTreatmentPlanId, element, historical))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    patientProcedureIds = dialog.Procedures.ToArray();
                    return true;
                }
            }

            return false;
        }

        // Counts how many procedures of the given code the patient already has on this date.
        private int GetPatientProcedureCount(int patientId, string procedureCode, DateTime date)
        {
            // The code is matched as text through the join to procedures, so every procedure
            // carrying that code counts, whichever price list it belongs to.
            using (var connection = Data.Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT COUNT(pp.`id`) FROM `patient_procedures` pp "
                    + "JOIN `procedures` p ON p.`id` = pp.`procedure_id` "
                    + "WHERE pp.`patient_id` = ?patientId AND p.`code` = ?procedureCode AND pp.`date_added` = ?date";

                command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                command.Parameters.Add("?procedureCode", MySqlDbType.VarChar).Value = procedureCode;
                command.Parameters.Add("?date", MySqlDbType.Date).Value = date;

                // MySQL returns COUNT as a 64-bit value, so it is converted rather than cast to
                // int.
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// The count is always taken for the current day. Example: with no V30 today the result is
        /// V30, and once one exists every later sealant that day gets V35.
        /// </summary>
        private bool PerformTreatmentSealing(int patientId, int? patientTreatmentPlanId, int element, bool historical, out int[] patientProcedureIds)
        {
            // The first sealant of the day is V30, any further one V35.
            var procedureCode = GetPatientProcedureCount(patientId, "V30", DateTime.Today) == 0 ? "V30" : "V35";

            // Element flags of 8 override the procedure's own. The arguments before it are the
            // parameter defaults written out to reach that last position.
            patientProcedureIds = new int[] {
                CreatePatientProcedure(patientId, patientTreatmentPlanId, element, historical, procedureCode, 1, null, null, "", 0, "", 0, 8)
            };

            return true;
        }

        private bool PerformTreatmentEndodontics(int patientId, int? patientTreatmentPlanId, int element, bool historical, out int[] patientProcedureIds)
        {
            patientProcedureIds = null;
            // The existing endodontic record for this tooth is loaded first and handed to the
            // dialog, which works on it.
            var endo = PatientEndo.GetByPatient(patientId, element);

            using (var dialog = new DialogTreatmentEndo(patientId, endo, patientTreatmentPlanId, element, historical))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    patientProcedureIds = dialog.Procedures.ToArray();
                    return true;
                }
            }

            return false;
        }
         
        /// <summary>
        /// Same dialog pattern as restoration, with element-aware crown and bridge entry.
        /// </summary>
        private bool PerformTreatmentCrownBridge(int patientId, int? patientTreatmentPlanId, int element, bool historical, out int[] patientProcedureIds)
        {
            patientProcedureIds = null;
    
            using (var dialog = new DialogTreatmentCrown(patientId, patientTreatmentPlanId, element, historical))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    patientProcedureIds = dialog.Procedures.ToArray();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Example: 47 lies in 41–48 and gives 3, and 63 gives 1. Any element outside these ranges,
        /// including 0, also returns 0, so it is treated as upper right.
        /// </summary>
        private int GetQuadrant(int element)
        {
            // Quadrants: 0 = upper right, 1 = upper left, 2 = lower left, 3 = lower right.
            // Deciduous teeth (51–85) map onto the same quadrants.
            if ((element >= 11 && element <= 18) || (element >= 51 && element <= 55)) return 0;
            if ((element >= 21 && element <= 28) || (element >= 61 && element <= 65)) return 1;
            if ((element >= 31 && element <= 38) || (element >= 71 && element <= 75)) return 2;
            if ((element >= 41 && element <= 48) || (element >= 81 && element <= 85)) return 3;
            return 0;
        }

        // Inserts extraction procedures for a set of elements the user multi-selected on the
        // odontogram: the first tooth per quadrant gets H11 and the rest get H16.
        private int[] ExtractElements(int patientId, int? patientTreatmentPlanId, bool historical, int[] elements)
        {
            // One flag per quadrant, in GetQuadrant's order. True means no H11 has been recorded
            // in that quadrant today.
            var quadrantUnclaimed = new[] { true, true, true, true };
            var patientProcedureIds = new List<int>();

            using (var connection = Data.Database.Connection)
            {
                using (var command = connection.CreateCommand())
                {
                    // First see what the patient already extracted today, per quadrant, so a
                    // second extraction in the same quadrant doesn't also get charged H11.
                    command.CommandText = "SELECT pp.`id`, pp.`element` FROM `patient_procedures` pp "
                        + "JOIN `procedures` p ON p.`id` = pp.`procedure_id` "
                        + "WHERE pp.`patient_id` = ?patientId AND p.`code` = 'H11' AND pp.`date_added` = ?date";

                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    command.Parameters.Add("?date", MySqlDbType.Date).Value = DateTime.Today;

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Rows with a NULL element cannot be placed in a quadrant and are
                            // skipped.
                            if (reader["element"] != DBNull.Value)
                            {
                                var invalidElement = (int)reader["element"];

                                // Same ranges as GetQuadrant, written inline. A recorded element
                                // outside them claims no quadrant.
                                if ((invalidElement >= 11 && invalidElement <= 18) || (invalidElement >= 51 && invalidElement <= 55))
                                    quadrantUnclaimed[0] = false;
                                if ((invalidElement >= 21 && invalidElement <= 28) || (invalidElement >= 61 && invalidElement <= 65))
                                    quadrantUnclaimed[1] = false;
                                if ((invalidElement >= 31 && invalidElement <= 38) || (invalidElement >= 71 && invalidElement <= 75))
                                    quadrantUnclaimed[2] = false;
                                if ((invalidElement >= 41 && invalidElement <= 48) || (invalidElement >= 81 && invalidElement <= 85))
                                    quadrantUnclaimed[3] = false;
                            }
                        }
                    }
                }

                // Example with nothing extracted today: selecting 11, 14 and 21 gives H11 for 11,
                // H16 for 14 (quadrant 0 is now claimed) and H11 for 21. If an H11 on 16 was
                // already recorded today, 11 would get H16 too.
                foreach (var element in elements)
                {
                    var quadrant = GetQuadrant(element);

                    if (quadrantUnclaimed[quadrant])
                    {
                        quadrantUnclaimed[quadrant] = false;

                        // The flag is cleared before inserting, so later elements of the same
                        // quadrant in this selection fall to H16.
                        patientProcedureIds.Add(CreatePatientProcedure(patientId, patientTreatmentPlanId, element, historical, "H11",
                            1, null, null, "", 0, "", 0, 1));
                    }
                    else
                    {
                        // Both branches use quantity 1 and element flags 1. Only the code differs.
                        patientProcedureIds.Add(CreatePatientProcedure(patientId, patientTreatmentPlanId, element, historical, "H16",
                            1, null, null, "", 0, "", 0, 1));
                    }
                }
            }
            // One id per selected element, in selection order. An empty selection gives an empty
            // array.
            return patientProcedureIds.ToArray();
        }

        private bool PerformTreatmentExtraction(int patientId, int? patientTreatmentPlanId, int element, bool historical, out int[] patientProcedureIds)
        {
            patientProcedureIds = null;

            // A positive element goes to the single-tooth dialog, which builds its own procedures.
            // The H11/H16 rule below applies only to the multi-select path.
            if (element > 0)
            {
                using (var dialog = new DialogTreatmentExtractionSingle(patientId, patientTreatmentPlanId, element, historical))
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        patientProcedureIds = dialog.Procedures.ToArray();
                        return true;
                    }
                }
            }
            else
            {
                // No single element chosen: let the user pick the teeth to extract.
                using (var dialog = new DialogTreatmentExtraction())
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // Returns true on OK even when the dialog yields no elements, in which
                        // case the array is empty.
                        patientProcedureIds = ExtractElements(patientId, patientTreatmentPlanId, historical, dialog.Elements);
                        return true;
                    }
                }
            }

            return false;
        }

        // Counts how many procedures of the given code the patient already has on this date
        // for a given jaw.
        private int GetPatientProcedureCountByJaw(int patientId, string procedureCode, DateTime date, int jaw)
        {
            // Same query as GetPatientProcedureCount plus a filter on the stored jaw value, so
            // each jaw is counted separately.
            using (var connection = Data.Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT COUNT(pp.`id`) FROM `patient_procedures` pp "
                    + "JOIN `procedures` p ON p.`id` = pp.`procedure_id` "
                    + "WHERE pp.`patient_id` = ?patientId AND p.`code` = ?procedureCode AND pp.`date_added` = ?date AND pp.`jaw` = ?jaw";

                command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                command.Parameters.Add("?procedureCode", MySqlDbType.VarChar).Value = procedureCode;
                command.Parameters.Add("?date", MySqlDbType.Date).Value = date;
                command.Parameters.Add("?jaw", MySqlDbType.Int32).Value = jaw;

                // MySQL returns COUNT as a 64-bit value, hence the conversion.
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        private bool PerformTreatmentImplant(int patientId, int? patientTreatmentPlanId, int element, bool historical, out int[] patientProcedureIds)
        {
            // Elements 11 to 28 give maxillary. Every other value, including 0, stays mandibular.
            var jaw = PatientProcedureJaw.Mandibular;

            if (element >= 11 && element <= 28) jaw = PatientProcedureJaw.Maxillary;

            // Example: with no upper J20 today, tooth 16 gets J20. A second upper implant that day
            // gets J22, while a first lower one still gets J20. The jaw is stored on the record,
            // and flags 32 replace the procedure's own.
            patientProcedureIds = new int[] {
                CreatePatientProcedure(patientId, patientTreatmentPlanId, element, historical, GetPatientProcedureCountByJaw(patientId, "J20", DateTime.Today, (int)jaw) == 0 ? "J20" : "J22", 1, null, null, "", 0, "", (int)jaw, 32)
            };

            return true;
        }
    }
 }
