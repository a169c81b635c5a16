namespace Intuit.Spc.Foundations.Primary.Config
{
    /// <summary>
    /// The entries of one configuration module.
    /// </summary>
    public interface ISpcfConfiguration
    {
        /// <summary>
        /// Gives an entry as text.
        /// </summary>
        /// <param name="key">The entry's key.</param>
        /// <returns>The entry's text.</returns>
        /// <exception cref="SpcfConfigEntryMissingException">If there is no such entry.</exception>
        string GetString(string key);
    }
}
