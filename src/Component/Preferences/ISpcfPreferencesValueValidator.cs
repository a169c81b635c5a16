namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// Checks each value stored under a preferences key.
    /// </summary>
    public interface ISpcfPreferencesValueValidator
    {
        /// <summary>
        /// Checks one value.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <returns>True when it passes.</returns>
        bool IsValid(object val);

        /// <summary>
        /// Says why a value failed.
        /// </summary>
        string FailureMessage { get; }
    }
}
