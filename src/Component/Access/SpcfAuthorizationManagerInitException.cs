using System;

namespace Intuit.Spc.Foundations.Component.Access
{
    /// <summary>
    /// The authorization manager or its provider could not be set up.
    /// </summary>
    public class SpcfAuthorizationManagerInitException : Exception
    {
        public SpcfAuthorizationManagerInitException(string message) : base(message) { }

        public SpcfAuthorizationManagerInitException(string message, Exception innerException) : base(message, innerException) { }
    }
}
