namespace Dalritor.Modules.Vecozo {

    /// <summary>
    /// The exception that is thrown if an exception occurs while using the COV protocol.
    /// </summary>
    public sealed class CovException : VecozoException {

        /// <summary>
        /// Initializes a new instance of the <see cref="CovException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public CovException(string message) : base(message) {
        }

    }

}
