using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.UI;

namespace Dalritor
{
	/// <summary>
	/// Shows a patient's open invoices and outstanding balance, and records a payment on the
	/// selected invoice.
	/// </summary>
	public class DialogTreatmentSaldo : FormBase
	{
		private readonly int patientId;
		private readonly ListView invoicesListView = new ListView();
		private readonly Label saldoLabel = new Label();
		private readonly TextBox amountTextBox = new TextBox();

		public DialogTreatmentSaldo(int patientId)
		{
			this.patientId = patientId;
			Text = "Payment";
			ClientSize = new Size(520, 360);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;

			invoicesListView.SetBounds(10, 20, 500, 220);
			invoicesListView.View = View.Details;
			invoicesListView.FullRowSelect = true;
			invoicesListView.MultiSelect = false;
			invoicesListView.HideSelection = false;
			invoicesListView.Columns.Add("Invoice", 80);
			invoicesListView.Columns.Add("Date", 100);
			invoicesListView.Columns.Add("Amount", 100, HorizontalAlignment.Right);
			invoicesListView.Columns.Add("Paid", 100, HorizontalAlignment.Right);
			invoicesListView.Columns.Add("Outstanding", 100, HorizontalAlignment.Right);
			invoicesListView.SelectedIndexChanged += delegate
			{
				if (invoicesListView.SelectedItems.Count > 0)
					amountTextBox.Text = invoicesListView.SelectedItems[0].SubItems[4].Text;
			};
			saldoLabel.SetBounds(10, 250, 500, 20);
			var amountLabel = new Label { Text = "Amount" };
			amountLabel.SetBounds(10, 283, 80, 20);
			amountTextBox.SetBounds(95, 280, 120, 24);
			var payButton = new SlButton { Text = "Pay", Style = SlButtonStyle.Primary };
			payButton.SetBounds(225, 277, 90, 30);
			payButton.Click += payButton_Click;
			var closeButton = new SlButton { Text = "Close", DialogResult = DialogResult.Cancel };
			closeButton.SetBounds(420, 320, 90, 30);
			Controls.AddRange(new Control[] { invoicesListView, saldoLabel, amountLabel, amountTextBox, payButton, closeButton });
			CancelButton = closeButton;
			LoadInvoices();
		}

		private void LoadInvoices()
		{
			decimal saldo = 0;
			invoicesListView.Items.Clear();
			using (MySqlConnection connection = Database.Connection)
			using (MySqlCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT `id`, `date`, `amount`, `amount_paid` FROM `invoices` WHERE `patient_id` = ?patientId AND `status` = 0 ORDER BY `date`";
				command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
				using (MySqlDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						decimal amount = (decimal)reader["amount"];
						decimal paid = (decimal)reader["amount_paid"];
						saldo += amount - paid;
						invoicesListView.Items.Add(new ListViewItem(new string[] {
							reader["id"].ToString(), ((DateTime)reader["date"]).ToShortDateString(),
							amount.ToString("N2"), paid.ToString("N2"), (amount - paid).ToString("N2") }) { Tag = (int)reader["id"] });
					}
				}
			}
			saldoLabel.Text = "Outstanding: " + saldo.ToString("N2");
		}

		private void payButton_Click(object sender, EventArgs e)
		{
			if (invoicesListView.SelectedItems.Count == 0 || !decimal.TryParse(amountTextBox.Text, out decimal amount) || amount <= 0)
				return;
			InvoiceHelper.ProcessPayment(patientId, (int)invoicesListView.SelectedItems[0].Tag, amount, "Payment");
			DialogResult = DialogResult.OK;
		}
	}
}
