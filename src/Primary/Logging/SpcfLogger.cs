using System;
using Intuit.Spc.Foundations.ComponentSpecific.AuditLog;
using log4net;

namespace Intuit.Spc.Foundations.Primary.Logging
{
    /// <summary>
    /// Writes messages to one log4net logger.
    /// </summary>
    public class SpcfLogger
    {
        private readonly ILog mLog;

        internal SpcfLogger(ILog log)
        {
            mLog = log;
        }

        /// <summary>
        /// Logs a message at the debug level.
        /// </summary>
        /// <param name="message">The message.</param>
        public virtual void Debug(string message)
        {
            mLog.Debug(message);
        }

        /// <summary>
        /// Logs a message at the info level.
        /// </summary>
        /// <param name="message">The message.</param>
        public virtual void Info(string message)
        {
            mLog.Info(message);
        }

        /// <summary>
        /// Logs a message at the error level.
        /// </summary>
        /// <param name="message">The message.</param>
        public virtual void Error(string message)
        {
            mLog.Error(message);
        }

        /// <summary>
        /// Logs a message and an exception at the error level.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception, logged with its stack.</param>
        public virtual void Error(string message, Exception exception)
        {
            mLog.Error(message, exception);
        }

        /// <summary>
        /// Logs a message at the fatal level.
        /// </summary>
        /// <param name="message">The message.</param>
        public virtual void Fatal(string message)
        {
            mLog.Fatal(message);
        }

        /// <summary>
        /// Logs a message at the given level; at <see cref="SpcfLevel.Off"/> nothing is logged.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="message">The message.</param>
        public virtual void Log(SpcfLevel level, string message)
        {
            // Off is no level to log at: nothing is logged.
            if (level == SpcfLevel.Off)
            {
                return;
            }
            mLog.Logger.Log(typeof(SpcfLogger), SpcfAuditLogDestination.ConvertLevel(level), message, null);
        }
    }
}
