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
}
