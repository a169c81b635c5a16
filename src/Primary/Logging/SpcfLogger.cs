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

        public virtual void Debug(string message)
        {
            mLog.Debug(message);
        }

        public virtual void Info(string message)
        {
            mLog.Info(message);
        }

        public virtual void Error(string message)
        {
            mLog.Error(message);
        }

        public virtual void Error(string message, Exception exception)
        {
            mLog.Error(message, exception);
        }

        public virtual void Fatal(string message)
        {
            mLog.Fatal(message);
        }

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
