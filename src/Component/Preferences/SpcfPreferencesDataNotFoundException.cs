namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// Preferences data, or an entry of it, that is not there.
    /// </summary>
    public class SpcfPreferencesDataNotFoundException : SpcfPreferencesManagerException
    {
        public SpcfPreferencesDataNotFoundException(string message) : base(message) { }
    }
}
