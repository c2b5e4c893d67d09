/*
 * Coverage-check client: each single check takes a birth date plus one search path (BSN, policy
 * number, or postal code with house number), and BulkSearch takes a patient list, separate
 * callbacks for found and not-found results, and a cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Dalritor.Modules.Vecozo.Dtos;

namespace Dalritor.Modules.Vecozo {
	public interface ICovClient {
		Task<List<CovResult>> BulkSearch(IList<CovPatient> patients,Action<CovResult> found,Action<CovResult> notFound,CancellationToken cancellationToken);
		Task<CovResult> CheckByBsn(DateTime birthDate,int bsn);
		Task<CovResult> CheckByInsurancePolicy(DateTime birthDate,string insurancePolicy);
		Task<CovResult> CheckByAddress(DateTime birthDate,string postalCode,int? houseNumber,string houseNumberExt);
	}
}
