namespace Dalritor.Modules.Vecozo {
    using Dalritor.Modules.Vecozo.Dtos;
    using Dalritor.Vecozo;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Implements a client for the COV protocol.
    /// </summary>
    public sealed class CovClient : ICovClient {

        #region Constants

        // The format used to convert datetimes to string
        private const string DateFormat = "yyyy-MM-dd";

        #endregion

        #region Initialization code

        /// <summary>
        /// Obtains the machtigingscertificaat that is used to authenticate with the Vecozo webservice.
        /// </summary>
        /// <returns>The machtigingscertificaat.</returns>
        private static X509Certificate2 GetCertficate() {
            // An empty preference means no practice certificate has been imported.
            string certificate = Preferences.GetString("vecozo.certificate", "");
            if (string.IsNullOrEmpty(certificate)) {

                /*
                 * Cannot connect to Vecozo WebService if no machtigingscertificaat (authorization certificate) is imported.
                 */
                throw new Exception("Er is geen praktijk certificaat beschikbaar. Importeer uw praktijkcertificaat en probeer het daarna opnieuw.");
            }

            // Base64 decoding errors are reported with the same message as a missing certificate,
            // because both are fixed by importing again.
            byte[] certData;
            try {

                /*
                 * Decode the Base64 representation of the machtigingscertificaat (authorization certificate).
                 */
                certData = Convert.FromBase64String(certificate);
            } catch {

                /*
                 * Cannot connect to the Vecozo WebService is the machtigingscertificaat (authorization certificate) is broken.
                 */
                throw new Exception("Er is geen praktijk certificaat beschikbaar. Importeer uw praktijkcertificaat en probeer het daarna opnieuw.");
            }

            // A wrong password and corrupt certificate data both surface here as one load error.
            X509Certificate2 cert;
            try {

                /*
                 * Obtain the password to decrypt the machtigingscertificaat (authorization certificate).
                 */
                string password = Preferences.GetString("vecozo.certificate.password", "");

                /*
                 * Decrypt the machtigingscertificaat (authorization certificate).
                 */
                cert = new X509Certificate2(certData, password);
            } catch {

                /*
                 * Cannot connect to the Vecozo WebService is the machtigingscertificaat (authorization certificate) cannot be decrypted.
                 */
                throw new Exception("Fout tijdens het laden van het praktijkcertificaat. Importeer het prakijkcertificaat opnieuw.");
            }
            
            // The certificate is usable only when NotBefore <= now < NotAfter. This is checked
            // locally so the user gets a clear Dutch message before any network call is made.
            if (DateTime.Now < cert.NotBefore) {
                /*
                 * Cannot connect to the Vecozo WebService is the machtigingscertificaat (authorization certificate) is not yet valid.
                 */
                throw new Exception("Het praktijkcertificaat is nog niet actief. Het certificaat word actief op " + cert.NotBefore.ToShortDateString() + ".");
            }

            // The >= comparison treats the certificate as expired from the NotAfter moment itself.
            if (DateTime.Now >= cert.NotAfter) {

                /*
                 * Cannot connect to the Vecozo WebService is the machtigingscertificaat (authorization certificate) is expired.
                 */
                throw new Exception("Het praktijkcertificaat is verlopen. Om gebruik te maken van de VECOZO diensten is een nieuw certificaat vereist.");
            }

            return cert;
        }

