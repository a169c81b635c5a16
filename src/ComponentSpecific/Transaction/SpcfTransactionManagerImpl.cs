using System.Transactions;
using Intuit.Spc.Foundations.Component.Transaction;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.ComponentSpecific.Transaction
{
    /// <summary>
    /// The default transaction manager, over System.Transactions: Begin makes a committable
    /// transaction the ambient one, so resources used after it enlist in it.
    /// </summary>
    public class SpcfTransactionManagerImpl : SpcfTransactionManager
    {
        private readonly object mSyncObject = new object();
        private readonly SpcfArrayList<ISpcfTransactionManagerPostCommitObserver> mObservers =
            SpcfArrayList<object>.CreateInstance<ISpcfTransactionManagerPostCommitObserver>();
        private readonly SpcfTransaction mTransaction;
        private CommittableTransaction mActiveTransaction;
        private SpcfTransactionStatus mStatus = SpcfTransactionStatus.NoTransaction;

        public SpcfTransactionManagerImpl()
        {
            mTransaction = new SpcfManagerTransaction(this);
        }

        /// <summary>
        /// A transaction whose Begin, Commit and Rollback are this manager's.
        /// </summary>
        public override SpcfTransaction Transaction
        {
            get { return mTransaction; }
        }

        public override SpcfTransactionStatus Status
        {
            get { return mStatus; }
        }

        public override void Begin()
        {
            lock (mSyncObject)
            {
                mActiveTransaction = new CommittableTransaction();
                System.Transactions.Transaction.Current = mActiveTransaction;
                mStatus = SpcfTransactionStatus.Active;
            }
        }

        /// <summary>
        /// Commits the active transaction, then calls each observer.
        /// </summary>
        /// <exception cref="SpcfIllegalStateException">If no transaction is active.</exception>
        public override void Commit()
        {
            SpcfArrayList<ISpcfTransactionManagerPostCommitObserver> observers;
            lock (mSyncObject)
            {
                CommittableTransaction transaction = TakeActiveTransaction();
                try
                {
                    transaction.Commit();
                    mStatus = SpcfTransactionStatus.Committed;
                }
                catch
                {
                    mStatus = SpcfTransactionStatus.RolledBack;
                    throw;
                }
                observers = mObservers.Clone();
            }
            foreach (ISpcfTransactionManagerPostCommitObserver observer in observers)
            {
                observer.PostCommit();
            }
        }

        /// <exception cref="SpcfIllegalStateException">If no transaction is active.</exception>
        public override void Rollback()
        {
            lock (mSyncObject)
            {
                TakeActiveTransaction().Rollback();
                mStatus = SpcfTransactionStatus.RolledBack;
            }
        }

        /// <summary>
        /// Adds an observer that is called after each successful commit.
        /// </summary>
        /// <param name="observer">The observer.</param>
        public override void AddObserver(ISpcfTransactionManagerPostCommitObserver observer)
        {
            SpcfParamValidator.CheckIsNotNull(observer, "observer");
            lock (mSyncObject)
            {
                mObservers.Add(observer);
            }
        }

        /// <summary>
        /// Ends the active transaction's term as the ambient one and hands it over.
        /// </summary>
        private CommittableTransaction TakeActiveTransaction()
        {
            if (mActiveTransaction == null)
            {
                throw new SpcfIllegalStateException("No transaction has begun.");
            }
            CommittableTransaction transaction = mActiveTransaction;
            mActiveTransaction = null;
            System.Transactions.Transaction.Current = null;
            return transaction;
        }

        /// <summary>
        /// The manager's transaction as a <see cref="SpcfTransaction"/>.
        /// </summary>
        private class SpcfManagerTransaction : SpcfTransaction
        {
            private readonly SpcfTransactionManagerImpl mManager;

            internal SpcfManagerTransaction(SpcfTransactionManagerImpl manager)
            {
                mManager = manager;
            }

            public override void Begin()
            {
                mManager.Begin();
            }

            public override void Commit()
            {
                mManager.Commit();
            }

            public override void Rollback()
            {
                mManager.Rollback();
            }
        }
    }
}
