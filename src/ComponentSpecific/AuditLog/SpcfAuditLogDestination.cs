/*
 * Configures a security audit logger and writes audit entries to it. A log4net XML configuration
 * is built that sends one named audit logger to a rolling file appender. That configuration is
 * handed to SpcfLogManagerImpl with a Fatal threshold and then validated. The constructors differ
 * only in where that configuration string comes from, and any configuration error is rethrown as
 * SpcfAuditLogDestinationInitException. The static initializers create a temp directory and a
 * default log file on disk as soon as the type is first used. AuditLog then writes each entry as
 * one line at Fatal level.
 */
#region

using System;
using Intuit.Spc.Foundations.Component.AuditLog;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Io;
using Intuit.Spc.Foundations.Portability.Security;
using Intuit.Spc.Foundations.Portability.Util;
using Intuit.Spc.Foundations.Primary.Logging;
using Intuit.Spc.Foundations.PrimarySpecific.Logging;


#endregion

namespace Intuit.Spc.Foundations.ComponentSpecific.AuditLog
{
    public class SpcfAuditLogDestination : ISpcfAuditLogDestination
    {
        /// <summary>
        /// Used both as the level passed to SpcfLogManagerImpl and, through ConvertLevel, as the
        /// logger priority in the generated XML. AuditLog logs at Fatal, so every entry meets this
        /// threshold.
        /// </summary>
        private static readonly SpcfLevel sMinAuditLogLevel = SpcfLevel.Fatal;
        private static readonly string sColumnLeftSeperator = "[";
        private static readonly string sColumnRightSeperator = "] ";
        /// <summary>
        /// One message covers every configuration failure, so the cause is only available through
        /// the inner exception.
        /// </summary>
        private static readonly string sMessage = "Configuration string is invalid, or cannot construct SpcfAuditLogDestination more than once";
        private static readonly string sFileSeparator = SpcfSystem.FileSeparator;
        private static readonly string tempDir = SpcfSystem.GetCommonDirectory(SpcfCommonDirectoryEnum.Temporary);
        /// <summary>
        /// Resolves to the temporary directory plus Intuit and SpcfAuditLogging, joined with the
        /// platform separator. The created directory's Path is what later paths are built on.
        /// </summary>
        private static readonly string sDirectory = SpcfDirectory.CreateDirectory(tempDir + sFileSeparator + "Intuit" + sFileSeparator + "SpcfAuditLogging").Path;
        private static readonly string sFileName = sDirectory + sFileSeparator + "DefaultAuditLogFile.log";
        /// <summary>
        /// Created during static initialization, so the file exists before any constructor runs,
        /// even when a caller supplies its own file or configuration.
        /// </summary>
        private static readonly SpcfFile sDefaultAuditLogFile = SpcfFile.CreateFile(sFileName);
        /// <summary>
        /// Create an audit log destination.
        /// </summary>
        public SpcfAuditLogDestination()
        {
            // Applies the configuration for the default audit file by running the string
            // constructor. The logging setup lives in SpcfLogManagerImpl, not in the instance.
            new SpcfAuditLogDestination(GetConfigStr(sDefaultAuditLogFile));
        }


        /// <summary>
        /// Create an audit log destination.
        /// </summary>
        /// <param name="logFile">The file to store log files.</param>
        public SpcfAuditLogDestination(SpcfFile logFile)
        {
            // Built outside the try, so a failure here, such as a null logFile reaching
            // logFile.Path, is not turned into SpcfAuditLogDestinationInitException.
            String configStr = GetConfigStr(logFile);
            try
            {
                // The configuration must be set before ValidateSecurityLogging runs, because
                // validation checks what was just installed.
                SpcfLogManagerImpl.SetSecurityLoggingConfiguration(configStr, sMinAuditLogLevel);
                SpcfLogManagerImpl.ValidateSecurityLogging();
            }
            catch (SpcfSecurityLoggingConfigurationException e)
            {
                throw new SpcfAuditLogDestinationInitException(sMessage, e);
            }
        }

        /// <summary>
        /// Create an audit log destination.
        /// </summary>
        /// <param name="configStr">The configuration string.</param>
        public SpcfAuditLogDestination(String configStr)
        {
            try
            {
                SpcfLogManagerImpl.SetSecurityLoggingConfiguration(configStr, sMinAuditLogLevel);
                SpcfLogManagerImpl.ValidateSecurityLogging();
            }
            catch (SpcfSecurityLoggingConfigurationException e)
            {
                throw new SpcfAuditLogDestinationInitException(sMessage, e);
            }
        }

