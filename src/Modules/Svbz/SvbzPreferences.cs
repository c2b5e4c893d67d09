/*
 * Preference keys for enabling the Svbz module and overriding its two service URLs, plus default
 * values for those URLs.
 */
namespace Dalritor.Modules.Svbz {
	internal static class SvbzPreferenceDefaults {
		public const string ServiceUrlForLookup="https://webservice.sbv-z.nl/cibg.sbv.interface.xis.webservice.dec14/opvragenpersoonsgegevens.asmx";
		public const string ServiceUrlForVerification="https://webservice.sbv-z.nl/cibg.sbv.interface.xis.webservice.dec14/opvragenverifieren.asmx";
	}

	internal static class SvbzPreferenceNames {
		public const string IsEnabled="svbz.enabled";
		/// <summary>
		/// The URL keys pair with the same-named constants in SvbzPreferenceDefaults.
		/// </summary>
		public const string ServiceUrlForLookup="svbz.services.lookup";
		public const string ServiceUrlForVerification="svbz.services.verification";
	}
}
