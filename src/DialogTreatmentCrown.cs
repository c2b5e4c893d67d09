/*
 * Offers six crown and bridge kinds for one tooth and books the chosen one as a patient procedure
 * on that tooth, with its chart flags. Double-click and OK both book it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dalritor.UI;

namespace Dalritor
{
	/// <summary>
	/// Books crown and bridge work on one tooth; each kind sets the chart flags it is drawn with.
	/// </summary>
	public class DialogTreatmentCrown : DialogTreatmentBase
	{
		/// <summary>
		/// Parallel to names and flags: entry i of each array describes list row i, so all three
		/// must keep the same order and length.
		/// </summary>
		private static readonly string[] codes = { "R24", "R34", "R29", "R40", "R45", "R31" };
		private static readonly string[] names = { "Crown on a natural element", "Crown on an implant", "Prefabricated crown", "First bridge pontic", "Each following bridge element", "Core build-up" };
		private static readonly SlDentalChartElementFlags[] flags = {
			SlDentalChartElementFlags.Crown,
			SlDentalChartElementFlags.Crown | SlDentalChartElementFlags.Implant,
			SlDentalChartElementFlags.Crown,
			SlDentalChartElementFlags.Crown | SlDentalChartElementFlags.Extracted,
			SlDentalChartElementFlags.Crown | SlDentalChartElementFlags.Extracted,
			SlDentalChartElementFlags.None
		};

		private readonly ListBox kindListBox = new ListBox();

		public DialogTreatmentCrown(int patientId, int? patientTreatmentPlanId, int element, bool history)
			: base(patientId, patientTreatmentPlanId, element, history)
		{
			Text = "Crown / Bridge - " + element;
			ClientSize = new Size(360, 260);
			kindListBox.Items.AddRange(names);
			kindListBox.SelectedIndex = 0;
			kindListBox.SetBounds(20, 20, 320, 180);
			kindListBox.DoubleClick += acceptButton_Click;
			Controls.Add(kindListBox);
			AddDialogButtons(acceptButton_Click);
		}

		private void acceptButton_Click(object sender, EventArgs e)
		{
			int index = kindListBox.SelectedIndex;
			// For example, row 3 (first bridge pontic) books R40 with Crown | Extracted, and row 5
			// (core build-up) books R31 with no flags.
			CreatePatientProcedure(codes[index], Element, elementFlags: (int)flags[index]);
			DialogResult = DialogResult.OK;
		}
	}
}
