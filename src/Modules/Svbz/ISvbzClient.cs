/*
 * Async client: Lookup takes a BSN string and Verify a request object, each returning a result
 * task.
 */
using System.Threading.Tasks;
using Dalritor.Modules.Svbz.Dtos;

namespace Dalritor.Modules.Svbz {
	internal interface ISvbzClient {
		Task<SvbzLookupResult> Lookup(string bsn);
		Task<SvbzVerifyResult> Verify(SvbzVerifyRequest request);
	}
}
