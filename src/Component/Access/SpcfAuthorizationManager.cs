using System;
using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Portability.Security;
using Intuit.Spc.Foundations.Primary.Logging;

namespace Intuit.Spc.Foundations.Component.Access
{
	/// <summary> 
	/// This is the base class that can be swapped for the AuthorizationManager. This 
	/// abstract class defines the interface between the AuthorizationManager and 
	/// concrete subclass implementations which performs the real class libraries. 
	/// 
	/// To swap an alternative implementation of the AuthorizationManager, the named 
	/// component "SpcfAuthorizationManager_2_1" (which should obtain the concrete implementation 
	/// of this class) in the default SPC Component Factory configuration (the "component.factory.*.config" 
	/// file) must be changed to point to that alternative implementation.
	/// <br/><br/>
	/// For example, if the interface Intuit.Spc.Foundations.Component.Access.SpcfAuthorizationManager 
	/// is implemented with a class called Proj.Spc.Foundations.Component.Access.SpcfAuthorizationManagerImpl, 
	/// then the named component "SpcfAuthorizationManager_2_1" (which should obtain the concrete implementation 
	/// of this class) in the default SPC Component Factory configuration must be changed 
	/// to <br/><br/>  
	///
	/// <code>
	/// <br/>
	/// &lt;object id="SpcfAuthorizationManager_2_1" type="Proj.Spc.Foundations.Component.Access.SpcfAuthorizationManagerImpl, Proj.Spc.Foundations.ComponentType" lazy-init="true"  /&gt;
	/// <br/>
	///	&lt;alias alias="NamedSpcfAuthorizationManager" name="SpcfAuthorizationManager_2_1" /&gt;
	/// </code>
	/// 
	/// </summary>
	/// 
	public abstract class SpcfAuthorizationManager
	{
        /////////////////////////////////
        // The constructor
        public SpcfAuthorizationManager()
        {
        }

        // The instance key used to locate the Authorization Manager implementation
        private const string SpcfAuthorizationManagerInstanceKey = "SpcfAuthorizationManager_2_1";

		// The instance key used to locate the Authorization Provider implementation
		private const string SpcfAuthorizationProviderInstanceKey = "SpcfAuthorizationProvider_2_1";

		// The reference to the singleton instance of this class; lazily instantiated:
		private static volatile SpcfAuthorizationManager sInstance = null;

		/// <summary>
		/// Obtains an instance of this singleton class and set the Authorization Provider.
		/// </summary>
		/// <returns>
		/// A singleton instance.
		/// </returns>
		public static SpcfAuthorizationManager Instance
		{
			// Double-checked lazy creation: the outer check skips the lock once an instance
			// exists, and the inner check stops two threads that both saw null from each creating
			// one.
			get
			{
				if (sInstance == null)
				{
					lock (SyncObj)
					{
						if (sInstance == null)
						{
							try
							{
								SpcfAuthorizationManager instance;
								try
								{
									// If the factory has no component under this key or cannot
									// build it, control falls to the built-in default
									// implementation instead of failing.
									instance = SpcfComponentFactory.Instance.GetComponent<SpcfAuthorizationManager>(SpcfAuthorizationManagerInstanceKey);
								}
								catch (Exception)
								{
									sLogger.Info("Authorization Manager is not swapped out or Component Factory failed, so creating the default Authorization Manager Instance");
									instance = CreateDefaultImplementation();
								}

								// The provider is loaded only after the manager is created, and
								// for either path. A failure here is handled by the outer catch.
								// The manager is published only once its provider is loaded, so
								// the unlocked outer check never hands out a half set up one.
								instance.LoadAuthorizationProvider();
								sInstance = instance;
								return sInstance;
							}
							catch (Exception ex)
							{
								// Clearing the field on any failure means the next access tries
								// the whole creation again instead of returning a manager that was
								// only half set up.
								sInstance = null;
								sLogger.Error("Unable to create and initialize an authorization manager implementation instance: " + ex, ex);
								throw new SpcfAuthorizationManagerInitException("Unable to create and initialize an authorization manager implementation instance: " + ex, ex);
							}
						}	
					}
				}

				return sInstance;
			}
			
		}

		/// <summary>
		/// Gets the authorization provider. The interface 
		/// to the external security repository (typically
		/// a lower-level authorization service layer).
		/// </summary>
		protected virtual ISpcfAuthorizationProvider AuthorizationProvider
	    {
			get
			{
				// A subclass that reaches the provider before LoadAuthorizationProvider has
				// succeeded gets an init exception rather than a null reference.
				if (mAuthorizationProvider == null)
				{
					throw new SpcfAuthorizationManagerInitException("Authorization provider is not set in Authorization Manager");	
				}
			
               	return mAuthorizationProvider;
			}
	    }
        private ISpcfAuthorizationProvider mAuthorizationProvider;

