/*
 * Base for bridges that launch another program for a patient. Configure lets the user pick the
 * executable and stores its path under ExecutableFileName in the settings. Open reads that path
 * back, checks it is set and exists, and starts the program with the arguments the subclass builds
 * from the patient. Until Configure has stored a path, Open only shows an error.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Dalritor.Bridges {

  /// <summary>
  /// A bridge that starts the program's executable with the patient on its command line. The
  /// executable is chosen in Configure and kept as ExecutableFileName.
  /// </summary>
  public abstract class CommandLineBridge : IBridge {

    private readonly string executableName;

    protected CommandLineBridge( string name, string author, string executableName, BridgeType type ) {
      Name = name;
      Author = author;
      this.executableName = executableName;
      Type = type;
    }

    public string Name { get; }

    public string Author { get; }

    public BridgeType Type { get; }

    protected abstract string GetCommandLineArguments( Data.Dental.Patient patient );

    public bool Configure( BridgeSettings settings ) {
      using (OpenFileDialog dialog = new OpenFileDialog()) {
        dialog.Title = Strings.bridge_select_executable;
        // The first filter matches only the expected executable name, the second any .exe file.
        dialog.Filter = string.Format("{0}|{0}|{1} (*.exe)|*.exe", executableName, Strings.executable_files);
        // Starts at the currently configured path, empty when none is stored.
        dialog.FileName = settings.ReadString("ExecutableFileName", "");
        // The path is written only on OK; cancelling leaves the settings as they were and returns
        // false.
        if (dialog.ShowDialog() == DialogResult.OK) {
          settings.Write("ExecutableFileName", dialog.FileName);
          return true;
        }
      }
      return false;
    }

    public void Open( BridgeSettings settings, Data.Dental.Patient patient ) {
      string executableFileName = settings.ReadString("ExecutableFileName", "");
      if (executableFileName.Length == 0) {
        MessageBox.Show(Strings.bridge_you_must_select_the_executable, Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (!File.Exists(executableFileName)) {
        MessageBox.Show(Strings.bridge_executable_not_found, Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      // Runs the program directly, not through the shell, with its own folder as working directory
      // so relative paths resolve there.
      new Process {
        StartInfo = {
          FileName = executableFileName,
          Arguments = GetCommandLineArguments(patient),
          WorkingDirectory = Path.GetDirectoryName(executableFileName),
          UseShellExecute = false,
        }
      }.Start();
    }

    public override string ToString() {
      return Name;
    }
  }
}
