using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.Data.Dental;
using Dalritor.UI;

namespace Dalritor
{
	/// <summary>
	/// The treatment view of one patient: the dental chart with the patient's procedures drawn on
	/// it, the quick treatments from "get_treatments" to book on the selected teeth, and the list
	/// of booked procedures.
	/// </summary>
	public class FormTreatment : FormBase
	{
		private readonly int patientId;
		private readonly List<int> selectedElements = new List<int>();
		private readonly SlDentalChart chart = new SlDentalChart();
		private readonly FlowLayoutPanel treatmentsPanel = new FlowLayoutPanel();
		private readonly ListView proceduresListView = new ListView();
		private readonly Label selectionLabel = new Label();
		private readonly CheckBox primaryCheckBox = new CheckBox();
		private readonly CheckBox historicalCheckBox = new CheckBox();

		public int PatientId { get { return patientId; } }

		public FormTreatment(int patientId)
		{
			this.patientId = patientId;
			using (MySqlConnection connection = Database.Connection)
			using (MySqlCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT `display_name` FROM `patients` WHERE `id` = ?patientId";
				command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
				Text = "Treatment - " + Convert.ToString(command.ExecuteScalar() ?? patientId);
			}
			ClientSize = new Size(980, 680);
			MinimumSize = new Size(800, 560);
			StartPosition = FormStartPosition.CenterScreen;

			chart.SetBounds(10, 40, 620, 330);
			chart.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			chart.BackColor = Color.White;
			chart.ElementMouseClick += chart_ElementMouseClick;

			selectionLabel.SetBounds(10, 15, 400, 20);
			primaryCheckBox.Text = "Primary teeth";
			primaryCheckBox.SetBounds(420, 12, 110, 24);
			primaryCheckBox.CheckedChanged += delegate
			{
				chart.Mode = primaryCheckBox.Checked ? SlDentalChartMode.Primary : SlDentalChartMode.Permanent;
			};
			historicalCheckBox.Text = "Historical";
			historicalCheckBox.SetBounds(530, 12, 100, 24);

			treatmentsPanel.SetBounds(640, 40, 330, 330);
			treatmentsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			var dpsiButton = new Button { Text = "DPSI" };
			dpsiButton.SetBounds(640, 8, 100, 28);
			dpsiButton.Click += dpsiButton_Click;
			var detiButton = new Button { Text = "DETI" };
			detiButton.SetBounds(750, 8, 100, 28);
			detiButton.Click += detiButton_Click;
			var invoiceButton = new Button { Text = Strings.invoice };
			invoiceButton.SetBounds(860, 8, 110, 28);
			invoiceButton.Click += invoiceButton_Click;

			proceduresListView.SetBounds(10, 380, 960, 290);
			proceduresListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			proceduresListView.View = View.Details;
			proceduresListView.FullRowSelect = true;
			proceduresListView.MultiSelect = false;
			proceduresListView.CheckBoxes = true;
			proceduresListView.Columns.Add("Date", 90);
			proceduresListView.Columns.Add("Code", 70);
			proceduresListView.Columns.Add("Element", 60);
			proceduresListView.Columns.Add("Surfaces", 70);
			proceduresListView.Columns.Add("Description", 380);
			proceduresListView.Columns.Add("Provider", 120);
			proceduresListView.Columns.Add("Total", 80, HorizontalAlignment.Right);
			proceduresListView.Columns.Add("Status", 80);
			proceduresListView.DoubleClick += proceduresListView_DoubleClick;

			Controls.AddRange(new Control[] { selectionLabel, primaryCheckBox, historicalCheckBox, dpsiButton, detiButton, invoiceButton, chart, treatmentsPanel, proceduresListView });

			LoadTreatments();
			LoadProcedures();
			UpdateSelection();
		}

		/// <summary>
		/// Fills the treatment buttons from the plugins; a null entry starts a new group.
		/// </summary>
		private void LoadTreatments()
		{
			foreach (ITreatment treatment in Plugin.ApplyFilters("get_treatments", new List<ITreatment>(), patientId))
			{
				if (treatment == null)
				{
					treatmentsPanel.SetFlowBreak(treatmentsPanel.Controls.Count > 0 ? treatmentsPanel.Controls[treatmentsPanel.Controls.Count - 1] : treatmentsPanel, true);
					continue;
				}
				var button = new Button { Text = treatment.Name, Image = treatment.Icon, Width = 150, Height = 28, TextImageRelation = TextImageRelation.ImageBeforeText };
				button.Click += delegate { Perform(treatment); };
				treatmentsPanel.Controls.Add(button);
			}
		}

		/// <summary>
		/// Books the treatment once per selected tooth, or once without a tooth when none is
		/// selected or the treatment acts on the whole patient.
		/// </summary>
		private void Perform(ITreatment treatment)
		{
			var elements = new List<int>();
			if (treatment.ApplicableFor(patientId, 0) || selectedElements.Count == 0)
				elements.Add(0);
			else
				elements.AddRange(selectedElements);

			foreach (int element in elements)
			{
				int[] ids;
				if (treatment.Perform(patientId, null, element, historicalCheckBox.Checked, out ids) && ids != null)
				{
					foreach (int id in ids)
						if (id > 0)
							AskQuantity(id);
				}
			}

			LoadProcedures();
		}

