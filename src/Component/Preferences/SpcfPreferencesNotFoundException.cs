namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// A preferences set that is not stored.
    /// </summary>
    public class SpcfPreferencesNotFoundException : SpcfPreferencesManagerException
    {
        public SpcfPreferencesNotFoundException(string message) : base(message) { }
    }
}
