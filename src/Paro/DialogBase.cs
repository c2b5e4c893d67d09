using System;
using System.Windows.Forms;
using Dalritor.Theme;

namespace Dalritor.Paro
{
	/// <summary>
	/// Een dialog class met handige overrides erin ingebouwd.
	/// </summary>
	public class DialogBase : System.Windows.Forms.Form
	{
		public DialogBase()
		{
			this.Padding = new System.Windows.Forms.Padding(0);
		}
		
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			// The theme is applied after the base load handler has run.
			ThemeManager.Apply(this);
		}

		protected override void OnShown(EventArgs e) {
			base.OnShown(e);
			// Fitting is done on Shown, after the form first appears with its final layout.
			FitPolicy.Apply(this);
		}
	}
}
