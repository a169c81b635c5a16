namespace Intuit.Spc.Foundations.Component.Transaction
{
    /// <summary>
    /// The transaction base against which application code is written.
    /// Application code gets a SpcfTransaction object from the SpcfTransactionManager.
    /// Application code uses the SpcfTransaction to mark the
    /// boundarie of the transaction.
    /// </summary>
    public abstract class SpcfTransaction : ISpcfTransaction
    {
        /// <summary>
        /// Subclasses give the Begin, Rollback and Commit behaviour; this base holds no state.
        /// </summary>
        public SpcfTransaction()
        {
        }

        /// <summary>
        /// Application calls this to begin of a transaction boundary.
        /// </summary>
        public abstract void Begin();

        /// <summary>
        /// Application calls this to perform a rollback on the current transaction
        /// boundary.
        /// </summary>
        public abstract void Rollback();

        /// <summary>
        /// Application calls this to perform a commit.
        /// </summary>
        public abstract void Commit();
    }
}