        /// <summary>
        /// Creates a SOAP1.2 client that can be used to call the Vecozo WebService.
        /// </summary>
        /// <returns>The client.</returns>
        private vz801802ServiceClient GetClient() {
            // There is no configuration file, so the SOAP 1.2 binding is built here: https
            // presents the client certificate, plain http (a local stand-in) runs without
            // transport security.
            // The vecozo.cov.url preference replaces the default service URL when it is set.
            string url = Preferences.GetString("vecozo.cov.url", "https://covwebservice.vecozo.nl/v1/VZ801802.svc");
            TransportBindingElement transport = url.StartsWith("https:", StringComparison.OrdinalIgnoreCase)
                ? new HttpsTransportBindingElement() { RequireClientCertificate = true }
                : new HttpTransportBindingElement();
            vz801802ServiceClient client = new vz801802ServiceClient(new CustomBinding(new TextMessageEncodingBindingElement(MessageVersion.Soap12, System.Text.Encoding.UTF8), transport), new EndpointAddress(url));
            // The certificate is attached only when the client exposes credentials. Certificate
            // errors from GetCertficate therefore surface when the client is created, before any
            // request is sent.
            if (client.ClientCredentials != null) {
                client.ClientCredentials.ClientCertificate.Certificate = GetCertficate();
            }
            return client;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Returns a <see cref="Zoekopdracht"/> instance for the given <paramref name="patient"/> based on unique patient identification.
        /// </summary>
        /// <param name="patient">The patient.</param>
        /// <param name="index">The index.</param>
        /// <returns>The <see cref="Zoekopdracht"/>.</returns>
        private static Zoekopdracht MakeQueryForBsn(CovPatient patient, int index) {
            // Volgnummer is narrowed to Int16. Callers pass chunk positions from 0 to 19, which
            // fit in that range.
            return new Zoekopdracht() {
                Volgnummer = (Int16)index,
                Geboortedatum = patient.BirthDate.ToString(DateFormat),
                Peildatum = DateTime.Today.ToString(DateFormat),
                Bsn = patient.Bsn,
            };
        }

        /// <summary>
        /// Returns a <see cref="Zoekopdracht"/> instance for the given <paramref name="patient"/> based on coarse patient identification.
        /// </summary>
        /// <param name="patient">The patient.</param>
        /// <param name="index">The index.</param>
        /// <returns>The <see cref="Zoekopdracht"/>.</returns>
        private static Zoekopdracht MakeQueryForAddress(CovPatient patient, int index) {
            int? houseNumber = null;
            // A house number that is not purely numeric leaves Huisnummer null, so any suffix has
            // to be in HouseNumberExt.
            if (int.TryParse(patient.HouseNumber, out int value)) {
                houseNumber = value;
            }
            return new Zoekopdracht() {
                Volgnummer = (Int16)index,
                Geboortedatum = patient.BirthDate.ToString(DateFormat),
                Peildatum = DateTime.Today.ToString(DateFormat),
                Postcode = patient.PostalCode,
                Huisnummer = houseNumber,
                Huisnummertoevoeging = patient.HouseNumberExt
            };
        }

        /// <summary>
        /// Returns a <see cref="Zoekopdracht"/> instance for the given <paramref name="patient"/> based on the insurance policy number.
        /// </summary>
        /// <param name="patient">The patient.</param>
        /// <param name="index">The index.</param>
        /// <returns>The <see cref="Zoekopdracht"/>.</returns>
        private static Zoekopdracht MakeQueryForInsurancePolicy(CovPatient patient, int index) {
            return new Zoekopdracht() {
                Volgnummer = (Int16)index,
                Geboortedatum = patient.BirthDate.ToString(DateFormat),
                Peildatum = DateTime.Today.ToString(DateFormat),
                Verzekerdenummer = patient.InsurancePolicy
            };
        }

        /// <summary>
        /// Returns a <see cref="Zoekopdracht"/> instance for the given <paramref name="patient"/> using the current search path.
        /// </summary>
        /// <param name="patient">The patient.</param>
        /// <param name="index">The index.</param>
        /// <returns>The <see cref="Zoekopdracht"/>.</returns>
        private static Zoekopdracht MakeQuery(CovPatient patient, int index) {
            // Any path other than InsurancePolicy or Address queries by BSN, and that includes the
            // default value.
            switch (patient.CurrentSearchPath) {
                case CovSearchPath.InsurancePolicy:
                    return MakeQueryForInsurancePolicy(patient, index);
                case CovSearchPath.Address:
                    return MakeQueryForAddress(patient, index);
                default:
                    return MakeQueryForBsn(patient, index);
            }
        }

        /// <summary>
        /// Returns the <see cref="CovResult"/> for the given <paramref name="patient"/> and <paramref name="result"/>.
        /// </summary>
        /// <param name="patient">The patient.</param>
        /// <param name="result">The result.</param>
        /// <returns>The <see cref="CovResult"/>.</returns>
        private static CovResult MakeResult(CovPatient patient, Zoekresultaat result) {
            // A match needs both the Gevonden status and a Verzekerde. Otherwise the patient's own
            // details are echoed back, so the notFound callback still gets identifying fields and
            // the PatientId.
            if (result.Resultaat == ZoekresultaatType.Gevonden && result.Verzekerde != null) {
                // The policies are copied as well, so the bulk update stores the insurer.
                CovResult found = ProcessResult(result);
                found.PatientId = patient.Id;
                return found;
            }
            // This result carries no Policies, because only patient data is copied here.
            return new CovResult() {
                PatientId = patient.Id,
                Bsn = patient.Bsn,
                Initials = patient.Initials,
                LastNamePrefix = patient.LastNamePrefix,
                LastName = patient.LastName,
                BirthDate = patient.BirthDate,
                Gender = patient.Gender,
                Deceased = patient.Deceased
            };
        }

        /// <summary>
        /// Searches the given <paramref name="patients"/> in chunks of 20, advancing the search path for patients that are not found.
        /// </summary>
        /// <param name="patients">The patients to search; found and definitively not found patients are removed.</param>
        /// <param name="found">Invoked for each patient that is found.</param>
        /// <param name="notFound">Invoked for each patient that cannot be found using any search path.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The results of the patients that were found.</returns>
        public async Task<List<CovResult>> BulkSearch(IList<CovPatient> patients, Action<CovResult> found, Action<CovResult> notFound, CancellationToken cancellationToken) {
            if (found == null) {
                throw new ArgumentNullException(nameof(found));
            }
            if (notFound == null) {
                throw new ArgumentNullException(nameof(notFound));
            }
            // One client and one certificate load serve all chunks of the bulk search.
            vz801802ServiceClient client = GetClient();
            List<CovResult> results = new List<CovResult>();
            // A single Zoekopdrachten collection is reused for every pass and is cleared before
            // each chunk is added.
            Zoekopdrachten queries = new Zoekopdrachten();
            // The loop ends only when every patient has been removed, either as found or as
            // finally not found. A patient that fails keeps its place in the list and is queried
            // again with its next search path in a later pass.
            while (patients.Count > 0) {
                
                // Obtain the next 20 patients to analyze using COV.
                List<CovPatient> chunk = patients.Take(20).ToList();

                // Cancel operation requested by application
                if (cancellationToken.IsCancellationRequested) {
                    // On cancellation the results found so far are returned. Patients still in the
                    // caller's list were not resolved and did not reach either callback.
                    return results;
                }

                // Process the current chunk
                queries.Clear();
                // The Select overload with an index passes each patient's position in the chunk (0
                // to 19) as the index that becomes Volgnummer.
                queries.AddRange(chunk.Select(MakeQuery));
                ControleerResponseType controleerResponse = await client.ControleerAsync(new ControleerRequestType() {
                    Zoekopdrachten = queries
                });
                if (controleerResponse.Resultaat == RetourberichtresultaatType.VerzoekAkkoord) {
                    
                    // Cancel operation requested by application
                    if (cancellationToken.IsCancellationRequested) {
                        // Cancellation is checked again after the service call, so a completed
                        // response is dropped without any callbacks or list changes.
                        return results;
                    }

                    // Successful
                    IEnumerable<(CovPatient patient, Zoekresultaat result)> entries = chunk
                        .SelectMany(
                            (patient, index) => {
                                // Each result is matched to its patient by Volgnummer, which
                                // MakeQuery set to the patient's zero-based position in the chunk.
                                // A patient with no matching result gets a single null entry
                                // through DefaultIfEmpty, and HasFailed counts that null as not
                                // found.
                                return controleerResponse.Zoekresultaten
                                    .Where(result => result.Volgnummer == index)
                                    .DefaultIfEmpty();
                            },
                            (patient, data) => (patient, data)
                        );
                    foreach ((CovPatient, Zoekresultaat) entry in entries) {
                        if (HasFailed(entry.Item2)) {
                            // Search paths are tried in enum order and each failure moves one step
                            // on. Address is the last path, so a failure there is final and goes
                            // to notFound instead of staying in the list.
                            if (entry.Item1.CurrentSearchPath != CovSearchPath.Address) {
                                
                                // Not found with current search path, advance to next search path in next pass
                                entry.Item1.CurrentSearchPath = (CovSearchPath) ((int) entry.Item1.CurrentSearchPath + 1);

                                // Leave entry in list of patients to search
                                continue;
                            } else {
                                
                                // Not found using coarse identification
                                notFound.Invoke(MakeResult(entry.Item1, entry.Item2));
                            }
                        } else {

                            // Found
                            CovResult result = MakeResult(entry.Item1, entry.Item2);
                            // The found callback is invoked before the result is added to the
                            // returned list, so both receive the same instance.
                            found.Invoke(result);
                            results.Add(result);
                        }

                        // Remove entry from list of patients to search
                        patients.Remove(entry.Item1);
                    }
                } else {
                    throw new CovException("Onverwacht zoekresultaat. Probeer het later opnieuw.");
                }
            }
            return results;
        }

        /// <summary>
        /// Returns true if the <see cref="Zoekresultaat"/> signals that no data could be found that matches the query.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns><c>true</c> if the result signal that no data could be found that matches the query; otherwise <c>false</c>.</returns>
        private static bool HasFailed(Zoekresultaat result) {
            // A null result means the service returned nothing with this patient's Volgnummer.
            return result == null || result.Resultaat != ZoekresultaatType.Gevonden;
        }

        #endregion

        #region Implementation

        /// <see cref="ICovClient.CheckByBsn(DateTime, int)"/>
        public Task<CovResult> CheckByBsn(DateTime birthDate, int bsn) {
            // A single check always sends exactly one query, numbered 1.
            return Check(new Zoekopdracht() {
                Volgnummer = 1,
                Geboortedatum = birthDate.ToString(DateFormat),
                Peildatum = DateTime.Today.ToString(DateFormat),
                Bsn = bsn
            });
        }

        /// <see cref="ICovClient.CheckByInsurancePolicy(DateTime, string)"/>
        public Task<CovResult> CheckByInsurancePolicy(DateTime birthDate, string insurancePolicy) {
            return Check(new Zoekopdracht() {
                Volgnummer = 1,
                Geboortedatum = birthDate.ToString(DateFormat),
                Peildatum = DateTime.Today.ToString(DateFormat),
                Verzekerdenummer = insurancePolicy
            });
        }

        /// <see cref="ICovClient.CheckByAddress(DateTime, string, int?, string)"/>
        public Task<CovResult> CheckByAddress(DateTime birthDate, string postalCode, int? houseNumber, string houseNumberExt) {
            return Check(new Zoekopdracht() {
                Volgnummer = 1,
                Geboortedatum = birthDate.ToString(DateFormat),
                Peildatum = DateTime.Today.ToString(DateFormat),
                Postcode = postalCode,
                Huisnummer = houseNumber,
                Huisnummertoevoeging = houseNumberExt
            });
        }

        private static void ThrowIfError(Zoekresultaat result) {
            // A status that is not listed here, including Gevonden, returns without throwing.
            switch (result.Resultaat) {
                case ZoekresultaatType.BsnOnbekend:
                    throw new CovException("Het opgegeven BSN nummer is onbekend.");
                case ZoekresultaatType.BsnVoldoetNietAanElfProef:
                    throw new CovException("Het opgegeven BSN nummer voldoet niet aan de elf-proef.");
                case ZoekresultaatType.CombinatieBsnGeboortedatumOnbekend:
                    throw new CovException("De opgegeven geboortedatum en BSN nummer combinatie zijn onbekend.");
                case ZoekresultaatType.GeenGeldigZoekpad:
                    throw new CovException("Het opgegeven zoekpad is ongeldig.");
                case ZoekresultaatType.MeerdereZoekpadenOpgegeven:
                    throw new CovException("Er zijn meerdere zoekpaden opgegeven.");
                case ZoekresultaatType.NietGevonden:
                    throw new CovException("Er zijn geen verzekerden gevonden die voldoen aan de opgegeven zoekcriteria.");
            }
        }

        /// <summary>
        /// A null type, or one not listed here, maps to Unknown.
        /// </summary>
        private static CovInsurancePolicyType GetPolicyType(SoortVerzekering? type) {
            switch (type) {
                case SoortVerzekering.Aanvullend:
                    return CovInsurancePolicyType.Supplementary;
                case SoortVerzekering.AanvullendPlusTand:
                    return CovInsurancePolicyType.SupplementaryWithDental;
                case SoortVerzekering.AWBZ:
                    return CovInsurancePolicyType.Awbz;
                case SoortVerzekering.Basis:
                    return CovInsurancePolicyType.Basic;
                case SoortVerzekering.Hoofdverzekering:
                    return CovInsurancePolicyType.Primary;
                case SoortVerzekering.Tand:
                    return CovInsurancePolicyType.Dental;
            }
            return CovInsurancePolicyType.Unknown;
        }

        private static CovResult ProcessResult(Zoekresultaat result) {
            // ThrowIfError throws for the listed not-found and invalid-input codes. Any other
            // status carries on to read Verzekerde.
            ThrowIfError(result);
            return new CovResult() {
                Bsn = result.Verzekerde.Bsn,
                Initials = result.Verzekerde.Voorletters,
                LastNamePrefix = result.Verzekerde.Voorvoegsel1,
                LastName = result.Verzekerde.Achternaam1,
                BirthDate = DateTime.Parse(result.Verzekerde.Geboortedatum),
                Gender = result.Verzekerde.CodeGeslacht,
                Deceased = result.Verzekerde.Overleden,
                Policies = result.Verzekerde.Verzekeringen.Select(
                    policy => new CovInsurancePolicy() {
                        Uzovi = policy.UZOVI,
                        PolicyNumber = policy.Verzekerdenummer,
                        Type = GetPolicyType(policy.SoortVerzekering),
                        Code = policy.Pakketcode,
                        Name = policy.Pakketnaam,
                        StartDate = policy.Ingangsdatum,
                        EndDate = policy.Einddatum
                    }
                ).ToList()
            };
        }

        private async Task<CovResult> Check(Zoekopdracht query) {
            ControleerRequestType request = new ControleerRequestType() {
                Zoekopdrachten = new Zoekopdrachten() {
                    query
                }
            };
            vz801802ServiceClient client = GetClient();
            try {
                var result = await client.ControleerAsync(request);
                // Only VerzoekAkkoord yields a result. Every other status, including ones added to
                // the service later, becomes a CovException.
                switch (result.Resultaat) {
                    case RetourberichtresultaatType.GeenZoekopdrachten:
                        throw new CovException("Er zijn geen zoekresultaten gevonden.");
                    case RetourberichtresultaatType.MeerDan20Zoekopdrachten:
                        throw new CovException("Er zijn meer dan 20 zoekopdrachten opgegeven.");
                    case RetourberichtresultaatType.VerzoekAkkoord:
                        // Because only one query is sent, only the first result is read.
                        return ProcessResult(result.Zoekresultaten[0]);
                    default:
                        throw new CovException("Onverwacht zoekresultaat. Probeer het later opnieuw.");
                }
            } catch (Exception error) {
                // Service faults are recognised by the code carried in the exception message and
                // turned into Dutch CovExceptions. Any other exception is rethrown unchanged by
                // the bare throw, which keeps its stack trace.
                switch (error.Message) {

                    // The CovExceptions thrown inside the try are caught here as well, but they
                    // match none of these codes and pass through the default branch.
                    case "VZ802001":

                        // Cannot connect to Vecozo WebService if no certificate is selected or the certificate is expired.
                        throw new CovException("Er is geen certificaat geselecteerd of het geselecteerde certificaat is verlopen.");

                    case "VZ802002":

                        // Cannot connect to Vecozo WebService if the required role is unavailable.
                        throw new CovException("Om COV uit te voeren is de rol “COV Raadpleger verzekeringsrecht VZ801802 webservice” vereist.");

                    case "VZ802003":

                        // Cannot connect to Vecozo WebService if the user cannot impersonate the practice.
                        throw new CovException("U heeft geen machtiging om “impersonation” te gebruiken voor de opgegeven AGB-code..");

                    case "VZ802999":

                        // Cannot connect to the Vecozo WebService if an unknown error occurs within the Vecozo webservice.
                        throw new CovException("Onbekende technische fout.");
                        
                    default:
                        // Rethrowing with the bare throw keeps the original exception type, so
                        // network and timeout errors reach the caller as they are.
                        throw;
                }
            }
        }

        #endregion

    }

}
