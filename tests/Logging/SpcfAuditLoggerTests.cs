/*
 * Tests the audit logger. Each entry written through the singleton becomes a line in a log file
 * that starts with the entry's unique id, the current principal's user id and a time, and ends
 * with the message. The constructor clears the logger's private static fields by reflection and
 * sets principal u1, and Dispose clears them again and removes the principal. LastLine reads a log
 * file's final line while the logger may still have it open.
 */
using System;
using System.IO;
using System.Reflection;
using Intuit.Spc.Foundations.Component.AuditLog;
using Intuit.Spc.Foundations.ComponentSpecific.AuditLog;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Io;
using Intuit.Spc.Foundations.Portability.Security;
using Intuit.Spc.Foundations.PrimarySpecific.Logging;
using Xunit;

namespace Intuit.Spc.Foundations.Tests.Logging
{
    public class SpcfAuditLoggerTests : IDisposable
    {
        public SpcfAuditLoggerTests()
        {
            ResetAuditLogger();
            TestSupport.SetPrincipal("u1", "r1");
        }

        public void Dispose()
        {
            ResetAuditLogger();
            SpcfPrincipal.Current = null;
        }

        /// <summary>
        /// The audit logger has no reset hook of its own: its singleton and destination, and the
        /// security logging configuration held in force, are cleared so that each test meets it unused.
        /// </summary>
        private static void ResetAuditLogger()
        {
            foreach (string field in new string[] { "sInstance", "sDestination" })
            {
                typeof(SpcfAuditLogger).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
            typeof(SpcfLogManagerImpl).GetField("sValidated", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }

        private static string LastLine(string path)
        {
            // Read-write and delete sharing lets this reader open the file while the logger's
            // writer still holds it.
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (StreamReader reader = new StreamReader(stream))
            {
                // Trailing line breaks are trimmed first so a final newline leaves no empty last
                // element. For example, "a\r\nb\r\n" becomes "a\r\nb", which splits to "a\r" and
                // "b".
                string[] lines = reader.ReadToEnd().TrimEnd('\n', '\r').Split('\n');
                // Splitting on '\n' alone leaves '\r' from CRLF endings, which is removed here.
                return lines[lines.Length - 1].TrimEnd('\r');
            }
        }

        [Fact]
        public void EntriesGoToTheDefaultAuditFile()
        {
            // Without Configure, entries go to the default file under the temp directory.
            SpcfUniqueId id = SpcfAuditLogger.Instance.AuditLog("Order 7 approved");

            string path = Path.Combine(Path.GetTempPath(), "Intuit", "SpcfAuditLogging", "DefaultAuditLogFile.log");
            string line = LastLine(path);
            // Expected shape: "<id> [UserID: u1 name] [Time: …] Order 7 approved".
            Assert.StartsWith(id.StandardFormatString + " [UserID: u1 name] [Time: ", line);
            Assert.EndsWith("] Order 7 approved", line);
            // The same message logged again gets a different id.
            Assert.NotEqual(id, SpcfAuditLogger.Instance.AuditLog("Order 7 approved"));
        }

        [Fact]
        public void ConfigureBeforeFirstUseSendsEntriesToThatFile()
        {
            // A fresh file name per run means the last line can only come from this test.
            string path = Path.Combine(Path.GetTempPath(), "spcf-audit-" + Guid.NewGuid().ToString("N") + ".log");
            // Configure is called before the first use of Instance.
            SpcfAuditLogger.Configure(new SpcfAuditLogDestination(SpcfFile.CreateFile(path)));

            SpcfUniqueId id = SpcfAuditLogger.Instance.AuditLog("Refund issued");

            Assert.StartsWith(id.StandardFormatString + " [UserID: u1 name]", LastLine(path));

            // A second destination is refused, and the entries stay in the first file.
            string second = path + ".second";
            // Once the logger is in use, configuring another destination is refused.
            Assert.Throws<SpcfAuditLogDestinationInitException>(() => SpcfAuditLogger.Configure(new SpcfAuditLogDestination(SpcfFile.CreateFile(second))));
            SpcfAuditLogger.Instance.AuditLog("Refund reversed");
            Assert.EndsWith("] Refund reversed", LastLine(path));
            // The refused destination never created its file.
            Assert.False(File.Exists(second));
        }

        [Fact]
        public void ConfigurationThatLog4netCannotUseIsRefused()
        {
            // A string that is not XML is refused, and so is a log4net element holding only a
            // logger set to OFF with no appender.
            Assert.Throws<SpcfAuditLogDestinationInitException>(() => new SpcfAuditLogDestination("not a configuration"));
            Assert.Throws<SpcfAuditLogDestinationInitException>(() => new SpcfAuditLogDestination("<log4net update=\"Merge\"><logger name=\"quiet\"><level value=\"OFF\"/></logger></log4net>"));
        }
    }
}
