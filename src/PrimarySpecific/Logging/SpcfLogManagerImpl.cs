using System;
using System.Collections.Generic;
using System.Xml;
using Intuit.Spc.Foundations.ComponentSpecific.AuditLog;
using Intuit.Spc.Foundations.Primary.Logging;
using log4net.Config;
using log4net.Core;
using log4net.Repository.Hierarchy;

namespace Intuit.Spc.Foundations.PrimarySpecific.Logging
{
    /// <summary>
    /// Applies log4net configuration for security logging, such as the audit log, and checks that
    /// it can log.
    /// </summary>
    public static class SpcfLogManagerImpl
    {
        private static readonly object SyncObject = new object();
        private static List<string> sConfiguredLoggers = new List<string>();
        private static Level sMinLevel = Level.All;
        private static bool sValidated = false;

        /// <summary>
        /// Applies the log4net XML to the library's repository, unless a configuration has already
        /// passed <see cref="ValidateSecurityLogging"/>.
        /// </summary>
        /// <param name="xml">The log4net configuration.</param>
        /// <param name="minLevel">The level that <see cref="ValidateSecurityLogging"/> requires a logger to log at.</param>
        /// <exception cref="SpcfSecurityLoggingConfigurationException">If the XML does not parse, or a
        /// validated configuration is already in force.</exception>
        public static void SetSecurityLoggingConfiguration(string xml, SpcfLevel minLevel)
        {
            XmlDocument document = new XmlDocument();
            try
            {
                document.LoadXml(xml);
            }
            catch (Exception e)
            {
                throw new SpcfSecurityLoggingConfigurationException("Security logging configuration is not valid XML: " + e.Message, e);
            }
            List<string> loggers = new List<string>();
            foreach (XmlNode node in document.DocumentElement.ChildNodes)
            {
                if (node.Name == "logger")
                {
                    loggers.Add(((XmlElement)node).GetAttribute("name"));
                }
                else if (node.Name == "root")
                {
                    loggers.Add(null);
                }
            }
            lock (SyncObject)
            {
                if (sValidated)
                {
                    throw new SpcfSecurityLoggingConfigurationException("Security logging is already configured.");
                }
                XmlConfigurator.Configure(SpcfLogManager.Repository, document.DocumentElement);
                sConfiguredLoggers = loggers;
                sMinLevel = SpcfAuditLogDestination.ConvertLevel(minLevel);
            }
        }

        /// <summary>
        /// Checks that the configuration set last left a logger that logs at the minimum level to
        /// an appender; once one has, it stays in force.
        /// </summary>
        /// <exception cref="SpcfSecurityLoggingConfigurationException">If no such logger is left.</exception>
        public static void ValidateSecurityLogging()
        {
            lock (SyncObject)
            {
                Hierarchy hierarchy = (Hierarchy)SpcfLogManager.Repository;
                foreach (string name in sConfiguredLoggers)
                {
                    Logger logger = name == null ? hierarchy.Root : (Logger)hierarchy.GetLogger(name);
                    if (logger.IsEnabledFor(sMinLevel) && logger.Appenders.Count > 0)
                    {
                        sValidated = true;
                        return;
                    }
                }
            }
            throw new SpcfSecurityLoggingConfigurationException("Security logging configuration enables no logger with an appender at level " + sMinLevel + ".");
        }
    }
}
