namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// Checks a whole preferences object, so rules can span keys.
    /// </summary>
    public interface ISpcfPreferencesValidator
    {
        bool IsValid(SpcfPreferences preferences);
    }
}
