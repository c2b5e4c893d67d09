/*
 * Plugin registration: the constructor passes its identifier, vendor and description to Plugin and
 * registers MZ301ClaimProcessor with ClaimProcessors.
 */
using Dalritor.Paro;
using System.Windows.Forms;

namespace Dalritor.Plugins.MZ301 {
	public class MZ301Plugin : Plugin {
		public MZ301Plugin() : base("Dalritor.Plugins.MZ301", "Plugin Vendor B.V. <info@plugin-vendor.example>", "Plugin voor het maken van MZ301 declaratiebestanden t.b.v. servicebureau\'s.") {
			ClaimProcessors.Register<MZ301ClaimProcessor>();
		}
	}
}
