using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.Component.Access
{

    /// <summary>
    /// Acl Secure Object.
    /// </summary>
    /// 
    /// <module>Foundations Core [id=spc.fv.core] [category=core]</module>
    /// <domain>Foundations.Component</domain>
    /// <lifecycle>COMPLEX_OBJECT</lifecycle>
    public interface ISpcfSecureObject
    {
        /// <summary>
        /// This id is the kind of value a permission's SecureObjectId refers to; it is what
        /// identifies the object in an ACL entry.
        /// </summary>
        SpcfUniqueId UniqueId { get; }    
    }
}
