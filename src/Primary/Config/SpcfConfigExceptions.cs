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

    /// <summary>
    /// A configuration entry that is not there.
    /// </summary>
    public class SpcfConfigEntryMissingException : Exception
    {
        public SpcfConfigEntryMissingException(string message) : base(message) { }
    }
}
