/*
 * Builds this machine's identifier from the Windows MachineGuid and the machine name through
 * MachineId.Compute, and caches it for the life of the process.
 */
using System;
using Microsoft.Win32;

namespace Dalritor
{
    public static class MachineFingerprint
    {
        private static string _cached;

        public static string Current()
        {
            // If both sources are empty the cached value is "", which is not null, so it is still
            // computed only once.
            if (_cached != null) return _cached;
            _cached = MachineId.Compute(ReadMachineGuid(), SafeMachineName());
            return _cached;
        }

        private static string ReadMachineGuid()
        {
            try
            {
                // The 64-bit registry view is opened explicitly so that a 32-bit process reads the
                // same value, and any failure yields "".
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (RegistryKey key = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                    return key?.GetValue("MachineGuid") as string ?? "";
            }
            catch { return ""; }
        }

        private static string SafeMachineName()
        {
            try { return Environment.MachineName ?? ""; }
            catch { return ""; }
        }
    }
}
