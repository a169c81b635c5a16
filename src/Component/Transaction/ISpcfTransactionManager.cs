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

        void AddObserver(ISpcfTransactionManagerPostCommitObserver observer);
    }
}
