/*
 * Defines the closed set of error identifiers for the component layer. Each identifier is a shared
 * static instance of this class carrying a fixed integer code, which is passed to the
 * SpcfIdentifierEnum base. Because the constructor is private, no other code can add members, so
 * callers compare against these fields rather than create their own. Codes run from 1 to 31 with
 * no gaps and are grouped roughly by area: component lookup, application services, preferences,
 * and access control with audit logging.
 */
using System.Resources;

using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.Component
{
	/// <summary>
	/// Unique identifiers for errors
	/// </summary>
	public class SpcfComponentErrorEnum : SpcfIdentifierEnum
	{
		/// <summary>
		/// Private so that the static fields below stay the only instances; the id is handed
		/// unchanged to the base identifier type.
		/// </summary>
		private SpcfComponentErrorEnum( int id) : base( id)
		{
		}
		/// <summary>
		/// Codes 1 to 3 cover locating and creating components. A new member needs an id not
		/// already used here, since each integer in this list names one error.
		/// </summary>
		public static readonly SpcfComponentErrorEnum ComponentFactoryError = new SpcfComponentErrorEnum( 1);
		public static readonly SpcfComponentErrorEnum ComponentNotFound = new SpcfComponentErrorEnum( 2);
		public static readonly SpcfComponentErrorEnum ComponentTypeMismatch = new SpcfComponentErrorEnum( 3);
		public static readonly SpcfComponentErrorEnum AppContextError = new SpcfComponentErrorEnum( 4);
		public static readonly SpcfComponentErrorEnum AppEventManagerError = new SpcfComponentErrorEnum( 5);
		public static readonly SpcfComponentErrorEnum ManagedError = new SpcfComponentErrorEnum( 6);
		public static readonly SpcfComponentErrorEnum TransactionManagerError = new SpcfComponentErrorEnum( 7);
		public static readonly SpcfComponentErrorEnum ProxyError = new SpcfComponentErrorEnum( 8);
		public static readonly SpcfComponentErrorEnum RemoteProxyError = new SpcfComponentErrorEnum( 9);
		/// <summary>
		/// Codes 10 to 18 relate to the preferences subsystem, and code 31 further down extends the
		/// same area.
		/// </summary>
		public static readonly SpcfComponentErrorEnum PreferencesManagerError = new SpcfComponentErrorEnum( 10);
		public static readonly SpcfComponentErrorEnum InvalidPreferencesContext = new SpcfComponentErrorEnum( 11);
		public static readonly SpcfComponentErrorEnum PreferencesValidationFailure = new SpcfComponentErrorEnum( 12);
		public static readonly SpcfComponentErrorEnum PreferencesValueValidationFailure = new SpcfComponentErrorEnum( 13);
		public static readonly SpcfComponentErrorEnum PreferencesDataNotFound = new SpcfComponentErrorEnum( 14);
		public static readonly SpcfComponentErrorEnum BulkOperationsNotSupported = new SpcfComponentErrorEnum( 15);
		public static readonly SpcfComponentErrorEnum PreferencesInitializationError = new SpcfComponentErrorEnum( 16);
		public static readonly SpcfComponentErrorEnum PreferencesIOError = new SpcfComponentErrorEnum( 17);
		public static readonly SpcfComponentErrorEnum PreferencesTypeEnumError = new SpcfComponentErrorEnum( 18);
		/// <summary>
		/// Codes 19 to 30 concern authorization, access control lists, audit logging and permission
		/// retrieval.
		/// </summary>
		public static readonly SpcfComponentErrorEnum AccessManagementError = new SpcfComponentErrorEnum( 19);
		public static readonly SpcfComponentErrorEnum AuthorizationCheckError = new SpcfComponentErrorEnum( 20);
		public static readonly SpcfComponentErrorEnum AclCheckError = new SpcfComponentErrorEnum( 21);
		public static readonly SpcfComponentErrorEnum AclProviderError = new SpcfComponentErrorEnum( 22);
		public static readonly SpcfComponentErrorEnum AuthorizationManagerInitError = new SpcfComponentErrorEnum( 23);
		public static readonly SpcfComponentErrorEnum AclManagerInitError = new SpcfComponentErrorEnum( 24);
		public static readonly SpcfComponentErrorEnum AuthorizationFailedError = new SpcfComponentErrorEnum( 25);
		public static readonly SpcfComponentErrorEnum AclSetError = new SpcfComponentErrorEnum( 26);
		public static readonly SpcfComponentErrorEnum AclRemoveError = new SpcfComponentErrorEnum( 27);
		public static readonly SpcfComponentErrorEnum AuditLogInitError = new SpcfComponentErrorEnum( 28);
		public static readonly SpcfComponentErrorEnum AuditLogDestinationInitError = new SpcfComponentErrorEnum( 29);
		public static readonly SpcfComponentErrorEnum PermissionRetrievalError = new SpcfComponentErrorEnum( 30);
		public static readonly SpcfComponentErrorEnum PreferencesNotFoundError = new SpcfComponentErrorEnum( 31);
	}
}
