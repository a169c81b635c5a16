using System;
using Intuit.Spc.Foundations.ComponentSpecific.AuditLog;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Security;
using Intuit.Spc.Foundations.Portability.Util;

namespace Intuit.Spc.Foundations.Component.AuditLog
{
	/// <summary> 
	/// <see cref="SpcfAuditLogger"/> is an implementatoin of <see cref="ISpcfAuditLogger"/>.
	/// This is a singleton class.
	/// </br></br>
	/// The default implementatoin of Audit Log destination is SpcfAuditLogDestination.
	/// To get audit logging use the default implementation of audit log destiantion a configuration 
	/// file output_audit-file.config has to be pointed by spc.config
	/// <pre>
	///   Sample configuration section for AXIS-v2 (in spc.config)
	///   &lt;spc version="2.1.0"&gt;
	///       &lt;app&gt;
	///           &lt;!--
	///               ***Sample audit-file configuration section for AXIS
	///               Specify the output file location explicitly if needed, e.g. 
	///               1. Relative path:
	///               &lt;file path="foundations-audit-test-out.log" append="true" u16="false" /&gt;
	///               2. User home path(defined by Java property user.home), e.g. 
    ///               C:\Documents and Settings\sampleuser\foundations-audit-test-out.log
	///               &lt;file path="~/foundations-audit-test-out.log" append="true" u16="false" /&gt; 
	///               3. User temp path(defined by Java property java.io.tmpdir), e.g. 
    ///               C:\DOCUME~1\sampleuser\LOCALS~1\Temp
	///               &lt;file path="{user.temp}/foundations-audit-test-out.log" append="true" u16="false" /&gt; 
    ///           --&gt;
    ///           &lt;file path="foundations-audit-test-out.log" append="true" u16="false" /&gt;
	///           &lt;config-url&gt;classpath:output_audit-file.config&lt;/config-url&gt;
	///       &lt;/app&gt;
	///   &lt;/spc&gt;
	/// </pre>
	/// </br>
	/// if there is a change is needed in output_audit-file by the component using the 
	/// SpcfAudit log then it is better to point the output_audit-file.config 
	/// to a new file otherwise change in that default configuration will reflect in 
	/// all the component using SpcfAuditLog as the default configuration is leverage by all the 
	/// component for SpcAuditLog.
	/// 
	/// If still a alternate impelmentation of audit log destination is needed <see cref="SpcfAuditLogDestination"/> can 
	/// be extended and overriden. Below is the sample properties required to be a part of  
	/// component.resource.config  file for the configuring SpcfAuditLogDestination. 
	/// <pre>
	/// logger_name=auditLogger
	/// log4j.rootLogger = INFO, auditLogAppender
	/// log4j.logger.auditLogger = INFO, auditLogAppender
	/// log4j.additivity.auditLogger = false 
	/// log4j.appender.auditLogAppender=org.apache.log4j.FileAppender 
	/// log4j.appender.auditLogAppender.File=AuditLog.txt
	/// log4j.appender.auditLogAppender.layout=org.apache.log4j.PatternLayout
	/// log4j.appender.auditLogAppender.layout.ConversionPattern=%X{spcf13n_id}|%X{spcf13n_user}|%X{spcf13n_date}|%X{spcf13n_desc}\n" 
	/// 
	/// <em>Name of the appender used for logging should be same as the LoggerName <see cref="SpcfAuditLogDestination.LoggerName"/></em>
	/// </pre>
	/// A sample output is that will be written 
	/// <pre>
	/// {b5073cb5-32cd-35ee-8428-56d2b318d856}|sample_user|5/15/04 9:26 PM|This is a dummy_log 1.
	/// {02d89234-d925-320e-bf01-dd5387b694c5}|sample_user|5/15/04 9:26 PM|This is a dummy_log 2.
	/// {e15cb067-5128-3f1e-e34f-123fb4a16ce5}|sample_user|5/15/04 9:26 PM|This is a dummy_log 3.
	/// </pre>
	/// </summary>
	public class SpcfAuditLogger : ISpcfAuditLogger
	{

		private const string sAuditLoggerName = "auditLogger";

		private readonly static Object SyncObject = new Object();
		private volatile static SpcfAuditLogger sInstance = null;
		private volatile static ISpcfAuditLogDestination sDestination = null;


