using System;

namespace Intuit.Spc.Foundations.Component.Access
{
    /// <summary>
    /// An ACL entry that could not be removed.
    /// </summary>
    public class SpcfAclRemoveException : Exception
    {
        public SpcfAclRemoveException(string message, Exception innerException) : base(message, innerException) { }
    }
}
