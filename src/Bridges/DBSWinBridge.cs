/*
 * Writes the current patient to a semicolon-separated file and then launches an external 2D
 * imaging executable. Configure collects the executable path and the patient file path through a
 * dialog and stores them in the bridge settings. Open reads the same keys back, so nothing happens
 * until Configure has saved them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Dalritor.Bridges {

  public class DBSWinBridge : IBridge {

    public string Name {
      get {
        return "DBSWin";
      }
    }

    public string Author {
      get {
        return "DÜRR DENTAL SE";
      }
    }

    public BridgeType Type {
      get {
        return BridgeType.Imaging2D;
      }
    }

    /// <summary>
    /// Returns true only when the dialog is confirmed, so cancelling leaves the stored settings
    /// unchanged.
    /// </summary>
    public bool Configure( BridgeSettings settings ) {
      using (DBSWinBridgeDialog dialog = new DBSWinBridgeDialog()) {

        dialog.FileName = settings.ReadString("ExecutableFileName", "");
        dialog.PatientFileName = settings.ReadString("FileName", "");

        if (dialog.ShowDialog() == DialogResult.OK) {

          settings.Write("ExecutableFileName", dialog.FileName);
          settings.Write("FileName", dialog.PatientFileName);
          // For example, C:\Imaging\app.exe is stored as C:\Imaging.
          settings.Write("WorkingDirectory", Path.GetDirectoryName(dialog.FileName));

          return true;
        }
      }
      return false;
    }

    public void Open( BridgeSettings settings, Data.Dental.Patient patient ) {

      string fileName = settings.ReadString( "FileName", "" );

      // Without a patient file path, nothing is written and nothing is launched.
      if (string.IsNullOrEmpty(fileName)) {
        return;
      }

      // Create patient file
      try {
        // File.Create truncates any existing file, so the file holds only the latest patient.
        using (StreamWriter wrtr = new StreamWriter(File.Create(fileName))) {
          wrtr.Write(Tidy(patient.LastName) + ";");
          wrtr.Write(Tidy(patient.FirstName) + ";");
          // The day and month have no leading zeros: 5 March 1980 becomes 5.3.1980.
          wrtr.Write(Tidy(patient.BirthDate.ToString("d.M.yyyy")) + ";");
          wrtr.Write(patient.ID.ToString() + ";");
        }
      }
      catch (Exception ex) {
        // A failed write is reported and the program is not started.
        MessageBox.Show(ex.Message, this.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      // Start DBSWin
      string executableFileName = settings.ReadString( "ExecutableFileName", "" );
      // A missing executable is skipped silently after the file is written.
      if (executableFileName.Length > 0 && File.Exists(executableFileName)) {

        try {
          new Process {
            StartInfo = { 
              FileName = executableFileName,
              WorkingDirectory = Path.GetDirectoryName(executableFileName),
              UseShellExecute = false,
            }
          }.Start();
        }
        catch (Exception ex) {
          MessageBox.Show(ex.Message, this.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    /// <summary>
    /// Removing semicolons stops a name from adding extra fields to the record.
    /// </summary>
    private static string Tidy(string value) {
      return value.Replace(";", "");
    }

    public override string ToString() {
      return Name;
    }

  }

}
