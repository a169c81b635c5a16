using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.Component.AuditLog
{
    /// <summary>
    /// Writes audit entries.
    /// </summary>
    public interface ISpcfAuditLogger
    {
        /// <summary>
        /// Writes one entry for the current principal.
        /// </summary>
        /// <param name="description">What happened.</param>
        /// <returns>The entry's new id.</returns>
        SpcfUniqueId AuditLog(string description);
    }
}
