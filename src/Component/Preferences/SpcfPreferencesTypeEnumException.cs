namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// A preferences type that could not be registered.
    /// </summary>
    public class SpcfPreferencesTypeEnumException : SpcfPreferencesManagerException
    {
        public SpcfPreferencesTypeEnumException(string message) : base(message) { }
    }
}
