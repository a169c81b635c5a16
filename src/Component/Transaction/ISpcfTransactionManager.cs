namespace Intuit.Spc.Foundations.Component.Transaction
{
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

        /// <summary>
        /// Adds an observer that is called after each successful commit.
        /// </summary>
        /// <param name="observer">The observer.</param>
        void AddObserver(ISpcfTransactionManagerPostCommitObserver observer);
    }
}
