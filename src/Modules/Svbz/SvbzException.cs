/*
 * An exception that carries only a message; the SBV-Z client throws it when a request or its
 * response fails.
 */
using System;

namespace Dalritor.Modules.Svbz
{
    internal sealed class SvbzException : Exception
    {
        #region Constructors

        public SvbzException(string message)
            : base(message)
        {
        }

        #endregion
    }
}
