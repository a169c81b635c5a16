using System;

namespace Intuit.Spc.Foundations.Component.Context
{
    /// <summary>
    /// The application context could not be made or set up.
    /// </summary>
    public class SpcfAppContextException : Exception
    {
        public SpcfAppContextException(Exception innerException) : base(innerException.Message, innerException) { }

        public SpcfAppContextException(string message, Exception innerException) : base(message, innerException) { }
    }
}
