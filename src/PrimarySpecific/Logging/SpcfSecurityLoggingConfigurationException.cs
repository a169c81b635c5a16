using System;

namespace Intuit.Spc.Foundations.PrimarySpecific.Logging
{
    /// <summary>
    /// Security logging configuration that log4net cannot use.
    /// </summary>
    public class SpcfSecurityLoggingConfigurationException : Exception
    {
        public SpcfSecurityLoggingConfigurationException(string message) : base(message) { }

        public SpcfSecurityLoggingConfigurationException(string message, Exception innerException) : base(message, innerException) { }
    }
}
