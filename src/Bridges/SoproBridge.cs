/*
 * Launches the imaging executable through the shared command-line base, passing the patient number
 * followed by the quoted last name, first name and birth date, all separated by spaces.
 */
using System;

namespace Dalritor.Bridges {

  public class SoproBridge : CommandLineBridge {

    public SoproBridge() : base( "SOPRO Imaging", "Acteon Group", "SOPRO Imaging.exe", BridgeType.Imaging2D ) {
    }

    protected override string GetCommandLineArguments( Data.Dental.Patient patient ) {
      return string.Format("{0} {1} {2} {3}",
        patient.ID,
        Tidy(patient.LastName),
        Tidy(patient.FirstName),
        Tidy(patient.BirthDate)
      );
    }

    private static string Tidy( DateTime date ) {
      // An unset birth date becomes an empty quoted argument, so the argument count stays four.
      if (date == DateTime.MinValue) {
        return "\"\"";
      }
      else {
        return "\""+date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)+"\"";
      }
    }

    private static string Tidy( string value ) {
      return "\""+(value ?? "").Replace("\"", "\\\"").Trim()+"\"";
    }
  }

}
