/*
 * Tests the transaction manager over System.Transactions. Resource is a volatile enlistment that
 * records whether it was committed or rolled back, and Observer counts post-commit notifications.
 * Before and after each test, ResetInstance sets the private sNeedInstance flag back to true and
 * resets the factory and context. SpcfTransactionManager.Instance is then resolved again, from
 * definitions when they exist.
 */
using System;
using System.Reflection;
using System.Transactions;
using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.Component.Transaction;
using Intuit.Spc.Foundations.ComponentSpecific.Transaction;
using Intuit.Spc.Foundations.Portability;
using Xunit;

namespace Intuit.Spc.Foundations.Tests.Transaction
{
    public class SpcfTransactionManagerTests : IDisposable
    {
        private class Resource : IEnlistmentNotification
        {
            /// <summary>
            /// Stays empty unless Commit or Rollback reaches this resource.
            /// </summary>
            public string Outcome = "";

            public void Prepare(PreparingEnlistment preparingEnlistment)
            {
                // Voting prepared lets the two-phase commit go on to Commit.
                preparingEnlistment.Prepared();
            }

            public void Commit(Enlistment enlistment)
            {
                Outcome = "committed";
                enlistment.Done();
            }

            public void Rollback(Enlistment enlistment)
            {
                Outcome = "rolled back";
                enlistment.Done();
            }

            public void InDoubt(Enlistment enlistment)
            {
                enlistment.Done();
            }
        }

        private class Observer : ISpcfTransactionManagerPostCommitObserver
        {
            public int Commits;

            public void PostCommit()
            {
                Commits++;
            }
        }

        public SpcfTransactionManagerTests()
        {
            ResetInstance();
        }

        public void Dispose()
        {
            ResetInstance();
            TestSupport.ResetFactoryAndContext();
        }

        /// <summary>
        /// The transaction manager has no reset hook of its own: its flag is set back so the next
        /// Instance looks again.
        /// </summary>
        private static void ResetInstance()
        {
            // Setting the flag to true makes the next Instance call resolve the manager again
            // instead of reusing the last one.
            typeof(SpcfTransactionManager).GetField("sNeedInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            TestSupport.ResetFactoryAndContext();
        }

        private static Resource Enlist()
        {
            Resource resource = new Resource();
            // EnlistVolatile needs an ambient transaction, so this is called only after Begin.
            System.Transactions.Transaction.Current.EnlistVolatile(resource, EnlistmentOptions.None);
            return resource;
        }

        [Fact]
        public void BeginThenCommitOrRollbackSettlesTheEnlistedResource()
        {
            ISpcfTransactionManager manager = SpcfTransactionManager.Instance;
            Assert.IsType<SpcfTransactionManagerImpl>(manager);
            Observer observer = new Observer();
            manager.AddObserver(observer);
            // Before any Begin, the status is NoTransaction.
            Assert.Equal(SpcfTransactionStatus.NoTransaction, manager.Status);

            manager.Begin();
            Assert.Equal(SpcfTransactionStatus.Active, manager.Status);
            Resource committed = Enlist();
            manager.Commit();
            Assert.Equal("committed", committed.Outcome);
            Assert.Equal(SpcfTransactionStatus.Committed, manager.Status);
            Assert.Equal(1, observer.Commits);
            // After Commit, the ambient transaction is cleared.
            Assert.Null(System.Transactions.Transaction.Current);

            manager.Begin();
            Resource rolledBack = Enlist();
            manager.Rollback();
            Assert.Equal("rolled back", rolledBack.Outcome);
            Assert.Equal(SpcfTransactionStatus.RolledBack, manager.Status);
            // Rollback does not notify observers, so the count stays at 1.
            Assert.Equal(1, observer.Commits);
        }

        [Fact]
        public void CommitOrRollbackWithNoTransactionThrows()
        {
            // A new instance has no transaction begun, so both Commit and Rollback throw an
            // illegal-state exception.
            ISpcfTransactionManager manager = new SpcfTransactionManagerImpl();
            Assert.Throws<SpcfIllegalStateException>(() => manager.Commit());
            Assert.Throws<SpcfIllegalStateException>(() => manager.Rollback());
        }

        [Fact]
        public void DefinedTransactionManagerIsUsed()
        {
            ISpcfComponentFactory factory = SpcfComponentFactory.GetInstance(TestSupport.WriteDefinitions(
                TestSupport.Object("TransactionManager", typeof(SpcfTransactionManagerImpl), ">")));

            // When a "TransactionManager" component is defined, Instance returns that same
            // component.
            Assert.Same(factory.GetComponent<ISpcfTransactionManager>("TransactionManager"), SpcfTransactionManager.Instance);
        }
    }
}
