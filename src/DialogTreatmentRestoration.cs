using System;
using System.Drawing;
using System.Windows.Forms;
using Dalritor.UI;

namespace Dalritor
{
	/// <summary>
	/// Books a filling on one tooth: the marked surfaces and the material give the code, e.g. two
	/// composite surfaces give V92.
	/// </summary>
	public class DialogTreatmentRestoration : DialogTreatmentBase
	{
		private static readonly string[] materialCodes = { "V7", "V8", "V9" };
		private static readonly string[] materialNames = { "Amalgam", "Glass ionomer / compomer", "Composite" };

		private readonly SlDentalElement dentalElement = new SlDentalElement();
		private readonly ComboBox materialComboBox = new ComboBox();

		public DialogTreatmentRestoration(int patientId, int? patientTreatmentPlanId, int element, bool history)
			: base(patientId, patientTreatmentPlanId, element, history)
		{
			Text = "Restoration - " + element;
			ClientSize = new Size(420, 420);
			dentalElement.SetBounds(20, 20, 220, 320);
			dentalElement.BackColor = Color.White;
			dentalElement.Element = element;
			materialComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			materialComboBox.Items.AddRange(materialNames);
			materialComboBox.SelectedIndex = 2;
			materialComboBox.SetBounds(250, 20, 160, 24);
			Controls.Add(dentalElement);
			Controls.Add(materialComboBox);
			AddDialogButtons(acceptButton_Click);
		}

		/// <summary>
		/// The number of distinct surfaces marked, each of B, D, L, M, O and P counted once.
		/// </summary>
		public int SurfaceCount
		{
			get
			{
				int count = 0;
				for (int types = (int)dentalElement.SurfaceTypes; types != 0; types &= types - 1)
					count++;
				return count;
			}
		}

		private void acceptButton_Click(object sender, EventArgs e)
		{
			// Nothing is booked until at least one surface is marked.
			if (SurfaceCount == 0)
				return;
			string code = materialCodes[materialComboBox.SelectedIndex] + Math.Min(SurfaceCount, 4);
			CreatePatientProcedure(code, Element, 1, null, null, 0, dentalElement.SurfaceColors, "", "", "", 0m, 0m, 0, dentalElement.SurfaceCode, 0);
			DialogResult = DialogResult.OK;
		}
	}
}
