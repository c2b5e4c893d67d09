using System;
using System.Drawing;
using System.Windows.Forms;
using Dalritor.UI;

namespace Dalritor
{
	/// <summary>
	/// Asks for the name of a price list. OK is taken only with a non-empty text.
	/// </summary>
	public class DialogProcedureListEdit : FormBase
	{
		private readonly TextBox descriptionTextBox = new TextBox();

		public string Description
		{
			get { return descriptionTextBox.Text.Trim(); }
			set { descriptionTextBox.Text = value; }
		}

		public DialogProcedureListEdit()
		{
			Text = "Price list";
			ClientSize = new Size(380, 110);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			descriptionTextBox.SetBounds(10, 20, 360, 24);
			var acceptButton = new SlButton { Text = "OK", Style = SlButtonStyle.Primary };
			var cancelButton = new SlButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
			acceptButton.SetBounds(180, 65, 90, 30);
			cancelButton.SetBounds(280, 65, 90, 30);
			acceptButton.Click += delegate
			{
				if (Description.Length > 0)
					DialogResult = DialogResult.OK;
			};
			Controls.AddRange(new Control[] { descriptionTextBox, acceptButton, cancelButton });
			AcceptButton = acceptButton;
			CancelButton = cancelButton;
		}
	}
}
