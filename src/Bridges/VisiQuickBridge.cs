/*
 * Hands the current patient to an external imaging program through its native library instead of
 * starting a process. Open checks that the library exists, initialises it with this process's main
 * window handle and then sends a new-patient command. Configure stores nothing and only shows a
 * message. VisiQuickDLL holds the native declarations, and Open uses only VISI_INITI and
 * VISI_COMMAND from them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Dalritor.Data.Dental;

namespace Dalritor.Bridges {
  public class VisiQuickBridge : IBridge {

    public string Name {
      get {
        return "VisiQuick";
      }
    }

    public string Author {
      get {
        return "Thomas Monitor Systems";
      }
    }

    public BridgeType Type {
      get {
        return BridgeType.Imaging2D;
      }
    }

    public bool Configure(BridgeSettings settings) {
      MessageBox.Show( Strings.bridge_visiquick_no_config_required, Strings.bridge_visiquick, MessageBoxButtons.OK, MessageBoxIcon.Information);
      return true;
    }

    public void Open( BridgeSettings settings, Data.Dental.Patient patient ) {

      // The check comes first because calling an import whose library cannot be loaded throws
      // DllNotFoundException instead of returning an error code. The relative name resolves
      // against the current directory.
      if (!File.Exists("VQDDE32.DLL")) {
        MessageBox.Show(Strings.bridge_visiquick_unable_to_locate_dll, Strings.bridge_visiquick, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      // A negative result means initialisation failed. No ini path and no message callback are
      // passed.
      if (VisiQuickDLL.VISI_INITI(null, null, Process.GetCurrentProcess().MainWindowHandle) < 0) {
        MessageBox.Show(Strings.bridge_visiquick_unable_to_start, Strings.bridge_visiquick, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      // Fields are separated by pipes, and each holds a numeric tag, a tilde and a value. For
      // example, ID 42 and Anna Smith give %VQCMD%=newpat|100~42|101~Anna|102~Smith.
      if (VisiQuickDLL.VISI_COMMAND(String.Format("%VQCMD%=newpat|100~{0}|101~{1}|102~{2}",patient.ID,Tidy(patient.FirstName),Tidy(patient.LastName))) < 0) {
        MessageBox.Show(Strings.bridge_visiquick_unable_to_start, Strings.bridge_visiquick, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
    }

    /// <summary>
    /// Strips the pipe and tilde separators so a name cannot split or retag a field. A null passes
    /// through, and String.Format renders it as an empty value.
    /// </summary>
    private static string Tidy( string value ) {
      if (value == null) {
        return value;
      }
      return value.Replace("|", "").Replace("~", "");
    }

  }

  /// <summary>
  /// Strings are marshalled as ANSI pointers. The delegate types describe Winapi-convention
  /// callbacks passed to the init entries.
  /// </summary>
  internal class VisiQuickDLL {

    [DllImport("VQDDE32.DLL")]
    public static extern int VISI_COMMAND([MarshalAs(UnmanagedType.LPStr)] string Cmd);

    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    public delegate void PROCMSGS();

    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    public delegate void PROCMSGS2W(Int32 Msg, Int32 WParam, Int32 LParam);

    [DllImport("VQDDE32.DLL")]
    public static extern int VISI_GETERRORSTRBUf(out IntPtr Buf, int BufLen);

    [DllImport("VQDDE32.DLL")]
    [return: MarshalAs(UnmanagedType.LPStr)]
    public static extern string VISI_GETERRORSTR();

    [DllImport("VQDDE32.DLL")]
    public static extern int VISI_EXIT();

    [DllImport("VQDDE32.DLL")]
    public static extern int VISI_INIT2W([MarshalAs(UnmanagedType.LPStr)] string IniP, [MarshalAs(UnmanagedType.FunctionPtr)] PROCMSGS2W Pm2W, IntPtr PrevWnd);

    [DllImport("VQDDE32.DLL")]
    public static extern int VISI_INITI([MarshalAs(UnmanagedType.LPStr)] string IniP, [MarshalAs(UnmanagedType.FunctionPtr)] PROCMSGS Pm, IntPtr PrevWnd);

    [DllImport("VQDDE32.DLL")]
    public static extern int VISI_INIT([MarshalAs(UnmanagedType.FunctionPtr)] PROCMSGS Pm);

    [DllImport("VQDDE32.DLL")]
    public static extern int VISI_GETVER();
  }

}
