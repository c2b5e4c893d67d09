using System;
using System.Collections.Generic;

namespace Dalritor.OnlineBooking
{
    /// <summary>
    /// Beslist of een patiënt gedeclareerd mag worden. Elke blokkade is een expliciete, benoemde
    /// reden die de operator te zien krijgt.
    ///
    /// Geen DB, geen UI: unit-testbaar.
    /// </summary>
    public static class DeclarationGate
    {
        /// <summary>
        /// These strings are shown to the operator verbatim; tests or UI that compare on them must
        /// change with them.
        /// </summary>
        public const string ReasonOnlineIncomplete = "Dossier onvolledig (online aanmelding) — vul patiëntgegevens aan";
        public const string ReasonMissingBsn = "BSN ontbreekt";
        public const string ReasonInvalidDateOfBirth = "Geboortedatum ontbreekt of ongeldig";
        public const string ReasonMissingUzovi = "Verzekeraar (UZOVI) ontbreekt";
        public const string ReasonMissingPolicy = "Polisnummer ontbreekt";

        /// <summary>
        /// Beslist of een patiënt gedeclareerd mag worden. De blokkadelijst is leeg precies
        /// wanneer BSN, geboortedatum, UZOVI en polisnummer gevuld zijn en het patient-type niet
        /// "Online — dossier onvolledig" is.
        /// </summary>
        public static (bool CanDeclare, List<string> Blockers) CanDeclare(
            string patientTypeDescription,
            string ssn,
            DateTime? dateOfBirth,
            int uzovi,
            string insurancePolicy)
        {
            // All checks run independently so the operator sees every missing field at once, not
            // just the first.
            List<string> blockers = new List<string>();

            // The type text is trimmed and compared exactly, so it must stay identical to the
            // seeded patient-type description.
            if ((patientTypeDescription ?? "").Trim() == OnlineBookingSchemaSql.OnlinePatientTypeDescription)
                blockers.Add(ReasonOnlineIncomplete);

            if (string.IsNullOrWhiteSpace(ssn))
                blockers.Add(ReasonMissingBsn);

            // Rejects missing dates, DateTime default (0001-01-01, what a failed date parse
            // yields) and today or later.
            if (!dateOfBirth.HasValue || dateOfBirth.Value == default(DateTime) || dateOfBirth.Value.Date >= DateTime.Today)
                blockers.Add(ReasonInvalidDateOfBirth);

            // Zero or negative means no insurer was chosen.
            if (uzovi <= 0)
                blockers.Add(ReasonMissingUzovi);

            if (string.IsNullOrWhiteSpace(insurancePolicy))
                blockers.Add(ReasonMissingPolicy);

            return (CanDeclare: blockers.Count == 0, Blockers: blockers);
        }
    }
}
