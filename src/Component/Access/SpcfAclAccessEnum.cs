namespace Intuit.Spc.Foundations.Component.Access
{
    /// <summary>
    /// The access that an ACL entry gives.
    /// </summary>
    public enum SpcfAclAccessEnum
    {
        Grant,
        Deny
    }
}
