using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dalritor;
using Dalritor.Data.Dental;
using Dalritor.Modules.Svbz;
using Dalritor.Modules.Svbz.Dtos;
using Dalritor.Modules.Vecozo;
using Dalritor.Modules.Vecozo.Dtos;
using Xunit;

namespace TelteTia.Tests
{
    /// <summary>
    /// Starts the COV and SBV-Z stand-ins (stubs/cov, stubs/svbz; python3) on free loopback ports.
    /// </summary>
    public sealed class ServiceStandIns : IDisposable
    {
        /// <summary>
        /// Full path of the stubs folder, kept so Point can find the certificate file.
        /// </summary>
        public readonly string Stubs;
        private readonly List<Process> processes = new List<Process>();
        public readonly int CovPort, SvbzPort;

        public ServiceStandIns()
        {
            // Walks up from the test binaries' folder to the first ancestor that holds stubs; if
            // none does, Parent becomes null at the root and the loop throws
            // NullReferenceException.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs"))) dir = dir.Parent;
            Stubs = Path.Combine(dir.FullName, "stubs");
            CovPort = Start(Path.Combine(Stubs, "cov", "cov_standin.py"));
            SvbzPort = Start(Path.Combine(Stubs, "svbz", "svbz_standin.py"));
        }

        /// <summary>
        /// Starts one script with python3 and returns the port from its first output line, which it
        /// prints as "ready &lt;port&gt;". ReadLine blocks until that line arrives; if the script
        /// exits without printing it, ReadLine gives null and this call throws.
        /// </summary>
        private int Start(string script)
        {
            // Port 0 is passed so the script listens on a free port and reports it, instead of
            // using a fixed one.
            var process = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" --port 0")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            processes.Add(process);
            // The stand-in prints "ready <port>" once it listens.
            return int.Parse(process.StandardOutput.ReadLine().Split(' ')[1]);
        }

        /// <summary>Points the program's settings at the stand-ins, with the try certificate.</summary>
        public void Point()
        {
            Preferences.Set("vecozo.cov.url", "http://127.0.0.1:" + CovPort + "/v1/VZ801802.svc");
            // The certificate is stored as the Base64 of the .p12 file's bytes, next to its
            // password.
            Preferences.Set("vecozo.certificate", Convert.ToBase64String(File.ReadAllBytes(Path.Combine(Stubs, "cov", "practice-try.p12"))));
            Preferences.Set("vecozo.certificate.password", "proef");
            Preferences.Set("svbz.services.lookup", "http://127.0.0.1:" + SvbzPort + "/opvragenpersoonsgegevens.asmx");
            Preferences.Set("svbz.services.verification", "http://127.0.0.1:" + SvbzPort + "/opvragenverifieren.asmx");
        }

