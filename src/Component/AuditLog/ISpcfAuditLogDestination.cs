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
}
