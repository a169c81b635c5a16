using System;

namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// The preferences services are not set up, or a provider could not be got.
    /// </summary>
    public class SpcfPreferencesInitializationException : SpcfPreferencesManagerException
    {
        public SpcfPreferencesInitializationException(string message) : base(message) { }

        public SpcfPreferencesInitializationException(Exception innerException) : base(innerException) { }
    }
}