        public void Dispose()
        {
            foreach (var process in processes)
            {
                process.Kill();
                process.Dispose();
            }
        }
    }

    /// <summary>
    /// xUnit creates one ServiceStandIns for all tests in this class but runs the constructor for
    /// each test, so Point re-applies the settings before every test.
    /// </summary>
    public class ServicesTests : IClassFixture<ServiceStandIns>
    {
        public ServicesTests(ServiceStandIns standIns)
        {
            standIns.Point();
        }

        /// <summary>
        /// Single throws unless the result holds exactly one primary policy.
        /// </summary>
        private static CovInsurancePolicy Primary(CovResult result)
        {
            return result.Policies.Single(x => x.Type == CovInsurancePolicyType.Primary);
        }

        [Fact]
        public async Task CovCheckFindsInsurerByBsnPolicyAndAddress()
        {
            var client = new CovClient();

            var byBsn = await client.CheckByBsn(new DateTime(1980, 3, 5), 123456782);
            Assert.Equal("Vries", byBsn.LastName);
            Assert.Equal(1, byBsn.Gender);
            Assert.Equal(3311, Primary(byBsn).Uzovi);
            Assert.Equal("P100200300", Primary(byBsn).PolicyNumber);
            Assert.Contains(byBsn.Policies, x => x.Type == CovInsurancePolicyType.Dental);

            var byPolicy = await client.CheckByInsurancePolicy(new DateTime(1975, 11, 20), "Z555666777");
            Assert.Equal(111222333, byPolicy.Bsn);
            Assert.Equal(9018, Primary(byPolicy).Uzovi);

            var byAddress = await client.CheckByAddress(new DateTime(1950, 7, 14), "8011 ZZ", 30, "");
            Assert.Equal(200000019, byAddress.Bsn);
            Assert.True(byAddress.Deceased);

            var error = await Assert.ThrowsAsync<CovException>(() => client.CheckByBsn(new DateTime(1990, 1, 1), 200000007));
            Assert.Contains("onbekend", error.Message);
        }

        [Fact]
        public async Task BulkCovSearchesBsnThenPolicyThenAddressAndUpdatesPatients()
        {
            using (var db = new TestDb())
            {
                // Adds a patient with fixed placeholder ids and one procedure of the given status,
                // and returns the new id as MAX(id), the newest row in this fresh database.
                int Patient(string ssn, string birthDate, string policy, string postalCode, string houseNumber, int procedureStatus)
                {
                    db.Scalar("INSERT INTO `patients` (`patient_type_id`, `user_id`, `country_id`, `referrer_id`, `ssn`, `last_name`, `date_of_birth`, `insurance_policy`, `postal_code`, `house_number`) " +
                              "VALUES (1, 1, 1, 1, ?p0, 'X', ?p1, ?p2, ?p3, ?p4)", ssn, birthDate, policy, postalCode, houseNumber);
                    int id = Convert.ToInt32(db.Scalar("SELECT MAX(`id`) FROM `patients`"));
                    db.Scalar("INSERT INTO `patient_procedures` (`patient_id`, `user_id`, `status`, `date_added`) VALUES (?p0, 1, ?p1, CURDATE())", id, procedureStatus);
                    return id;
                }
                // The filter takes patients with declarable (performed) treatments.
                int byBsn = Patient("123456782", "1980-03-05", "", "", "", 1);
                int byPolicy = Patient("", "1975-11-20", "Z555666777", "", "", 1);
                int byAddress = Patient("200000007", "1950-07-14", "", "8011 ZZ", "30", 1);
                // No policy and no address after an unknown BSN, so every path fails and the
                // patient lands in notFound.
                int unknown = Patient("200000020", "2000-01-01", "", "", "", 1);
                // Status 0 is not performed, so the procedures filter leaves this patient out even
                // though its BSN is known.
                int planned = Patient("111222333", "1975-11-20", "", "", "", 0);

                var patients = await CovHelper.GetPatients(CovBulkSearchMethod.Procedures, null, CancellationToken.None);
                // Ids are sorted before comparing, so the order GetPatients returns does not
                // matter.
                Assert.Equal(new[] { byBsn, byPolicy, byAddress, unknown }, patients.Select(x => x.Id).OrderBy(x => x));

                var notFound = new List<CovResult>();
                // Progress reports are ignored; results that found no one are collected in
                // notFound.
                var results = await new CovClient().BulkSearch(new List<CovPatient>(patients), x => { }, notFound.Add, CancellationToken.None);
                await CovHelper.UpdateBulk(results, CancellationToken.None);

                // CurrentSearchPath records which path found each patient.
                var path = patients.ToDictionary(x => x.Id, x => x.CurrentSearchPath);
                Assert.Equal(CovSearchPath.Bsn, path[byBsn]);
                Assert.Equal(CovSearchPath.InsurancePolicy, path[byPolicy]);
                Assert.Equal(CovSearchPath.Address, path[byAddress]);
                Assert.Equal(unknown, notFound.Single().PatientId);

                // Joins ssn, uzovi, policy, deceased and whether cov_check was set, the last as 1
                // or 0, into one string per patient.
                string Row(int id) => (string)db.Scalar("SELECT CONCAT(`ssn`, '/', `uzovi`, '/', `insurance_policy`, '/', `deceased`, '/', `cov_check` IS NOT NULL) FROM `patients` WHERE `id` = ?p0", id);
                Assert.Equal("123456782/3311/P100200300/0/1", Row(byBsn));
                Assert.Equal("111222333/9018/Z555666777/0/1", Row(byPolicy));
                // The address match replaces the stored BSN with the one found and records the
                // patient as deceased.
                Assert.Equal("200000019/9018/Z123123123/1/1", Row(byAddress));
                // Unknown and planned patients keep uzovi 0, an empty policy and no cov_check, so
                // neither was updated.
                Assert.Equal("200000020/0//0/0", Row(unknown));
                Assert.Equal("111222333/0//0/0", Row(planned));
            }
        }

        /// <summary>
        /// A minimal IPatient for TakeOver to fill, so the lookup test needs no database.
        /// </summary>
        private class Patient : IPatient
        {
            public string SSN { get; set; }
            public string Initials { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string LastNamePrefix { get; set; }
            public PatientGender Gender { get; set; }
            public DateTime BirthDate { get; set; }
            public string StreetName { get; set; }
            public string PostalCode { get; set; }
            public string HouseNumber { get; set; }
            public string HouseNumberExtra { get; set; }
            public string City { get; set; }
        }

        [Fact]
        public async Task SvbzLookupTakesPersonIntoNewPatient()
        {
            var person = await new SvbzClient().Lookup("123456782");
            var patient = new Patient();
            SvbzUI.TakeOver(person, patient);

            Assert.Equal("123456782", patient.SSN);
            Assert.Equal("Jan Pieter", patient.FirstName);
            Assert.Equal("de", patient.LastNamePrefix);
            Assert.Equal("Vries", patient.LastName);
            Assert.Equal(new DateTime(1980, 3, 5), patient.BirthDate);
            Assert.Equal(PatientGender.Male, patient.Gender);
            // The address fields are joined with spaces so one assertion covers street, house
            // number, extra, postal code and city.
            Assert.Equal("Dorpsstraat 12 A 3511AB Utrecht", $"{patient.StreetName} {patient.HouseNumber} {patient.HouseNumberExtra} {patient.PostalCode} {patient.City}");

            var error = await Assert.ThrowsAsync<SvbzException>(() => new SvbzClient().Lookup("200000007"));
            Assert.Contains("niet bekend", error.Message);
        }

        [Fact]
        public async Task SvbzVerifyMarksDifferingFields()
        {
            // Verify sends these details; the result marks for each field whether the register
            // differs and gives the register's value.
            var result = await new SvbzClient().Verify(new SvbzVerifyRequest
            {
                Bsn = "200000019", FirstName = "Piet", Initials = "P.", LastNamePrefix = "van den", LastName = "Berg",
                BirthDate = new DateTime(1950, 7, 14), Gender = SvbzGender.Male,
                StreetName = "Molenlaan", HouseNumber = "31", PostalCode = "8011 ZZ",
            });

            Assert.True(result.FirstName.IsDifferent);
            // The register's "Pieter" differs from the "Piet" sent, and the register's house
            // number 30 differs from the 31 sent.
            Assert.Equal("Pieter", result.FirstName.Value);
            Assert.False(result.LastName.IsDifferent);
            Assert.False(result.BirthDate.IsDifferent);
            Assert.True(result.HouseNumber.IsDifferent);
            Assert.Equal("30", result.HouseNumber.Value);
            Assert.False(result.PostalCode.IsDifferent);
            Assert.Equal("Adres in onderzoek", result.IndicationAddressUnderInvestigation);
        }
    }
}
