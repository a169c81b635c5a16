using System;

namespace Intuit.Spc.Foundations.Component.Access
{
    /// <summary>
    /// The ACL manager or its provider could not be set up.
    /// </summary>
    public class SpcfAclManagerInitException : Exception
    {
        public SpcfAclManagerInitException(string message) : base(message) { }

        public SpcfAclManagerInitException(string message, Exception innerException) : base(message, innerException) { }
    }
}
