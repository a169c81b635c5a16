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

        /// <summary>
        /// Gives the logger of a name.
        /// </summary>
        /// <param name="name">The logger's name.</param>
        /// <returns>The logger.</returns>
        public static SpcfLogger GetLogger(string name)
        {
            return new SpcfLogger(LogManager.GetLogger(sRepositoryAssembly, name));
        }

        /// <summary>
        /// Gives the logger named after a type.
        /// </summary>
        /// <param name="type">The type, whose full name names the logger.</param>
        /// <returns>The logger.</returns>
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
