namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// Checks each value stored under a preferences key.
    /// </summary>
    public interface ISpcfPreferencesValueValidator
    {
        bool IsValid(object val);

        string FailureMessage { get; }
    }

    /// <summary>
    /// Checks a whole preferences object, so rules can span keys.
    /// </summary>
    public interface ISpcfPreferencesValidator
    {
        bool IsValid(SpcfPreferences preferences);
    }
}
