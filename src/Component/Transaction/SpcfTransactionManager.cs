namespace Intuit.Spc.Foundations.Component.Transaction
{
    using System;
    using Intuit.Spc.Foundations.ComponentSpecific.Transaction;
    using Intuit.Spc.Foundations.Component.Factory;
    using Intuit.Spc.Foundations.Primary.Logging;
    using Intuit.Spc.Foundations.Portability.Reflect;

    /// <summary>
    /// SpcfTransactionManager definition.
    /// </summary>
    public abstract class SpcfTransactionManager : ISpcfTransactionManager
    {
        #region SpcfTransactionManager Fields

        /// <summary>
        /// Transaction manager name to retrieve from factory.
        /// </summary>
        public static string sTransactionConfigName = null;

        /// <summary>
        /// Flag for initial instantiation.
        /// </summary>
        private static volatile bool sNeedInstance = true;

        /// <summary>
        /// Singleton turned default or specified transaction manager.
        /// </summary>
        private static ISpcfTransactionManager sTxMgrInstance = null;
        
        /// <summary>
        /// the sync lock object. 
        /// </summary>
        private static readonly object SyncObject = new object();

        #endregion

        /// <summary>
        /// Static constructor.
        /// </summary>
        static SpcfTransactionManager()
        {
            // Defaults.
            sTransactionConfigName = "TransactionManager";
        }

        /// <summary>
        /// Default protected to disallow instantiation.
        /// </summary>
        protected SpcfTransactionManager()
        {}

        #region Public Members

        //Gets the singleton transaction manager, creating it on first use.
        public static ISpcfTransactionManager Instance
        {
            get
            {
                // Double-checked locking: the volatile flag lets later calls skip the lock once
                // the instance is set.
                if (sNeedInstance)
                {
                    lock (SyncObject)
                    {
                        // Checked again inside the lock so two threads racing past the first check
                        // build only one manager.
                        if (sNeedInstance)
                        {
                            SpcfLogger logger = SpcfLogManager.GetLogger(SpcfClass.GetFullName(typeof (SpcfTransactionManager)));

                            try
                            {
                                // Get transaction manager implementation instance.
                                sTxMgrInstance = SpcfComponentFactory.Instance.GetComponent<ISpcfTransactionManager>(sTransactionConfigName);

                                logger.Info("Using Transaction Manager as configured in Component Factory");
                            }
                            catch (SpcfComponentFactoryException e)
                            {
                                // Only a component factory exception falls back to the default;
                                // any other exception escapes and leaves the flag set, so the next
                                // call tries again.
                                logger.Debug("Got Component Factory Exception when trying to get Trasnaction Manager, " + e.Message);
                                logger.Info("Transaction Manager not configured in Component Factory, using default Transaction Manager");
                                // Use default.
                                sTxMgrInstance = new SpcfTransactionManagerImpl();
                            }

                            // Cleared only after sTxMgrInstance is assigned, so no reader sees the
                            // flag false while the instance is still null.
                            sNeedInstance = false;
                        }
                    }
                }

                // Once built, the instance is never replaced, even if sTransactionConfigName
                // changes later.
                return sTxMgrInstance;
            }
        }

        #endregion

        #region SpcfTransactionManager Implementation of SpcfTransactionManager

        /// <summary>
        /// Gets the transaction.
        /// </summary>
        public abstract SpcfTransaction Transaction { get; }

        /// <summary>
        /// Determine status.
        /// </summary>
        /// <returns>status</returns>
        public abstract SpcfTransactionStatus Status { get; }

        /// <summary>
        /// Begin a transaction.
        /// </summary>
        public abstract void Begin();

        /// <summary>
        /// Rollback active transaction.
        /// </summary>
        public abstract void Rollback();

        /// <summary>
        /// Commit active transaction.
        /// </summary>
        public abstract void Commit();

        /// <summary>
        /// Add Observer.
        /// </summary>
        /// <param name="observer"></param>
        public abstract void AddObserver(ISpcfTransactionManagerPostCommitObserver observer);

        #endregion
    }
}
