using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Component.Access
{
	/// <summary>
	/// This class is a temporary authorization provider that always says yes. It
	/// can be used until an authorization provider implementation becomes
	/// available.
	/// </summary>
	public class SpcfTemporaryYesAuthorizationProvider : ISpcfAuthorizationProvider
	{
		/// <summary>
		/// Create a temporary yes authorization provider.
		/// </summary>
		public SpcfTemporaryYesAuthorizationProvider()
		{    }

		/// <summary>
		/// In order to initialize the provider, we will need 
		/// to do specific initialization after instantiation. 
		/// For example, you may need to connect to a remote service.
		/// </summary>
		public virtual void Initialize()
		{    }

		/// <summary>
		/// This always returns true.
		/// </summary>
		/// <param name="permission"></param>
		/// <returns>
		/// True always.
		/// </returns>
		public virtual bool CheckPermission(SpcfPermission permission)
		{
			// Grants every permission regardless of the argument or the current user.
			return true;
		}
      
	    /// <summary>
		/// Returns an empty list of permission always.
		/// </summary>
		public virtual SpcfList<SpcfPermission> Permissions
		{
			get
			{
				// A new empty list is created on each read, so callers never share one list.
				return SpcfArrayList<object>.CreateInstance<SpcfPermission>();
			}
		}
	}
}
