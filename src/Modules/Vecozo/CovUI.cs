/*
 * Builds a CoV request from a patient's stored details, shows it in a modal form and returns the
 * form's result.
 */
using System.Windows.Forms;
using Dalritor.Data.Dental;
using Dalritor.Modules.Vecozo.Dtos;
using Dalritor.Modules.Vecozo.Forms;

namespace Dalritor.Modules.Vecozo
{
    public static class CovUI
    {
        /// <summary>
        /// Opens the CoV window.
        /// </summary>
        /// <param name="patient">Patient to check.</param>
        /// <returns>The result, null if cancelled.</returns>
        public static CovResult Check(IPatient patient)
        {
            // If parsing fails, bsn stays 0 and the request goes out with Bsn 0.
            int.TryParse(patient.SSN, out var bsn);

            int? houseNumber = null;
            // A house number that is not purely numeric, such as "12a", leaves HouseNumber null.
            var hasHouseNumber = int.TryParse(patient.HouseNumber, out var parsedHouseNumber);
            if (hasHouseNumber)
            {
                houseNumber = parsedHouseNumber;
            }

            var request = new CovRequest
            {
                BirthDate = patient.BirthDate,
                Bsn = bsn,
                PostalCode = patient.PostalCode,
                HouseNumber = houseNumber,
                HouseNumberExt = patient.HouseNumberExtra,
            };

            // Result is read before the form is disposed.
            using (var form = new FormCov(request))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }

                return form.Result;
            }
        }
    }
}
