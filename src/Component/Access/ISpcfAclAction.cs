namespace Intuit.Spc.Foundations.Component.Access
{

    /// <summary>
    /// ACL action interface.
    /// </summary>
    /// 
    /// <module>Foundations Core [id=spc.fv.core] [category=core]</module>
    /// <domain>Foundations.Component</domain>
    /// <lifecycle>COMPLEX_OBJECT</lifecycle>
    public interface ISpcfAclAction
    {
        /// <summary> 
        /// ID of the action.
        /// </summary> 
        int Id { get; }


        /// <summary> 
        /// Get the name of the action. For example 'read', 'write' etc.
        /// </summary> 
        string Name { get; }
    }
}
