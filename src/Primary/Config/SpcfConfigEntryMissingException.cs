using System;

namespace Intuit.Spc.Foundations.Primary.Config
{
    /// <summary>
    /// A configuration entry that is not there.
    /// </summary>
    public class SpcfConfigEntryMissingException : Exception
    {
        public SpcfConfigEntryMissingException(string message) : base(message) { }
    }
}