		/// <summary>
		/// Creates an instance of AuditLogger that uses the specified destination
		/// to log the audit messages.
		/// </summary>
		private SpcfAuditLogger(ISpcfAuditLogDestination ald)
		{
			// The constructor writes the static destination, so creating the singleton also fixes
			// where every AuditLog call writes.
			sDestination = ald;
		}

		/// <summary>
		/// This method can be called to inject "Logger Destination". 
		/// Logger Destination indicates "where to log the actual audit messages". 
		/// Logger Destination can be database, file system or some other studio component. 
		/// Internally we use log4net (Logging API) to log messages.
		/// 
		/// <pre>
		///  &lt;b&gt;Example:&lt;/b&gt;
		///	(a) If the Auditing service is required in File system it should be injected as follows
		///	AuditLogger.configure (new SpcfAuditLogDestination ("File")
		///  : Passing Filename or Directory that has enough permission to write to the log file is
		///  appended to the file.
		///	</pre>
		/// </summary>
		/// <param name="ald"></param>
		public static void Configure(ISpcfAuditLogDestination ald)
		{
			// Only the first call that finds no instance has an effect. Once Configure or Instance
			// has created the singleton, later destinations are ignored.
			if (sInstance == null)
			{
				lock (SyncObject)
				{
					if (sInstance == null)
					{
						sInstance = new SpcfAuditLogger(ald);
					}
				}
			}

		}


		/// <summary>
		/// Obtains an instance of this singleton class 
		/// that will use the singleton instance of the default destination
		/// <see cref="SpcfAuditLogDestination"/>.
		/// </summary> 
		/// <returns>
		/// An instance of SpcfAuditLogger.
		/// </returns>
		public static SpcfAuditLogger Instance
		{
			get
			{
				if (sInstance == null)
				{
					lock (SyncObject)
					{
						if (sInstance == null)
						{
							// When Configure was never called, the Destination property builds the
							// default destination. This happens while SyncObject is already held;
							// the lock is reentrant for the same thread.
							sInstance = new SpcfAuditLogger(Destination);
						}

						if (sInstance == null)
						{
							// This exits the process with code 1 if no instance could be assigned.
							SpcfSystem.Exit(1);
						}
					}
				}

				return sInstance;
			}
		}

		/// <summary>
		/// Logs an audit message to the currently configured audit log destination
		/// of this AuditLogger. If none was configured, it will use a default
		/// instance of the audit log destination <see cref="SpcfAuditLogDestination"/>
		/// </summary>
		/// <param name="description"></param>
		/// <returns></returns>
		public virtual SpcfUniqueId AuditLog(string description)
		{
			// The principal, time and id are captured before writing, so the returned id matches
			// the entry written. The principal may be null if none is current.
			SpcfPrincipal principal = SpcfPrincipal.Current;
			SpcfCalendar date = SpcfCalendar.Now;
			// A random id is generated for each call, so two identical descriptions still produce
			// separate entries.
			SpcfUniqueId id = SpcfUniqueId.GenerateRandomUniqueId();

			// This reads the static destination, not a per-instance one. Any exception from the
			// destination reaches the caller, and no id is returned.
			Destination.AuditLog(id, principal, date, description);

			return id;
		}


		/// <summary>
		/// Gets the currently configurued audit log destination. If none configured,
		/// it will create a default instance <see cref="SpcfAuditLogDestination"/>.
		/// </summary>
		private static ISpcfAuditLogDestination Destination
		{
			get
			{
				// Same double-checked pattern as Instance. The volatile field lets the unlocked
				// read see a fully assigned destination.
				if (sDestination == null)
				{
					lock (SyncObject)
					{
						if (sDestination == null)
						{
							CreateDefaultDestination();
						}
					}
				}

				return sDestination;
			}
		}

		private static void CreateDefaultDestination()
		{
			sDestination = new SpcfAuditLogDestination();
		}

		/// <summary>
		/// <em>For Internal Use Only.</em>
		/// <br/><br/>
		/// Gets the Audit Logger Name used by this component
		/// </summary>
		/// 
		public static string AuditLoggerName
		{
			// Matches the logger_name value the destination configuration expects.
			get { return sAuditLoggerName; }
		}

	}
}
