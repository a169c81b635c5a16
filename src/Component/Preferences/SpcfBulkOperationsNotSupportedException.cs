namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// A bulk (wildcard) operation on a provider that does not support one.
    /// </summary>
    public class SpcfBulkOperationsNotSupportedException : SpcfPreferencesManagerException
    {
        public SpcfBulkOperationsNotSupportedException(string message) : base(message) { }
    }
}
