using System;

namespace Intuit.Spc.Foundations.Component.AuditLog
{
    /// <summary>
    /// An audit log destination that could not be set up.
    /// </summary>
    public class SpcfAuditLogDestinationInitException : Exception
    {
        public SpcfAuditLogDestinationInitException(string message, Exception innerException) : base(message, innerException) { }
    }
}
