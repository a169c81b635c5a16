using System;

namespace Intuit.Spc.Foundations.Component.Access
{
    /// <summary>
    /// An error of the access module or of an access provider.
    /// </summary>
    public class SpcfAccessModuleException : Exception
    {
        public SpcfAccessModuleException(string message) : base(message) { }

        public SpcfAccessModuleException(string message, Exception innerException) : base(message, innerException) { }
    }
}