        /// <seealso cref="ISpcfAuditLogDestination.AuditLog"/>
        public virtual void AuditLog(SpcfUniqueId entryID, SpcfPrincipal userID, SpcfCalendar time, String description)
        {
            SpcfLogger auditLogger = SpcfLogManager.GetLogger(SpcfAuditLogger.AuditLoggerName);
            // Layout is the entry id, a space, "[UserID: name] ", "[Time: time] " and then the
            // description. For example, user u1 gives "<id> [UserID: u1] [Time: <time>] text".
            // Time uses the calendar's string form.
            string normalLoggerMsg = entryID.StandardFormatString + " " + sColumnLeftSeperator 
                + "UserID: " + userID.Name + sColumnRightSeperator + sColumnLeftSeperator + "Time: " + time + sColumnRightSeperator
                + description;
            auditLogger.Fatal(normalLoggerMsg);
        }

        /// <summary>
        /// Get the configuration string of an audit log destination writing to the given file.
        /// </summary>
        /// <returns>The configuration string of the audit log destination.</returns>
        public static String GetConfigStr(SpcfFile logFile)
        {
            // Its text becomes the appender name in both the appender element and the logger's
            // appender-ref. Because the same builder is used in both places, the two names always
            // match.
            SpcfStringBuilder auditLoggerFileAppender = SpcfFactory.Instance.CreateStringBuilder("auditLoggerFileAppender");
            SpcfStringBuilder configStr = SpcfFactory.Instance.CreateStringBuilder();
            string presentEventFileAppender = logFile.Path;
            // update="Merge" tells log4net to merge this configuration into the existing one
            // rather than replace it.
            configStr.Append(@"<log4net update=""Merge"" debug=""false"">");
            configStr.Append(@"<appender name=""" + auditLoggerFileAppender + @""" " +
                         @"type=""Intuit.Spc.Foundations.PrimarySpecific.Logging.CustomAppender.SpcfBufferedRollingFileAppender"" >");
            configStr.Append(@"<param name=""File"" value=""" + presentEventFileAppender + @""" />");
            configStr.Append(@"<param name=""AppendToFile"" value=""true"" />");

            // With a 250KB cap and 4 backups, rolling by size keeps at most five files of about
            // 250KB each, roughly 1.25MB in total.
            configStr.Append(@"<param name=""MaximumFileSize"" value=""250KB"" />");

            // The last "backup" file is deleted
            configStr.Append(@"<param name=""MaxSizeRollBackups"" value=""4"" />");
            configStr.Append(@"<param name=""RollingStyle"" value=""Size"" />");

            // use the default layout pattern.   
            configStr.Append(@"<layout type=""log4net.Layout.PatternLayout"">");
            configStr.Append(@"</layout>");

            configStr.Append(@"</appender>");

            // additivity="false" keeps audit entries out of ancestor loggers' appenders, so they
            // reach only the audit file.
            configStr.Append(@"<logger name=""" + SpcfAuditLogger.AuditLoggerName + @""" additivity=""false"">");
            // ConvertLevel(Fatal) yields log4net's Fatal level, whose string form is written into
            // the priority attribute.
            configStr.Append(@"   <priority value =""" + ConvertLevel(sMinAuditLogLevel) + "\" />");
            configStr.Append(@"   <appender-ref ref=""" + auditLoggerFileAppender + @""" />");
            configStr.Append(@"</logger>");
            configStr.Append(@"</log4net>");
            return configStr.ToString();
        }

        /// <summary>
        /// Convert the SpcfLevel to Log4Net Level
        /// </summary>
        /// <param name="level">Level to be converted</param>
        /// <returns>Log4Net Level</returns>
        internal static log4net.Core.Level ConvertLevel(SpcfLevel level)
        {
            // A null level gives a null log4net level rather than an exception.
            if (level == null) return null;

            if (level == SpcfLevel.Off)
                return log4net.Core.Level.Off;
            if (level == SpcfLevel.Debug)
                return log4net.Core.Level.Debug;
            if (level == SpcfLevel.Error)
                return log4net.Core.Level.Error;
            if (level == SpcfLevel.Fatal)
                return log4net.Core.Level.Fatal;
            if (level == SpcfLevel.Info)
                return log4net.Core.Level.Info;
            if (level == SpcfLevel.Trace)
                return log4net.Core.Level.Trace;
            if (level == SpcfLevel.Warn)
                return log4net.Core.Level.Warn;
            if (level == SpcfLevel.All)
                return log4net.Core.Level.All;

            // Any SpcfLevel not matched above is rejected.
            throw new SpcfIllegalArgumentException();
        }
    }
}
