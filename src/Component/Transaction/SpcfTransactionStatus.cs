namespace Intuit.Spc.Foundations.Component.Transaction
{
    /// <summary>
    /// Where the manager's transaction stands.
    /// </summary>
    public enum SpcfTransactionStatus
    {
        NoTransaction,
        Active,
        Committed,
        RolledBack
    }
}
