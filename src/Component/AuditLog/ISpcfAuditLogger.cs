using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.Component.AuditLog
{
    /// <summary>
    /// Writes audit entries.
    /// </summary>
    public interface ISpcfAuditLogger
    {
        /// <summary>
        /// Writes one entry and gives its new id.
        /// </summary>
        SpcfUniqueId AuditLog(string description);
    }
}
