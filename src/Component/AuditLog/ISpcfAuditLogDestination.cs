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
        /// <summary>
        /// Writes one audit entry.
        /// </summary>
        /// <param name="entryID">The entry's id.</param>
        /// <param name="userID">The principal on whose behalf the entry is written; may be null.</param>
        /// <param name="time">When the entry was made.</param>
        /// <param name="description">What happened.</param>
        void AuditLog(SpcfUniqueId entryID, SpcfPrincipal userID, SpcfCalendar time, String description);
    }
}
