using System.Windows.Forms;
using Dalritor.Data.Dental;
using Dalritor.Modules.Svbz.Dtos;
using Dalritor.Modules.Svbz.Forms;

namespace Dalritor.Modules.Svbz
{
    internal static class SvbzUI
    {
        #region Class methods

        public static SvbzLookupResult Lookup(string bsn = null)
        {
            SvbzLookupResult result;
            using (var search = new FormSvbzSearch(bsn))
            {
                if (search.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }

                result = search.Result;
                // A search can close with OK yet hold no result; treat that as cancelled.
                if (result == null)
                {
                    return null;
                }
            }

            using (var dialog = new FormSvbzLookupResult(result))
            {
                // The user must confirm the shown result as well; declining returns null even
                // after a successful lookup.
                return dialog.ShowDialog() != DialogResult.OK ? null : result;
            }
        }

        /// <summary>
        /// Copies a looked-up person into the patient; the caller saves the patient. The house letter
        /// and the addition both go into the patient's house number extra.
        /// </summary>
        public static void TakeOver(SvbzLookupResult result, IPatient patient)
        {
            patient.SSN = result.Bsn;
            patient.FirstName = result.FirstName;
            patient.Initials = result.Initials;
            patient.LastNamePrefix = result.LastnamePrefix;
            patient.LastName = result.Lastname;
            // A missing or unusable birth date keeps the patient's current one instead of clearing
            // it.
            patient.BirthDate = result.BirthDate ?? patient.BirthDate;
            // Anything but Male becomes Female.
            patient.Gender = result.Gender == SvbzGender.Male ? PatientGender.Male : PatientGender.Female;
            patient.StreetName = result.StreetName;
            patient.HouseNumber = result.HouseNumber;
            // Joined without a separator, so "A" and "2" give "A2".
            patient.HouseNumberExtra = result.HouseLetter + result.HouseNumberExt;
            patient.PostalCode = result.PostalCode;
            patient.City = result.City;
        }

        /// <summary>
        /// Shows the verification form of SBV-Z.
        /// </summary>
        /// <returns><c>True</c> when the new data of the patient is saved, otherwise <c>false</c>.</returns>
        public static bool Verify(IPatient patient)
        {
            // A null patient shows no form and counts as not saved.
            if (patient == null)
            {
                return false;
            }

            using (var screen = new FormSvbzVerification(patient))
            {
                if (screen.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
