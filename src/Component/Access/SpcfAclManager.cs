using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Primary.Logging;


namespace Intuit.Spc.Foundations.Component.Access
{

    /// <summary>
    /// A singleton manager for ACL based operations.
    /// </summary>
    /// 
    /// <module>Foundations Core [id=spc.fv.core] [category=core]</module>
    /// <domain>Foundations.Component</domain>
    /// <lifecycle>SINGLETON_INITIALIZABLE</lifecycle>
    /// <impl>SpcfAclManagerImpl [id=spc.fv.core.access.SpcfAclManager]</impl>
    public abstract class SpcfAclManager
    {
        /// <summary>
        /// Instance key for ACL manager.
        /// </summary>
        private const string SpcfAclManagerInstanceKey = "SpcfAclManager_2_1";


        /// <summary>
        /// Instance key for ACL provider.
        /// </summary>
        private const string SpcfAclProviderInstanceKey = "SpcfAclProvider_2_1";


        /// <summary>
        /// Reference instance.
        /// </summary>
        private static SpcfAclManager sInstance = null;


        /// <summary>
        /// Designated synchronization object.
        /// </summary>
        private static readonly string SyncObj = string.Copy("SpcfAclManager-Sync-Object");


        /// <summary>
        /// ACL provider.
        /// </summary>
        private ISpcfAclProvider mAclProvider;





        /// <summary>
        /// Instance default constructor.
        /// </summary>
        public SpcfAclManager() { }





        /// <summary>
        /// Check permission.
        /// </summary>
        /// <param name="aclPermission">ACL permission.</param>
        /// <returns>True if access granted or false otherwise.</returns>
        /// <exception cref="SpcfAclCheckException">If error checking acccess.</exception>
        public static bool CheckPermission(SpcfAclPermission aclPermission)
        {
            // A null permission fails here, before the singleton is touched, so a bad argument
            // never triggers manager creation.
            SpcfParamValidator.CheckIsNotNull(aclPermission, "aclPermission");

            try
            {
                // Reading Instance may itself create the manager and load the provider, so
                // initialization failures also end up wrapped as a check failure below.
                return Instance.DoCheckPermission(aclPermission);
            }
            catch (System.Exception exception)
            {
                // Every failure, including a missing provider or a failed first-time
                // initialization, reaches the caller as SpcfAclCheckException with the original as
                // the inner exception.
                throw new SpcfAclCheckException("Error checking the access control for the action: " + aclPermission.Action.Name + " on the secure object with the Id: " + aclPermission.SecureObjectId + ".", exception);
            }
        }


        /// <summary>
        /// Set ACL entry permission. 
        /// </summary>
        /// <param name="aclPermission">Add ACL that needs to be added.</param>
        public static void SetAclPermission(SpcfAclPermission aclPermission, SpcfAclAccessEnum access)
        {
            SpcfParamValidator.CheckIsNotNull(aclPermission, "aclPermission");
            // The access value is validated as well as the permission, so callers cannot pass a
            // null access through to the provider.
            SpcfParamValidator.CheckIsNotNull(access, "access");

            try
            {
                // The two-argument form leaves the identity to the implementation; the default one
                // uses the current principal.
                Instance.DoSetAclPermission(aclPermission, access);
            }
            catch (System.Exception exception)
            {
                throw new SpcfAclSetException("Error setting ACL Entry for the action: " + aclPermission.Action.Name + " on the secure object with the Id: " + aclPermission.SecureObjectId + ".", exception);
            }
        }


