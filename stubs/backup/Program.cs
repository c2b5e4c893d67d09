// Stand-in for the outside Backup.exe that ManagementForm (Maintenance -> Backup) starts as
// Backup.exe "<connection string>" "<culture>": it dumps the practice database with
// mariadb-dump (or mysqldump) into <local app data>/TelteTia/backups and says where.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

static class Program
{
    static void Main(string[] args)
    {
        var cs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (string part in (args.Length > 0 ? args[0] : "").Split(';'))
        {
            int eq = part.IndexOf('=');
            if (eq > 0) cs[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
        }
        string Get(params string[] keys) { foreach (string k in keys) if (cs.TryGetValue(k, out string v)) return v; return ""; }
        string database = Get("database", "initial catalog");
        string port = Get("port");
        string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TelteTia", "backups");
        Directory.CreateDirectory(dir);
        string file = Path.Combine(dir, database + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".sql");

        string error = "no mariadb-dump or mysqldump found";
        foreach (string tool in new[] { "mariadb-dump", "mysqldump" })
        {
            var psi = new ProcessStartInfo(tool, "--host=\"" + Get("server", "host", "data source") + "\"" + (port.Length > 0 ? " --port=" + port : "")
                + " --user=\"" + Get("user id", "uid", "user", "username") + "\" --single-transaction --result-file=\"" + file + "\" \"" + database + "\"")
            { UseShellExecute = false, RedirectStandardError = true, CreateNoWindow = true };
            psi.EnvironmentVariables["MYSQL_PWD"] = Get("password", "pwd");
            try
            {
                using (Process p = Process.Start(psi))
                {
                    error = p.StandardError.ReadToEnd().Trim();
                    p.WaitForExit();
                    if (p.ExitCode == 0 && File.Exists(file) && new FileInfo(file).Length > 0)
                    {
                        MessageBox.Show("Backup written:\n" + file, "Backup", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
            }
            catch (System.ComponentModel.Win32Exception) { continue; }
            break;
        }
        MessageBox.Show("Backup failed: " + error, "Backup", MessageBoxButtons.OK, MessageBoxIcon.Error);
        Environment.ExitCode = 1;
    }
}
