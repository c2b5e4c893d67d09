/*
 * Compares the machine hash a copy was bound to with the current machine's hash; a blank value on
 * either side counts as a match, and any other difference yields RunWrongMachine.
 */
using System;

namespace Dalritor
{
    public static class MachineBinding
    {
        public enum Decision
        {
            Run,
            RunWrongMachine
        }

        public static Decision Evaluate(string boundMachineHash, string currentMachineHash)
        {
            string bound = (boundMachineHash ?? "").Trim();
            string current = (currentMachineHash ?? "").Trim();

            if (bound.Length == 0 || current.Length == 0)
                return Decision.Run;

            if (!string.Equals(bound, current, StringComparison.Ordinal))
                return Decision.RunWrongMachine;

            return Decision.Run;
        }
    }
}
