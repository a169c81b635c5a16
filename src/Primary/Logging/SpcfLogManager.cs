using System;
using System.Reflection;
using log4net;
using log4net.Repository;

namespace Intuit.Spc.Foundations.Primary.Logging
{
    /// <summary>
    /// Gives loggers of the library's log4net repository.
    /// </summary>
    public static class SpcfLogManager
    {
        private static readonly Assembly sRepositoryAssembly = typeof(SpcfLogManager).Assembly;

        public static SpcfLogger GetLogger(string name)
        {
            return new SpcfLogger(LogManager.GetLogger(sRepositoryAssembly, name));
        }

        public static SpcfLogger GetLogger(Type type)
        {
            return GetLogger(type.FullName);
        }

        /// <summary>
        /// The log4net repository that every logger of this library belongs to.
        /// </summary>
        internal static ILoggerRepository Repository
        {
            get { return LogManager.GetRepository(sRepositoryAssembly); }
        }
    }
}
