namespace Intuit.Spc.Foundations.Component.Transaction
{
    /// <summary>
    /// Hears each successful commit.
    /// </summary>
    public interface ISpcfTransactionManagerPostCommitObserver
    {
        void PostCommit();
    }
}