		/// <summary>
		/// Procedures marked quantity_prompt in the catalogue (time-based ones) ask how many units
		/// were given.
		/// </summary>
		private void AskQuantity(int patientProcedureId)
		{
			using (MySqlConnection connection = Database.Connection)
			{
				using (MySqlCommand command = connection.CreateCommand())
				{
					command.CommandText = "SELECT p.`quantity_prompt` FROM `patient_procedures` pp JOIN `procedures` p ON p.`id` = pp.`procedure_id` WHERE pp.`id` = ?id";
					command.Parameters.Add("?id", MySqlDbType.Int32).Value = patientProcedureId;
					if (!Convert.ToBoolean(command.ExecuteScalar() ?? false))
						return;
				}
				using (var dialog = new DialogProcedureQuantity())
				{
					dialog.Quantity = 1;
					if (dialog.ShowDialog(this) != DialogResult.OK)
						return;
					using (MySqlCommand command = connection.CreateCommand())
					{
						command.CommandText = "UPDATE `patient_procedures` SET `quantity` = ?quantity, `total_price` = `price_total` * ?quantity WHERE `id` = ?id";
						command.Parameters.Add("?quantity", MySqlDbType.Int32).Value = dialog.Quantity;
						command.Parameters.Add("?id", MySqlDbType.Int32).Value = patientProcedureId;
						command.ExecuteNonQuery();
					}
				}
			}
		}

		/// <summary>
		/// Bills the marked procedures on a new invoice; InvoiceHelper takes only the performed ones
		/// that are on no invoice or claim yet.
		/// </summary>
		private void invoiceButton_Click(object sender, EventArgs e)
		{
			var marked = new List<int>();
			foreach (ListViewItem item in proceduresListView.CheckedItems)
				marked.Add((int)item.Tag);
			if (InvoiceHelper.BillProcedures(this, patientId, marked.ToArray()) > 0)
				LoadProcedures();
		}

		/// <summary>
		/// Reloads the procedure list and redraws the chart from the procedures' element flags and
		/// surface colours and from the patient's endo records.
		/// </summary>
		private void LoadProcedures()
		{
			chart.Clear();
			proceduresListView.BeginUpdate();
			proceduresListView.Items.Clear();
			foreach (PatientProcedure procedure in PatientProcedure.GetByPatient(patientId, null, true))
			{
				var item = new ListViewItem(new string[] {
					(procedure.DatePerformed ?? procedure.DateAdded).ToShortDateString(),
					procedure.ProcedureCode,
					procedure.Element != null ? procedure.Element.ToString() : "",
					procedure.Surfaces,
					procedure.Description,
					procedure.UserName,
					(procedure.Free ? 0 : procedure.CostTotal).ToString("N2"),
					procedure.Status.ToString()
				});
				item.Tag = procedure.ID;
				if (procedure.Historical)
					item.ForeColor = Color.Gray;
				proceduresListView.Items.Add(item);

				SlDentalChartElement element = procedure.Element != null ? chart.GetElement((int)procedure.Element) : null;
				if (element != null)
				{
					element.Flags |= (SlDentalChartElementFlags)procedure.ChartStyle;
					element.Colors = procedure.ChartColors;
				}
			}
			proceduresListView.EndUpdate();

			foreach (PatientEndo endo in PatientEndo.GetByPatient(patientId))
			{
				SlDentalChartElement element = chart.GetElement(endo.Element);
				if (element == null || endo.Treatment == PatientEndoTreatmentType.None)
					continue;
				element.Endo.Clear();
				element.Endo.State = endo.Treatment == PatientEndoTreatmentType.Extracted ? SlDentalChartElementEndoState.Extracted
					: endo.Treatment == PatientEndoTreatmentType.Filed ? SlDentalChartElementEndoState.Filed : SlDentalChartElementEndoState.Filled;
				string[] names = { endo.Canal1Name, endo.Canal2Name, endo.Canal3Name, endo.Canal4Name, endo.Canal5Name };
				for (int i = 0; i < endo.CanalCount && i < names.Length; i++)
					element.Endo.Add(names[i]);
			}
			chart.Invalidate();
		}

		private void chart_ElementMouseClick(object sender, SlDentalChartMouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			// A click toggles the tooth in the selection.
			if (!selectedElements.Remove(e.Element.Number))
				selectedElements.Add(e.Element.Number);
			UpdateSelection();
		}

		private void UpdateSelection()
		{
			selectedElements.Sort();
			selectionLabel.Text = "Selected: " + (selectedElements.Count > 0 ? string.Join(", ", selectedElements) : "-");
		}

		private void proceduresListView_DoubleClick(object sender, EventArgs e)
		{
			if (proceduresListView.SelectedItems.Count == 0)
				return;
			using (var dialog = new DialogPatientProcedure())
			{
				dialog.PatientProcedureId = (int)proceduresListView.SelectedItems[0].Tag;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					LoadProcedures();
			}
		}

		private void dpsiButton_Click(object sender, EventArgs e)
		{
			using (var dialog = new DialogDpsi())
			{
				dialog.LoadPatient(patientId);
				dialog.ShowDialog(this);
			}
		}

		private void detiButton_Click(object sender, EventArgs e)
		{
			using (var dialog = new DialogDeti())
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
					MessageBox.Show(this, "DETI score: " + dialog.Score + "\r\nDETI class: " + dialog.Class, "DETI", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
	}
}
