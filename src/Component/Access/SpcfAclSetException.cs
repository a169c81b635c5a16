using System;

namespace Intuit.Spc.Foundations.Component.Access
{
    /// <summary>
    /// An ACL entry that could not be set.
    /// </summary>
    public class SpcfAclSetException : Exception
    {
        public SpcfAclSetException(string message, Exception innerException) : base(message, innerException) { }
    }
}