        /// <summary>
        /// Set ACL entry permission. 
        /// </summary>
        /// <param name="aclPermission">Add ACL that needs to be added.</param>
        /// <param name="globalIdentityId">Global identity id. Null if anonymous.</param>
        public static void SetAclPermission(SpcfAclPermission aclPermission, SpcfAclAccessEnum access, string globalIdentityId)
        {
            SpcfParamValidator.CheckIsNotNull(aclPermission, "aclPermission");
            SpcfParamValidator.CheckIsNotNull(access, "access");
            // Although the parameter doc allows null for anonymous, this check rejects a null
            // identity before it reaches the provider.
            SpcfParamValidator.CheckIsNotNull(globalIdentityId, "globalIdentityId");

            try
            {
                Instance.DoSetAclPermission(aclPermission, access, globalIdentityId);
            }
            catch (System.Exception exception)
            {
                throw new SpcfAclSetException("Error setting ACL Entry for the action: " + aclPermission.Action.Name + " on the secure object with the Id: " + aclPermission.SecureObjectId + ".", exception);
            }
        }


        /// <summary>
        /// Remove ACL entry permission. 
        /// </summary>
        /// <param name="aclPermission">Add ACL that needs to be added.</param>
        public static void RemoveAclPermission(SpcfAclPermission aclPermission)
        {
            SpcfParamValidator.CheckIsNotNull(aclPermission, "aclPermission");

            try
            {
                Instance.DoRemoveAclPermission(aclPermission);
            }
            catch (System.Exception exception)
            {
                // Removal failures are wrapped as SpcfAclRemoveException, mirroring the set path's
                // SpcfAclSetException.
                throw new SpcfAclRemoveException("Error removing ACL Entry for the action: " + aclPermission.Action.Name + " on the secure object with the Id: " + aclPermission.SecureObjectId + ".", exception);
            }
        }


        /// <summary>
        /// Remove ACL entry permission. 
        /// </summary>
        /// <param name="aclPermission">Add ACL that needs to be added.</param>
        /// <param name="globalIdentityId">Global identity id. Null if anonymous.</param>
        public static void RemoveAclPermission(SpcfAclPermission aclPermission, string globalIdentityId)
        {
            SpcfParamValidator.CheckIsNotNull(aclPermission, "aclPermission");
            // A null identity is rejected here too, so the anonymous case cannot be expressed
            // through this overload.
            SpcfParamValidator.CheckIsNotNull(globalIdentityId, "globalIdentityId");

            try
            {
                Instance.DoRemoveAclPermission(aclPermission, globalIdentityId);
            }
            catch (System.Exception exception)
            {
                throw new SpcfAclRemoveException("Error removing ACL Entry for the action: " + aclPermission.Action.Name + " on the secure object with the Id: " + aclPermission.SecureObjectId + ".", exception);
            }
        }


        /// <summary>
        /// Create a default implementation of the FDL access control system 
        /// sInstance, which manages the creation and maintenance of ACL to
        /// access object associations.
        /// 
        /// This is used only when the user does not create their own 
        /// SpcfAclManager implementation using the Component factory. 
        /// </summary>
        /// 
        private static void CreateDefaultImplementation()
        {
            string platformFvAccessPackageName = null;
            string implementationClassName     = null;

            // Determine the class path to the default implementation based
            // on whether this is a .NET or Java implementation of the SPC
            //
            if (SpcfSystem.IsJavaPlatform())
            {
                // On the Java platform the package name is left empty and only the fully qualified
                // class name is used.
                platformFvAccessPackageName = "";
                implementationClassName     = "com.intuit.spc.foundations.component.access.SpcfAclManagerImpl";
            }
            else
            {
                implementationClassName     = "Intuit.Spc.Foundations.Component.Access.SpcfAclManagerImpl";
                // The assembly name is derived from this type, so the default implementation is
                // looked up in the assembly that holds SpcfAclManager.
                platformFvAccessPackageName = SpcfClass.CreateAssemblyFullName("Intuit.Spc.Foundations.Component", typeof(SpcfAclManager));
            }

            // load in an instance of the default implementation
            //
            sInstance = (SpcfAclManager)SpcfClass.CreateInstanceFromName(platformFvAccessPackageName,
                                                                         implementationClassName);
        }


