using System;

namespace Intuit.Spc.Foundations.Component.Access
{
    /// <summary>
    /// An ACL check that failed to run.
    /// </summary>
    public class SpcfAclCheckException : Exception
    {
        public SpcfAclCheckException(string message, Exception innerException) : base(message, innerException) { }
    }
}
