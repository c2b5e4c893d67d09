/*
 * Exception for this module that only its own assembly can create.
 */
using System;

namespace Dalritor.Modules.Vecozo
{
    public class VecozoException : Exception
    {
        internal VecozoException(string message)
            : base(message)
        { }
    }
}