        /// <summary>
        /// Loads and initializes ACL provider.
        /// </summary>
        private void LoadAclProvider()
        {
            // The provider is always resolved from the component factory under its key; unlike the
            // manager, it has no built-in fallback.
            mAclProvider = SpcfComponentFactory.Instance.GetComponent<ISpcfAclProvider>(SpcfAclProviderInstanceKey);
            // Initialize runs once per manager creation, immediately after lookup and before any
            // permission call can use the provider.
            mAclProvider.Initialize();
        }





        /// <summary>
        /// The singleton ACL manager instance.
        /// </summary>
        public static SpcfAclManager Instance
        {
            get
            {
                // All creation runs under the lock, so concurrent first calls build and initialize
                // exactly one manager.
                lock (SyncObj)
                {
                    if (sInstance == null)
                    {
                        try
                        {
                            try
                            {
                                // Any exception from the factory is taken to mean no manager is
                                // registered, so the code falls back to the default
                                // implementation.
                                sInstance = SpcfComponentFactory.Instance.GetComponent<SpcfAclManager>(SpcfAclManagerInstanceKey);
                            }
                            catch (System.Exception) // If nothing is registered.
                            {
                                CreateDefaultImplementation();
                            }

                            // The provider is loaded only after a manager exists, whichever path
                            // created it; a provider failure discards that manager.
                            sInstance.LoadAclProvider();
                            return sInstance;
                        }
                        catch (System.Exception exception)
                        {
                            // Clearing the field makes the next call retry creation instead of
                            // returning a half-initialized manager.
                            sInstance = null;

                            throw new SpcfAclManagerInitException("Unable to create and initialize an Acl manager implementation instance: " + exception.ToString(), exception);
                        }
                    }
                }

                // This is reached only when the instance already existed; the creating path
                // returns from inside the lock.
                return sInstance;
            }
        }


        /// <summary>
        /// ACL provider.
        /// </summary>
        protected virtual ISpcfAclProvider AclProvider
        {
            get
            {
                // This guards subclasses that reach the provider without going through Instance,
                // for example after constructing one directly.
                if (mAclProvider == null)
                {
                    throw new SpcfAclManagerInitException("Acl provider is not set in Acl Manager");
                }

                return mAclProvider;
            }
        }





        /// <summary>
        /// Check permission.
        /// </summary>
        /// <param name="aclPermission">ACL permission.</param>
        /// <returns>True if access granted or false otherwise.</returns>
        /// <exception cref="SpcfAclCheckException">If error checking acccess.</exception>
        protected abstract bool DoCheckPermission(SpcfAclPermission aclPermission);


        /// <summary>
        /// Instance  method to Set ACL entry permission. 
        /// </summary>
        /// <param name="aclPermission">Add ACL that needs to be added.</param>
        public abstract void DoSetAclPermission(SpcfAclPermission aclPermission, SpcfAclAccessEnum access);


        /// <summary>
        /// Instance  method to Set ACL entry permission. 
        /// </summary>
        /// <param name="aclPermission">Add ACL that needs to be added.</param>
        /// <param name="globalIdentityId">Global identity id. Null if anonymous.</param>
        public abstract void DoSetAclPermission(SpcfAclPermission aclPermission, SpcfAclAccessEnum access, string globalIdentityId);


        /// <summary>
        /// Instance method to remove ACL entry permission. 
        /// </summary>
        /// <param name="aclPermission">Add ACL that needs to be added.</param>
        public abstract void DoRemoveAclPermission(SpcfAclPermission aclPermission);


        /// <summary>
        /// Instance method to remove ACL entry permission. 
        /// </summary>
        /// <param name="aclPermission">Add ACL that needs to be added.</param>
        /// <param name="globalIdentityId">Global identity id. Null if anonymous.</param>
        public abstract void DoRemoveAclPermission(SpcfAclPermission aclPermission, string globalIdentityId);





        /// <summary>
        /// (For test) Reset ACL manager. Must not be used by any SKD consumer.
        /// </summary>
        internal static void ResetAclManagerForTest()
        {
            // This clears the singleton without taking the lock; the next Instance call re-creates
            // the manager and reloads the provider.
            sInstance = null;
        }
    }
}
