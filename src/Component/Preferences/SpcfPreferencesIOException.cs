using System;

namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// Preferences could not be read from or written to their store.
    /// </summary>
    public class SpcfPreferencesIOException : SpcfPreferencesManagerException
    {
        public SpcfPreferencesIOException(string message) : base(message) { }

        public SpcfPreferencesIOException(Exception innerException) : base(innerException) { }
    }
}
