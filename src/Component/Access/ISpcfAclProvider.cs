using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.Component.Access
{

    /// <summary>
    /// Acl Service Provider: An ACL service provider supplies ACL services such as
    /// create, delete, and verify. Further, services are described in terms of 
    /// generic subject, object, and action entities. For example, instead of
    /// creating an ACL for a person operating on an object of type X, one would
    /// instead create an ACL for a subject operating on an object of some type. 
    /// When verifying an ACL, one would supply a subject, an object instance, and
    /// an action. If the ACL supports such an action for the given object by the 
    /// given subject instance, the ACL is verified as authentic.
    /// 
    /// WARNING: a delete of an object requires deleting all associated
    /// ACLs since ACLs with objects of identical unique reference IDs will
    /// in effect collide.
    /// 
    /// </summary>
    /// 
    /// <module>Foundations Core [id=spc.fv.core] [category=core]</module>
    /// <domain>Foundations.Component</domain>
    /// <lifecycle>COMPLEX_OBJECT</lifecycle>
    public interface ISpcfAclProvider
    {
        /// <summary>
        /// The manager calls this once, right after obtaining the provider and before any other
        /// provider call.
        /// </summary>
        void Initialize();


        bool CheckPermission(SpcfAclPermission aclPermission);


        /// <summary>
        /// The default manager passes the current principal's Id here when the caller gives no
        /// identity.
        /// </summary>
        void SetAclEntry(SpcfAclPermission aclPermission, SpcfAclAccessEnum access, string globalIdentityId);


        /// <summary>
        /// The default manager supplies the identity the same way as for SetAclEntry.
        /// </summary>
        void RemoveAclEntry(SpcfAclPermission aclPermission, string globalIdentityId);
    }
}
