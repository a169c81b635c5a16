using System;

namespace Intuit.Spc.Foundations.Component.Access
{
    /// <summary>
    /// An authorization check that failed to run.
    /// </summary>
    public class SpcfAuthorizationCheckException : Exception
    {
        public SpcfAuthorizationCheckException(string message, Exception innerException) : base(message, innerException) { }
    }
}
