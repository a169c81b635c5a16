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
}
