namespace Intuit.Spc.Foundations.Component.Transaction
{
    /// <summary>
    /// Marks the bounds of a transaction.
    /// </summary>
    public interface ISpcfTransaction
    {
        void Begin();

        void Rollback();

        void Commit();
    }

    /// <summary>
    /// Runs transactions and tells observers of each commit.
    /// </summary>
    public interface ISpcfTransactionManager
    {
        SpcfTransaction Transaction { get; }

        SpcfTransactionStatus Status { get; }

        void Begin();

        void Rollback();

        void Commit();

        void AddObserver(ISpcfTransactionManagerPostCommitObserver observer);
    }

    /// <summary>
    /// Hears each successful commit.
    /// </summary>
    public interface ISpcfTransactionManagerPostCommitObserver
    {
        void PostCommit();
    }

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
