namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// A preferences context that is incomplete for its type, or has wildcards where none may be.
    /// </summary>
    public class SpcfInvalidPreferencesContextException : SpcfPreferencesManagerException
    {
        public SpcfInvalidPreferencesContextException(string message) : base(message) { }
    }
}
