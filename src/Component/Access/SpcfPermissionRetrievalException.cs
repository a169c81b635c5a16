using System;

namespace Intuit.Spc.Foundations.Component.Access
{
    /// <summary>
    /// The current principal's permissions could not be listed.
    /// </summary>
    public class SpcfPermissionRetrievalException : Exception
    {
        public SpcfPermissionRetrievalException(string message, Exception innerException) : base(message, innerException) { }
    }
}
