using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Component.Access
{
    /// <summary>
    /// Answers authorization questions for the current principal; the authorization manager
    /// loads it as "SpcfAuthorizationProvider_2_1".
    /// </summary>
    public interface ISpcfAuthorizationProvider
    {
        /// <summary>
        /// Called once, after the manager obtains the provider and before any other call.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Checks whether the current principal holds the permission.
        /// </summary>
        /// <param name="permission">The permission asked for.</param>
        /// <returns>True when it is granted.</returns>
        bool CheckPermission(SpcfPermission permission);

        /// <summary>
        /// The permissions granted to the current principal.
        /// </summary>
        SpcfList<SpcfPermission> Permissions { get; }
    }
}
