/*
 * Keys under which the default procedure list id and the last used claim processor are stored.
 */
namespace Dalritor {
	public static class PreferenceName {
		public const string DefaultProcedureListId="procedure_list_id";
		public const string LastUsedClaimProcessor="financial.claims.processors.last";
	}
}
