using System;

namespace Intuit.Spc.Foundations.Primary.Config
{
    /// <summary>
    /// A configuration module that cannot be read, written or parsed.
    /// </summary>
    public class SpcfConfigModuleException : Exception
    {
        public SpcfConfigModuleException(string message, Exception innerException) : base(message, innerException) { }
    }
}
