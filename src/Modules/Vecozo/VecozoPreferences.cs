/*
 * Preference keys for the client certificate, its password, and the coverage check's enable switch
 * and URL, with a default for that URL.
 */
namespace Dalritor.Modules.Vecozo {
	internal static class VecozoPreferenceDefaults {
		public const string CovServiceUrl="https://covwebservice.vecozo.nl/v1/VZ801802.svc";
	}

	internal static class VecozoPreferenceNames {
		public const string Certificate="vecozo.certificate";
		public const string CertificatePassword="vecozo.certificate.password";
		public const string CovIsEnabled="vecozo.cov.enabled";
		public const string CovServiceUrl="vecozo.cov.url";
	}
}
