using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Component.Access
{
	/// <summary>
	/// Default authorization manager implementation. This is the class attached 
	/// to the named component "SpcfAuthorizationManager_2_1" 
	/// in the SPC component factory configuration files.
	/// </summary>
    public class SpcfAuthorizationManagerImpl : SpcfAuthorizationManager
	{
		/// <summary>
		/// Public constructor required by Spring.
		/// </summary>
		public SpcfAuthorizationManagerImpl()
		{ }

		/// <summary>
		/// Check an authorization permission for the current user.
		/// </summary>
		/// <param name="permission"></param>
		/// <returns>
		/// True if the current user has the specified permission in the authorization context.
		/// </returns>
		protected override bool DoCheckPermission(SpcfPermission permission)
		{
			// All checks are delegated to the configured provider. This throws an init exception
			// if no provider was loaded.
			return AuthorizationProvider.CheckPermission(permission);
		}

		/// <summary>
		/// Get the list of assigned and effective permissions for the current user.
		/// </summary>
		/// <returns>
		/// A list of permissions assigned to the current user.
		/// </returns>
		protected override SpcfList<SpcfPermission> DoGetPermissions()
		{
			// The provider's list is returned as is, with no copying or filtering.
			return AuthorizationProvider.Permissions;
		}
	}
}