        /// <summary>
        /// Check an authorization permission for the current user.
        /// </summary>
        /// <param name="permission">authorization permission.</param>
        /// <returns>true if the current user has the specified permission in the authorization context.</returns>
        public static bool CheckPermission(SpcfPermission permission)
        {
            // A null permission is rejected here, before the singleton is touched, so it is not
            // wrapped as a check failure.
            SpcfParamValidator.CheckIsNotNull(permission, "permission");

            try
            {
                // Any failure, including an init exception from Instance, is logged and rethrown
                // as SpcfAuthorizationCheckException. Callers see one exception type.
                return Instance.DoCheckPermission(permission);
            }
            catch (Exception e)
            {
                sLogger.Error("Error checking the access control for the Permission: " + permission.Id
                    + " for the current user with user id \"" + CurrentUserId
                    + "\".", e);
                throw new SpcfAuthorizationCheckException("Error checking the access control for the Permission: " + permission.Id
                    + " for the current user with user id \"" + CurrentUserId
                    + "\".", e);
            }
        }

	    /// <summary>
		/// Check an authorization permission for the current user.
		/// </summary>
		/// <param name="permission">authorization permission.</param>
		/// <returns>
		/// True if the current user has the specified permission in the authorization context.
		/// </returns>
		/// <exception cref="SpcfAuthorizationCheckException"></exception>
		protected abstract bool DoCheckPermission(SpcfPermission permission);

		/// <summary>
		/// Get the list of assigned and effective permissions for the current user.
		/// </summary>
		/// <returns>
		/// A list of permissions assigned to the current user.
		/// </returns>
		public static SpcfList<SpcfPermission> Permissions
		{
			get
			{
				try
				{
					// Failures are rethrown as SpcfPermissionRetrievalException, including a
					// failure to create the singleton.
					return Instance.DoGetPermissions();
				}
				catch (Exception e)
				{
					sLogger.Error("Error retrieving permissions for the current user with user id \"" 
						+ CurrentUserId + "\".", e);
					throw new SpcfPermissionRetrievalException("Error retrieving permissions for the current user with user id \"" 
						+ CurrentUserId + "\".", e);
				}
			}
		}

		// Used for unit test only to set instance to null.
		internal static void ResetAuthorizationManagerForTest()
		{
			// This forces the next Instance access to rebuild the manager and reload the provider.
			sInstance = null;
		}

        
		protected abstract SpcfList<SpcfPermission> DoGetPermissions();


        private static readonly SpcfLogger sLogger = SpcfLogManager.GetLogger(typeof(SpcfAuthorizationManager));

        private static string CurrentUserId
        {
            get
            {
                if (SpcfPrincipal.Current != null)
                    return SpcfPrincipal.Current.Id;
                else
                    return null;
            }
        }

        /// <summary>
        /// string.Copy returns a separate string object rather than the interned literal, so other
        /// code locking on an equal literal does not share this lock.
        /// </summary>
        private static readonly String SyncObj = string.Copy("SpcfAuthorizationManager-Sync-Object");

        // Load the default Authorization Manager Implementation
        private static SpcfAuthorizationManager CreateDefaultImplementation()
        {
            string assemblyfullname = null;
            string componentClassName = null;
            // The class name depends on the platform. On the Java platform no assembly name is
            // built and the class name alone identifies the type.
            if (SpcfSystem.IsJavaPlatform())
            {
                // For Java Version of Foundations creates the Default Implementation
                assemblyfullname = "";
                componentClassName = "com.intuit.spc.foundations.component.access.SpcfAuthorizationManagerImpl";

            }
            else
            {
                // For .Net Version of Foundations creates the Default Implementation
                componentClassName = "Intuit.Spc.Foundations.Component.Access.SpcfAuthorizationManagerImpl";
                // The assembly name is derived using this type, so the default implementation is
                // loaded from the assembly matching this class.
                assemblyfullname = SpcfClass.CreateAssemblyFullName("Intuit.Spc.Foundations.Component",
                                                                    typeof (SpcfAuthorizationManager));
            }
            // The cast throws if the named type does not derive from SpcfAuthorizationManager.
            // Instance then treats that as a creation failure.
            return (SpcfAuthorizationManager) SpcfClass.CreateInstanceFromName(assemblyfullname, componentClassName);            
        }

		// Load the Authorization Provider
		private void LoadAuthorizationProvider()
		{
			try
			{
                // The provider is always taken from the component factory. Unlike the manager, it
                // has no built-in fallback, so a missing entry is fatal.
                mAuthorizationProvider = SpcfComponentFactory.Instance.GetComponent<ISpcfAuthorizationProvider>(SpcfAuthorizationProviderInstanceKey);
			}
			catch (Exception e)
			{
				sLogger.Error("Authorization manager is not configured to load an authorization provider: " + e, e);
				throw new SpcfAuthorizationManagerInitException("Authorization manager is not configured to load an authorization provider: " + e, e);
			}

			// Initialize runs only after the field is set. If it throws, the field keeps the
			// uninitialized provider, but Instance clears the whole manager.
			mAuthorizationProvider.Initialize();
		}
	}
}
