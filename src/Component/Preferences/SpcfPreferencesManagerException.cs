using System;

namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// Base of the errors of the preferences services.
    /// </summary>
    public class SpcfPreferencesManagerException : Exception
    {
        public SpcfPreferencesManagerException(string message) : base(message) { }

        public SpcfPreferencesManagerException(Exception innerException) : base(innerException.Message, innerException) { }
    }
}
