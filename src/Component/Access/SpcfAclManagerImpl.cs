using Intuit.Spc.Foundations.Portability.Security;

namespace Intuit.Spc.Foundations.Component.Access
{

    /// <summary>
    /// Default implementation of the FDL access control system.
    /// 
    /// Framework consumers are free to implement their own 
    /// implementation of SpcfAclManager.
    /// </summary>
    /// 
    /// <module>Foundations Core [id=spc.fv.core] [category=core]</module>
    /// <domain>Foundations.Component</domain>
    /// <lifecycle>SINGLETON_INITIALIZABLE</lifecycle>
    /// <impl>SpcfAclManagerImpl [id=spc.fv.core.access.SpcfAclManager]</impl>
    public class SpcfAclManagerImpl : SpcfAclManager
    {
        /// <summary>
        /// Instance default constructor.
        /// </summary>
        public SpcfAclManagerImpl() { }


        #region Methods and Properties (Protected)

        /// <summary>
        /// Instance method to check permission.
        /// </summary>
        /// 
        /// <param name="aclPermission">ACL permission.</param>
        /// 
        /// <returns>True if access granted or false otherwise.</returns>
        ///
        /// <exception cref="SpcfAclCheckException">If error checking acccess.</exception>
        protected override bool DoCheckPermission(SpcfAclPermission aclPermission)
        {
            return this.AclProvider.CheckPermission(aclPermission);
        }


        /// <summary>
        /// Instance  method to Set ACL entry permission. 
        /// </summary>
        /// <param name="aclPermission">Add ACL that needs to be added.</param>
        public override void DoSetAclPermission(SpcfAclPermission aclPermission, SpcfAclAccessEnum access)
        {
            // Without a current principal there is no identity to record, so the call fails rather
            // than setting an entry for no one.
            if (SpcfPrincipal.Current == null)
                throw new SpcfAccessModuleException("Current user not set!");

            // The entry is recorded under the current principal's Id at the moment of the call.
            AclProvider.SetAclEntry(aclPermission, access, SpcfPrincipal.Current.Id);
        }


        /// <summary>
        /// Instance  method to Set ACL entry permission. 
        /// </summary>
        /// <param name="aclPermission">Add ACL that needs to be added.</param>
        /// <param name="globalIdentityId">Global identity id. Null if anonymous.</param>
        public override void DoSetAclPermission(SpcfAclPermission aclPermission, SpcfAclAccessEnum access, string globalIdentityId)
        {
            // The identity is passed through unchanged; the static entry point has already
            // rejected null.
            AclProvider.SetAclEntry(aclPermission, access, globalIdentityId);
        }


        /// <summary>
        /// Instance method to remove ACL entry permission. 
        /// </summary>
        /// <param name="aclPermission">Add ACL that needs to be added.</param>
        public override void DoRemoveAclPermission(SpcfAclPermission aclPermission)
        {
            // Same rule as the set path: a removal with no explicit identity needs a current
            // principal.
            if (SpcfPrincipal.Current == null)
                throw new SpcfAccessModuleException("Current user not set!");

            AclProvider.RemoveAclEntry(aclPermission, SpcfPrincipal.Current.Id);
        }


        /// <summary>
        /// Instance method to remove ACL entry permission. 
        /// </summary>
        /// <param name="aclPermission">Add ACL that needs to be added.</param>
        /// <param name="globalIdentityId">Global identity id. Null if anonymous.</param>
        public override void DoRemoveAclPermission(SpcfAclPermission aclPermission, string globalIdentityId)
        {
            // The provider decides what happens when no matching entry exists for this identity.
            AclProvider.RemoveAclEntry(aclPermission, globalIdentityId);
        }

        #endregion // Methods and Properties (Protected)
    }
}
