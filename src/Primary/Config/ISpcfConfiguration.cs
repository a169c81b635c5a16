namespace Intuit.Spc.Foundations.Primary.Config
{
    /// <summary>
    /// The entries of one configuration module.
    /// </summary>
    public interface ISpcfConfiguration
    {
        /// <summary>
        /// The entry under the key, as text.
        /// </summary>
        /// <exception cref="SpcfConfigEntryMissingException">If there is no such entry.</exception>
        string GetString(string key);
    }
}
