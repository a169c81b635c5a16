using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Security;
using Intuit.Spc.Foundations.Portability.Util;

namespace Intuit.Spc.Foundations.Component.AuditLog
{
    /// <summary>
    /// Where audit entries go.
    /// </summary>
    public interface ISpcfAuditLogDestination
    {
        void AuditLog(SpcfUniqueId entryID, SpcfPrincipal userID, SpcfCalendar time, String description);
    }

    /// <summary>
    /// An audit log destination that could not be set up.
    /// </summary>
    public class SpcfAuditLogDestinationInitException : Exception
    {
        public SpcfAuditLogDestinationInitException(string message, Exception innerException) : base(message, innerException) { }
    }
}
