/*
 * Lets the user mark several teeth on a selection control and hands them back through Elements
 * after OK. OK and Cancel close through their DialogResult alone, with no check on the selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dalritor.UI;

namespace Dalritor
{
	/// <summary>
	/// Picks the teeth to extract when the treatment was started without a tooth.
	/// </summary>
	public class DialogTreatmentExtraction : FormBase
	{
		private readonly SlElementSelection elementSelection = new SlElementSelection();

		/// <summary>
		/// Read from the control on each access rather than stored when OK is pressed.
		/// </summary>
		public int[] Elements { get { return elementSelection.GetSelectedElements(); } }

		public DialogTreatmentExtraction()
		{
			Text = "Extraction";
			ClientSize = new Size(640, 260);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			elementSelection.SetBounds(10, 20, 620, 180);
			var acceptButton = new SlButton { Text = "OK", Style = SlButtonStyle.Primary, DialogResult = DialogResult.OK };
			var cancelButton = new SlButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
			acceptButton.SetBounds(440, 220, 90, 30);
			cancelButton.SetBounds(540, 220, 90, 30);
			Controls.AddRange(new Control[] { elementSelection, acceptButton, cancelButton });
			AcceptButton = acceptButton;
			CancelButton = cancelButton;
		}
	}
}
