using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.Component.Access
{

    /// <summary>
    /// Encapsulates the ACL permission.
    /// </summary>
    /// 
    /// <module>Foundations Core [id=spc.fv.core] [category=core]</module>
    /// <domain>Foundations.Component</domain>
    /// <lifecycle>POJO</lifecycle>
    /// <thread-safety>Not thread safe.</thread-safety>
    public class SpcfAclPermission
    {
        /// <summary>
        /// Secure object id.
        /// </summary>
        private SpcfUniqueId mSecureObjectId;


        /// <summary>
        /// ACL action.
        /// </summary>
        private ISpcfAclAction mAction;





        /// <summary>
        /// Instance default constructor.
        /// </summary>
        private SpcfAclPermission() { }





        /// <summary>
        /// Instance constructor with secure object ID and the action.
        /// </summary>
        /// <param name="secureObjectId">Secure object's unique ID.</param>
        /// <param name="action">Action.</param>
        public SpcfAclPermission(SpcfUniqueId secureObjectId, ISpcfAclAction action)
        {
            // Neither argument is checked for null, yet the manager's error messages read
            // Action.Name and SecureObjectId.
            mSecureObjectId = secureObjectId;
            mAction         = action;
        }


        
        /// <summary>
        /// Secure object's unique ID.
        /// </summary>
        public virtual SpcfUniqueId SecureObjectId
        {
            // The fields are set only in the constructor, so an instance is immutable after it is
            // created.
            get { return mSecureObjectId; }
        }


        /// <summary>
        /// ACL action.
        /// </summary>
        public virtual ISpcfAclAction Action
        {
            get { return mAction; }
        }
    }
}
