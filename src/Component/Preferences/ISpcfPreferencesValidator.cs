namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// Checks a whole preferences object, so rules can span keys.
    /// </summary>
    public interface ISpcfPreferencesValidator
    {
        /// <summary>
        /// Checks the preferences as a whole.
        /// </summary>
        /// <param name="preferences">The preferences.</param>
        /// <returns>True when they pass.</returns>
        bool IsValid(SpcfPreferences preferences);
    }
}
