/*
 * Builds a label and text box for every row of the fields table and uses reflection to copy each
 * box to and from the PatientMedicalPlan property named in that row. Loading fills every box from
 * the stored plan, or blanks them when there is none. Saving builds a fresh plan from the trimmed
 * box texts and calls Save.
 */
using Dalritor.Data.Dental;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Dalritor
{
    /// <summary>
    /// Medical plan tab of the patient dialog: one text box per field of the patient's
    /// PatientMedicalPlan (one row in patient_medical_plan). The state is OK once a plan is
    /// written down and Unspecified while it is empty.
    /// </summary>
    public class PatientControlMedicalPlan : MedicalControl
    {
        // Property of PatientMedicalPlan and its caption; the long texts get a taller box.
        private static readonly string[,] fields =
        {
            { "Plan", "Plan" }, { "AlcoholUse", "Alcohol use" }, { "Smoking", "Smoking" },
            { "FluorUse", "Fluoride use" }, { "CariesRisk", "Caries risk" }, { "OralHygiene", "Oral hygiene" },
            { "PeriodontalRisk", "Periodontal risk" }, { "Lifestyle", "Lifestyle" },
            { "GeneticalFactors", "Genetic factors" }, { "AbrasionRisk", "Abrasion risk" },
            { "Parafunction", "Parafunction" }, { "ShortTermGoal", "Short-term goal" },
            { "LongTermGoal", "Long-term goal" }, { "Details", "Details" },
        };

        private readonly TextBox[] textBoxes = new TextBox[fields.GetLength(0)];

        public PatientControlMedicalPlan()
        {
            SetTitle("Medical plan");
            int top = 8;
            for (int i = 0; i < textBoxes.Length; i++)
            {
                // Example: Plan, ShortTermGoal, LongTermGoal and Details pass this test and get
                // 60-pixel boxes; AlcoholUse does not.
                bool multiline = fields[i, 0] == "Plan" || fields[i, 0].EndsWith("Goal") || fields[i, 0] == "Details";
                Controls.Add(new Label() { Text = fields[i, 1], AutoSize = true, Location = new Point(8, top + 3) });
                textBoxes[i] = new TextBox() { Multiline = multiline, ScrollBars = multiline ? ScrollBars.Vertical : ScrollBars.None, Location = new Point(160, top), Width = 480 };
                if (multiline)
                    textBoxes[i].Height = 60;
                // Every box listens, but only the first row, Plan, decides the state, so text
                // typed only in Smoking leaves it Unspecified.
                textBoxes[i].TextChanged += (sender, e) => SetState(textBoxes[0].Text.Trim().Length > 0 ? MedicalControlState.OK : MedicalControlState.Unspecified);
                Controls.Add(textBoxes[i]);
                // Each row starts 6 pixels below the previous box, so the taller boxes push later
                // rows down.
                top = textBoxes[i].Bottom + 6;
            }
        }

        private static PropertyInfo Field(int index)
        {
            // A property name that PatientMedicalPlan lacks makes GetProperty return null, and the
            // later GetValue or SetValue then throws.
            return typeof(PatientMedicalPlan).GetProperty(fields[index, 0]);
        }

        protected override void OnInitialize(int patientId)
        {
            PatientMedicalPlan plan = PatientMedicalPlan.GetByPatient(patientId);
            for (int i = 0; i < textBoxes.Length; i++)
                textBoxes[i].Text = plan == null ? "" : (string)Field(i).GetValue(plan);
        }

        protected override void OnSave()
        {
            // Properties not named in fields keep their defaults on the new plan, because nothing
            // is copied from the stored one.
            PatientMedicalPlan plan = new PatientMedicalPlan() { PatientID = PatientId };
            for (int i = 0; i < textBoxes.Length; i++)
                Field(i).SetValue(plan, textBoxes[i].Text.Trim());
            plan.Save();
        }
    }
}
