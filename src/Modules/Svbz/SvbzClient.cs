using Dalritor.OpvragenPersoonsgegevens;
using Dalritor.OpvragenVerifieren;
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using Dalritor.Modules.Svbz.Dtos;

namespace Dalritor.Modules.Svbz
{
    internal sealed class SvbzClient : ISvbzClient
    {
        #region Fields

        private const string UziIssuerName = "UZI-register";

        #endregion

        #region Class methods

        private static X509Certificate2 GetCertificate()
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.OpenExistingOnly);

                var uziCertificates = store.Certificates.Find(X509FindType.FindByIssuerName, UziIssuerName, true);
                foreach (var certificate in uziCertificates)
                {
                    // select the certificate of the person who is using EuroMed
                    if (certificate.Extensions["2.5.29.15"] != null && certificate.Extensions["2.5.29.15"].RawData[3] == 128) // this means 'DigitalSignature'
                    {
                        try
                        {
                            if (certificate.PrivateKey != null && certificate.HasPrivateKey)
                            {
                                return certificate;
                            }
                        }
                        catch (System.Security.Cryptography.CryptographicException)
                        {
                            //Has private key invalid SmartCart > 1 account
                        }
                    }
                }
            }
            finally
            {
                store?.Dispose();
            }

            return null;
        }

        private static Binding GetBinding(string endpointUrl)
        {
            // A plain http address (a local stand-in) carries no transport security.
            if (!endpointUrl.StartsWith("https:", StringComparison.OrdinalIgnoreCase))
            {
                return new BasicHttpBinding(BasicHttpSecurityMode.None);
            }

            return new BasicHttpBinding
            {
                Security =
                {
                    Mode = BasicHttpSecurityMode.Transport,
                    Transport =
                    {
                        ClientCredentialType = HttpClientCredentialType.Certificate,
                    },
                    Message =
                    {
                        ClientCredentialType = BasicHttpMessageCredentialType.Certificate,
                    }
                },
            };
        }

        /// <summary>
        /// Throws an exception when an error in the certificate is found.
        /// </summary>
        /// <returns>Client certificate instance.</returns>
        private X509Certificate2 EnsureCertificatePresent()
        {
            return GetCertificate() ?? throw new SvbzException("Kan het certificaat niet vinden.\n\nVoer uw UZI-pas in.");
        }

        private OpvragenVerifierenSoapClient GetVerificationClient()
        {
            var endpointUrl = Preferences.GetString("svbz.services.verification", "https://webservice.sbv-z.nl/cibg.sbv.interface.xis.webservice.dec14/opvragenverifieren.asmx");

            // The UZI card signs in over https only; plain http has no use for it.
            var certificate = endpointUrl.StartsWith("https:", StringComparison.OrdinalIgnoreCase) ? EnsureCertificatePresent() : null;

            var client = new OpvragenVerifierenSoapClient(GetBinding(endpointUrl), new EndpointAddress(endpointUrl));

            if (client.ClientCredentials != null)
            {
                client.ClientCredentials.ClientCertificate.Certificate = certificate;
            }

            return client;
        }

        private OpvragenPersoonsgegevensSoapClient GetLookupClient()
        {
            var endpointUrl = Preferences.GetString("svbz.services.lookup", "https://webservice.sbv-z.nl/cibg.sbv.interface.xis.webservice.dec14/opvragenpersoonsgegevens.asmx");

            // The UZI card signs in over https only; plain http has no use for it.
            var certificate = endpointUrl.StartsWith("https:", StringComparison.OrdinalIgnoreCase) ? EnsureCertificatePresent() : null;

            var client = new OpvragenPersoonsgegevensSoapClient(GetBinding(endpointUrl), new EndpointAddress(endpointUrl));

            if (client.ClientCredentials != null)
            {
                client.ClientCredentials.ClientCertificate.Certificate = certificate;
            }

            return client;
        }

        private static void ThrowOnError(MeldingType[] meldingTypes)
        {
            if (meldingTypes == null)
            {
                return;
            }

            var warnings = meldingTypes.Where(x => x.Soort == "F").ToList();
            if (warnings.Count == 0)
            {
                return;
            }

            throw new SvbzException(string.Join("\r\n", warnings.Select(x => x.Value)));
        }

        private static SvbzLookupResult Wrap(OpvragenPersoonsgegevensAntwoordBericht response)
        {
            DateTime? GetDate(AfwijkendType value)
            {
                var text = GetValue(value);
                if (text.Length != 8)
                {
                    return null;
                }

                var year = text.Substring(0, 4);
                var month = text.Substring(4, 2);
                var day = text.Substring(6, 2);

                if (int.Parse(month) == 0 || int.Parse(day) == 0)
                {
                    return null;
                }

                return new DateTime(int.Parse(year), int.Parse(month), int.Parse(day));
            }

            SvbzGender GetGender(AfwijkendType value)
            {
                if (value == null || value.Value == "M")
                {
                    return SvbzGender.Male;
                }

                return SvbzGender.Female;
            }

            string GetValue(AfwijkendType value)
            {
                return value?.Value ?? string.Empty;
            }

            if (response.Antwoord?.Persoon == null || response.Antwoord.Adres == null)
            {
                throw new SvbzException("Het antwoord van SVB-Z was onvolledig en kan niet worden weergegeven.");
            }

            return new SvbzLookupResult
            {
                Bsn = response.Antwoord.Persoon.BSN,
                FirstName = GetValue(response.Antwoord.Persoon.Voornamen),
                Initials = GetValue(response.Antwoord.Persoon.Voorletter),
                LastnamePrefix = GetValue(response.Antwoord.Persoon.VoorvoegselGeslachtsnaam),
                Lastname = GetValue(response.Antwoord.Persoon.Geslachtsnaam),
                BirthDate = GetDate(response.Antwoord.Persoon.Geboortedatum),
                BirthPlace = GetValue(response.Antwoord.Persoon.Geboorteplaats),
                BirthCountry = GetValue(response.Antwoord.Persoon.Geboorteland),
                Gender = GetGender(response.Antwoord.Persoon.Geslachtsaanduiding),
                MunicipalityOfRegistration = GetValue(response.Antwoord.Adres.GemeenteVanInschrijving),
                StreetName = GetValue(response.Antwoord.Adres.Straatnaam),
                HouseNumber = GetValue(response.Antwoord.Adres.Huisnummer),
                HouseLetter = GetValue(response.Antwoord.Adres.Huisletter),
                HouseNumberExt = GetValue(response.Antwoord.Adres.Huisnummertoevoeging),
                HouseNumberIndication = GetValue(response.Antwoord.Adres.AanduidingBijHuisnummer),
                PostalCode = GetValue(response.Antwoord.Adres.Postcode),
                City = response.Antwoord.Adres.Woonplaatsnaam,
            };
        }

        /// <summary>
        /// Retrieves person data from SBV-Z by providing a BSN.
        /// </summary>
        /// <param name="bsn">BSN provided to retrieve information.</param>
        /// <returns>A task returning the Opvragen result.</returns>
        public async Task<SvbzLookupResult> Lookup(string bsn)
        {
            try
            {
                var client = GetLookupClient();

                var request = new OpvragenPersoonsgegevensVraagBericht
                {
                    Vraag = new OpvragenPersoonsgegevensVraagType
                    {
                        BSN = bsn,
                    },
                };

                var response = await client.OpvragenPersoonsgegevensAsync(request: request);

                ThrowOnError(response.Melding);

                if (response.Resultaat != "G")
                {
                    throw new SvbzException("Er is iets fout gegaan tijdens het verzoek. Controleer het BSN en probeer het opnieuw.");
                }

                return Wrap(response);
            }
            catch (System.ServiceModel.Security.MessageSecurityException)
            {
                throw new SvbzException("Geen toegang tot de SBV-Z webservice.");
            }
            catch (System.InvalidOperationException)
            {
                throw new SvbzException(
                    "Fout bij het opvragen van van gegevens via SBV-Z. Controleer of uw kaartlezer correct is aangesloten en probeer het opnieuw.");
            }
        }

        private static SvbzVerifyResult Wrap(OpvragenVerifierenAntwoordBericht response)
        {
            SvbzVerifiedField<DateTime?> WrapDate(AfwijkendType value)
            {
                if (value == null)
                {
                    return new SvbzVerifiedField<DateTime?>();
                }

                var text = value.Value ?? string.Empty;
                if (text.Length != 8)
                {
                    return new SvbzVerifiedField<DateTime?>();
                }

                var year = text.Substring(0, 4);
                var month = text.Substring(4, 2);
                var day = text.Substring(6, 2);

                if (int.Parse(month) == 0 || int.Parse(day) == 0)
                {
                    return new SvbzVerifiedField<DateTime?>
                    {
                        IsDifferent = value.Afwijkend,
                    };
                }

                return new SvbzVerifiedField<DateTime?>
                {
                    IsDifferent = value.Afwijkend,
                    Value = new DateTime(int.Parse(year), int.Parse(month), int.Parse(day)),
                };
            }

            SvbzVerifiedField<SvbzGender> WrapGender(AfwijkendType value)
            {
                if (value == null)
                {
                    return new SvbzVerifiedField<SvbzGender>();
                }

                return new SvbzVerifiedField<SvbzGender>
                {
                    IsDifferent = value.Afwijkend,
                    Value = value.Value == "M" ? SvbzGender.Male : SvbzGender.Female,
                };
            }

            SvbzVerifiedField<string> WrapValue(AfwijkendType value)
            {
                if (value == null)
                {
                    return new SvbzVerifiedField<string>
                    {
                        IsDifferent = false,
                        Value = string.Empty,
                    };
                }

                return new SvbzVerifiedField<string>
                {
                    IsDifferent = value.Afwijkend,
                    Value = value.Value ?? string.Empty,
                };
            }

            if (response.Antwoord == null || response.Antwoord.Persoon == null || response.Antwoord.Adres == null)
            {
                throw new SvbzException("Het antwoord van SVB-Z was onvolledig en kan niet worden weergegeven.");
            }

            return new SvbzVerifyResult
            {
                Bsn = response.Antwoord.Persoon.BSN,
                FirstName = WrapValue(response.Antwoord.Persoon.Voornamen),
                Initials = WrapValue(response.Antwoord.Persoon.Voorletter),
                LastNamePrefix = WrapValue(response.Antwoord.Persoon.VoorvoegselGeslachtsnaam),
                LastName = WrapValue(response.Antwoord.Persoon.Geslachtsnaam),
                BirthDate = WrapDate(response.Antwoord.Persoon.Geboortedatum),
                Gender = WrapGender(response.Antwoord.Persoon.Geslachtsaanduiding),
                StreetName = WrapValue(response.Antwoord.Adres.Straatnaam),
                HouseNumber = WrapValue(response.Antwoord.Adres.Huisnummer),
                HouseLetter = WrapValue(response.Antwoord.Adres.Huisletter),
                HouseNumberExt = WrapValue(response.Antwoord.Adres.Huisnummertoevoeging),
                PostalCode = WrapValue(response.Antwoord.Adres.Postcode),
                City = response.Antwoord.Adres.Woonplaatsnaam,
                IndicationPersonalInformationUnderInvestigation = response.Antwoord.Persoon.AanduidingGegevensInOnderzoekPersoon,
                IndicationAddressUnderInvestigation = response.Antwoord.Adres.AanduidingGegevensInOnderzoekAdres,
            };
        }

        /// <summary>
        /// Verifies data from Verification service by providing BSN and person data parameters.
        /// </summary>
        public async Task<SvbzVerifyResult> Verify(SvbzVerifyRequest request)
        {
            try
            {
                var client = GetVerificationClient();

                var apiRequest = new OpvragenVerifierenVraagBericht
                {
                    Vraag = new OpvragenVerifierenVraagType
                    {
                        Persoon = new VraagTypePersoon
                        {
                            BSN = request.Bsn,
                            Voornamen = request.FirstName,
                            Voorletter = request.Initials,
                            VoorvoegselGeslachtsnaam = request.LastNamePrefix,
                            Geslachtsnaam = request.LastName,
                            Geboortedatum = request.BirthDate?.ToString("yyyyMMdd") ?? string.Empty,
                            Geslachtsaanduiding = request.Gender == SvbzGender.Male ? "M" : "V",
                        },
                        Adres = new VraagTypeAdres
                        {
                            Straatnaam = request.StreetName,
                            Huisnummer = request.HouseNumber,
                            Huisletter = request.HouseLetter,
                            Huisnummertoevoeging = request.HouseNumberExt,
                            Postcode = request.PostalCode,
                        },
                    },
                    LokaalKenmerk = "",
                };

                var result = await client.OpvragenVerifierenAsync(apiRequest);

#if DEBUG
                // debug
                {
                    var filename = "UZI_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt";

                    var path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    path = Path.Combine(path, "Dalritor");
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    path = Path.Combine(path, filename);

                    using (var file = File.OpenWrite(path))
                    using (var writer = new StreamWriter(file))
                    {
                        await writer.WriteLineAsync("[REQUEST]");
                        await writer.WriteLineAsync(JsonConvert.SerializeObject(apiRequest));
                        await writer.WriteLineAsync();
                        await writer.WriteLineAsync("[RESPONSE]");
                        await writer.WriteLineAsync(JsonConvert.SerializeObject(result));
                    }
                }
#endif

                ThrowOnError(result.Melding);

                if (result.Resultaat != "G")
                {
                    throw new SvbzException("Er is iets fout gegaan tijdens het verzoek. Controleer de gegevens en probeer het opnieuw.");
                }

                return Wrap(result);
            }
            catch (System.ServiceModel.Security.MessageSecurityException)
            {
                throw new SvbzException("Geen toegang tot de SBV-Z webservice.");
            }
            catch (System.InvalidOperationException)
            {
                throw new SvbzException("Fout bij het opvragen van van gegevens via SBV-Z. Controleer of uw kaartlezer correct is aangesloten en probeer het opnieuw.");
            }
        }

        #endregion
    }
}
