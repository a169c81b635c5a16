using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Component.Factory;

namespace Intuit.Spc.Foundations.Component.Preferences
{
	/// <summary> A static manager for <code>SpcfPreferences</code>. Handles the configuration
	/// of the preferences environment and supports the creation and/or retrieval of a user or
	/// realm's preferences object.
	/// </summary>
	public class SpcfPreferencesManager
	{
		#region Class Definition
		// --------------------------------------------
		// Class-level Constants & Member Variables
		// --------------------------------------------

		/// <summary> Internal synchronizing object. </summary>
		private static readonly System.Object SyncObject = System.String.Copy("SpcfPreferencesManager_SyncObject");

		/// <summary> The (globally static) persistence provider. </summary>
		private static SpcfPreferencesProvider sProvider = default(SpcfPreferencesProvider);

		// --------------------------------------------
		// Class-level Constructors
		// --------------------------------------------

		/// <summary> Default constructor. </summary>
		public SpcfPreferencesManager()
		{
		}
		#endregion
		#region Public Methods
		/// <summary> Gets the current logged-in user's preferences object of the requested type. </summary>
		///
		/// <param name="preferencesID"> the id of the preferences object to get
		///
		/// </param>
		/// <returns> the current logged-in user's preferences object
		///
		/// </returns>
		/// <throws>  SpcfPreferencesNotFoundException if the preferences do not exist </throws>
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws>  SpcfPreferencesInternalException </throws>
		/// <throws> SpcfPreferencesInitializationException </throws>
		public static SpcfPreferences GetUserPreferences(System.String preferencesID)
		{
			// User-level sets are the only ones that take a global identity; the context is told
			// to resolve it from the current logged-in identity, so the result depends on who is
			// signed in when the call runs.
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.UserPreferences);
			context.GlobalIdentityType = SpcfGlobalIdentityType.UseAmsCurrentGlobalIdentityId;
			return GetPreferencesByContext(preferencesID, context);
		}

		/// <summary> Gets the current logged-in realm's preferences object of the requested type. </summary>
		///
		/// <param name="preferencesID"> the id of the preferences object to get
		///
		/// </param>
		/// <returns> the current logged-in realm's preferences object.
		///
		/// </returns>
		/// <throws>  SpcfPreferencesNotFoundException if the preferences do not exist </throws>
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws> SpcfPreferencesInternalException </throws>
		/// <throws> SpcfPreferencesInitializationException </throws>
		public static SpcfPreferences GetRealmPreferences(System.String preferencesID)
		{
			// Realm-level sets get no global identity type; the realm is taken from the context as
			// built, which differs from the user path above.
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.RealmPreferences);
			return GetPreferencesByContext(preferencesID, context);
		}

		/// <summary> gets the current master preferences object</summary>
		///
		/// <param name="preferencesID"> the id of the current the master preferences object to get
		/// </param>
		/// <returns> the current master preferences object
		///
		/// </returns>
		/// <throws> SpcfPreferencesNotFoundException if the preferences do not exist </throws>
		/// <throws> SpcfPreferencesConnectivityException </throws>
		/// <throws> SpcfPreferencesSecurityException </throws>
		/// <throws> SpcfPreferencesInternalException </throws>
		/// <throws> SpcfPreferencesInitializationException </throws>
		public static SpcfPreferences GetCurrentMasterPreferences(System.String preferencesID)
		{
			// Master-level sets carry neither a realm nor a global identity in their type, so
			// every caller with the same id reaches the same stored set.
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.CurrentMasterPreferences);
			return GetPreferencesByContext(preferencesID, context);
		}

		/// <summary> gets the default master preferences object which exists at global level
		///
		/// </summary>
		/// <param name="preferencesID"> the id of the default master preferences object to get
		/// 
		/// </param>
		/// <returns> the default master preferences object which exists at global level
		///
		/// </returns>
		/// <throws>  SpcfPreferencesNotFoundException if the preferences do not exist </throws>
		/// <throws> SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws>  SpcfPreferencesInternalException </throws>
		/// <throws> SpcfPreferencesInitializationException </throws>
		public static SpcfPreferences GetDefaultMasterPreferences(System.String preferencesID)
		{
			// The default master type is registered with no index flags at all, so this is the one
			// global set for the given id.
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.DefaultMasterPreferences);
			return GetPreferencesByContext(preferencesID, context);
		}

		/// <summary> creates a new instance based on the provided preferences id and context and initialize it</summary>
		///
		/// <param name="preferencesID">the id of the object</param>
		/// <param name="context"> the preferences context the object should be created in.
		///
		/// </param>
		/// <returns> the new instance
		///
		/// </returns>
		/// <throws> SpcfPreferencesNotFoundException if the preferences do not exist </throws>
		/// <throws> SpcfPreferencesConnectivityException </throws>
		/// <throws> SpcfPreferencesSecurityException </throws>
		/// <throws> SpcfPreferencesInternalException </throws>
		/// <throws> SpcfPreferencesInitializationException </throws>
		private static SpcfPreferences GetPreferencesByContext(System.String preferencesID, SpcfPreferencesContext context)
		{
			// A fresh object is wired with context, provider and id before any persistence call;
			// Exists and Load rely on all three, so this order must be kept.
			SpcfPreferences prefs = new SpcfPreferences();
			prefs.Context = context;
			// Reading Provider throws SpcfPreferencesInitializationException when none has been
			// set, so every lookup fails early until the provider is configured.
			prefs.Provider = Provider;
			prefs.PreferencesId = preferencesID;
			// A missing set is an error here rather than a null result; callers that want to probe
			// first should use Exists.
			if (prefs.Exists())
				prefs.Load();
			else
				throw new SpcfPreferencesNotFoundException("Requested preference set does not exist.");
			return prefs;
		}

		/// <summary> Creates an instance of the named class for the provided preferences id and context
		/// and loads it.
		/// </summary>
		/// <param name="preferencesID">the id of the object</param>
		/// <param name="context">the preferences context of the object</param>
		/// <param name="library">treat this parameter as internal.</param>
		/// <param name="fullClassName">treat this parameter as internal.</param>
		/// <returns>the loaded instance</returns>
		/// <throws> SpcfPreferencesNotFoundException if the preferences do not exist </throws>
		private static SpcfPreferences GetPreferencesByContext(System.String preferencesID, SpcfPreferencesContext context, System.String library, System.String fullClassName)
		{
			// The instance is created by library and class name and then cast to SpcfPreferences
			// at each use, so the named class must derive from SpcfPreferences or an
			// InvalidCastException escapes unwrapped.
			System.Object prefs = SpcfClass.CreateInstanceFromName(library, fullClassName, true);
			((SpcfPreferences) prefs).Context = context;
			((SpcfPreferences) prefs).Provider = Provider;
			((SpcfPreferences) prefs).PreferencesId = preferencesID;
			// Same rule as the plain overload: Exists is checked before Load, and a missing set
			// throws instead of returning an empty object.
			if (((SpcfPreferences) prefs).Exists())
				((SpcfPreferences) prefs).Load();
			else
				throw new SpcfPreferencesNotFoundException("Requested preference set does not exist.");
			return (SpcfPreferences) prefs;
		}


		/// <summary> Gets the current logged-in user's preferences object of the requested type. </summary>
		///
		/// <param name="preferencesID"> the id of the preferences object to get </param>
		/// <param name="library">treat this parameter as internal.</param>
		/// <param name="fullClassName">treat this parameter as internal.</param>
		///
		/// <returns> the current logged-in user's preferences object
		///
		/// </returns>
		/// <throws>  SpcfPreferencesNotFoundException if the preferences do not exist </throws>
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws>  SpcfPreferencesInitializationException </throws>
		/// <throws>  SpcfPreferencesInternalException </throws>
		public static System.Object GetUserPreferences(System.String preferencesID, System.String library, System.String fullClassName)
		{
			// Same user context as the plain overload; only the concrete class of the returned
			// object differs.
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.UserPreferences);
			context.GlobalIdentityType = SpcfGlobalIdentityType.UseAmsCurrentGlobalIdentityId;
			// The return type is object, so callers must cast the result to the class they named.
			return GetPreferencesByContext(preferencesID, context, library, fullClassName);
		}

		/// <summary> Gets the current logged-in realm's preferences object of the requested type. </summary>
		///
		/// <param name="preferencesID"> the id of the preferences object to get </param>
		/// <param name="library">treat this parameter as internal.</param>
		/// <param name="fullClassName">treat this parameter as internal.</param>
		///
		/// <returns> the current logged-in realm's preferences object.
		///
		/// </returns>
		/// <throws>  SpcfPreferencesNotFoundException if the preferences do not exist </throws>
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws>  SpcfPreferencesInitializationException </throws>
		/// <throws>  SpcfPreferencesInternalException </throws>
		public static System.Object GetRealmPreferences(System.String preferencesID, System.String library, System.String fullClassName)
		{
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.RealmPreferences);
			return GetPreferencesByContext(preferencesID, context, library, fullClassName);
		}

		/// <summary> gets the current master preferences object</summary>
		///
		/// <param name="preferencesID"> the id of the current the master preferences object to get </param>
		/// <param name="library">treat this parameter as internal.</param>
		/// <param name="fullClassName">treat this parameter as internal.</param>
		/// <returns> the current master preferences object
		///
		/// </returns>
		/// <throws>  SpcfPreferencesNotFoundException if the preferences do not exist </throws>
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws>  SpcfPreferencesInitializationException </throws>
		/// <throws>  SpcfPreferencesInternalException </throws>
		public static System.Object GetCurrentMasterPreferences(System.String preferencesID, System.String library, System.String fullClassName)
		{
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.CurrentMasterPreferences);
			return GetPreferencesByContext(preferencesID, context, library, fullClassName);
		}

		/// <summary> Gets the default master preferences object which exists at global level </summary>
		///
		/// <param name="preferencesID"> the id of the default master preferences object to get </param>
		/// <param name="library">treat this parameter as internal.</param>
		/// <param name="fullClassName">treat this parameter as internal.</param>
		/// <returns> the default master preferences object which exists at global level
		///
		/// </returns>
		/// <throws>  SpcfPreferencesNotFoundException if the preferences do not exist </throws>
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws>  SpcfPreferencesInitializationException </throws>
		/// <throws>  SpcfPreferencesInternalException </throws>
		public static System.Object GetDefaultMasterPreferences(System.String preferencesID, System.String library, System.String fullClassName)
		{
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.DefaultMasterPreferences);
			return GetPreferencesByContext(preferencesID, context, library, fullClassName);
		}
		#region ExistanceMethods
		/// <summary>Determines if a preferences object exists.
		/// </summary>
		/// <param name="preferencesID"> the id of the preferences object to get</param>
		/// <param name="preferencesType">if the preferences are a user, realm or global type.
		/// </param>
		/// <returns>true if the preferences exist, false if they don't.
		/// </returns>
		public static bool Exists(System.String preferencesID, SpcfPreferencesTypeEnum preferencesType)
		{
			// Builds a throwaway object only to ask the provider; nothing is loaded or saved, and
			// the object is discarded after the check.
			SpcfPreferences prefs = new SpcfPreferences();
			SpcfPreferencesContext context = new SpcfPreferencesContext(preferencesType);
			prefs.Context = context;
			// Even an existence check needs a provider, so this throws when the provider has not
			// been set rather than returning false.
			prefs.Provider = Provider;
			prefs.PreferencesId = preferencesID;
			return prefs.Exists();
		}
		#endregion

		#region Creation Methods
		/// <summary> Creates a new preferences object owned by only the current user, for the
		/// current user's personal preferences.  Upon completion, this user's preferences exist in
		/// persistent memory.  To create one of a library or user-defined application-dependent sub-type,
		/// please use the overload taking a library and class name.
		/// </summary>
		///
		/// <param name="preferencesID"> the id of the preferences object to
		/// create </param>
		///
		/// <returns> the new preferences object </returns>
		///
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws>  SpcfPreferencesInitializationException </throws>
		/// <throws>  SpcfPreferencesInternalException </throws>
		public static SpcfPreferences CreateUserPreferences(System.String preferencesID)
		{
			// Creation uses the same context shape as GetUserPreferences so that a set saved here
			// can be found again by that call.
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.UserPreferences);
			context.GlobalIdentityType = SpcfGlobalIdentityType.UseAmsCurrentGlobalIdentityId;
			// The new set is persisted before it is returned; a save failure surfaces as an
			// exception and no object is handed back.
			SpcfPreferences prefs = CreatePreferencesByContext(preferencesID, context);
			return prefs;
		}

		/// <summary> Creates a new preferences object owned by the user's realm, for the
		/// user's realm preferences.  Upon completion, this realm's preferences exist
		/// in persistent memory.  To create one of a library or user-defined application-dependent sub-type,
		/// please use the overload taking a library and class name.
		/// </summary>
		///
		/// <param name="preferencesID"> the id of the preferences object to
		/// create </param>
		///
		/// <returns> the new preferences object </returns>
		///
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws>  SpcfPreferencesInitializationException </throws>
		/// <throws>  SpcfPreferencesInternalException </throws>
		public static SpcfPreferences CreateRealmPreferences(System.String preferencesID)
		{
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.RealmPreferences);
			SpcfPreferences prefs = CreatePreferencesByContext(preferencesID, context);
			return prefs;
		}

		/// <summary> Creates a new preferences object owned by master, for master's Current
		/// preferences.  Upon completion, Master Current preferences will exist in persistent memory.
		/// To create one of a library or user-defined application-dependent sub-type,
		/// please use the overload taking a library and class name.
		/// </summary>
		///
		/// <param name="preferencesID"> the id of the preferences object to create </param>
		///
		/// <returns> the new preferences object </returns>
		///
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws>  SpcfPreferencesInitializationException </throws>
		/// <throws>  SpcfPreferencesInternalException </throws>
		public static SpcfPreferences CreateCurrentMasterPreferences(System.String preferencesID)
		{
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.CurrentMasterPreferences);
			SpcfPreferences prefs = CreatePreferencesByContext(preferencesID, context);
			return prefs;
		}

		/// <summary> Creates a new preferences object owned by master, for master's Default
		/// preferences.  Upon completion, the Default master preferences will exist in persistent
		/// memory.  To create one of a library or user-defined application-dependent sub-type,
		/// please use the overload taking a library and class name.
		/// </summary>
		///
		/// <param name="preferencesID"> the id of the preferences object to create </param>
		///
		/// <returns> the new preferences object </returns>
		///
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws>  SpcfPreferencesInitializationException </throws>
		/// <throws>  SpcfPreferencesInternalException </throws>
		public static SpcfPreferences CreateDefaultMasterPreferences(System.String preferencesID)
		{
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.DefaultMasterPreferences);
			SpcfPreferences prefs = CreatePreferencesByContext(preferencesID, context);
			return prefs;
		}

		/// <summary> This method creates a preferences object for the given context and saves it
		/// to persistent memory.
		/// </summary>
		///
		/// <param name="preferencesID">the id of the preferences object to create</param>
		/// <param name="context"> the preferences context the object should be created in.
		/// </param>
		/// <returns> the newly persisted preferences in the given context
		///
		/// </returns>
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws> SpcfPreferencesSecurityException </throws>
		/// <throws> SpcfPreferencesInternalException </throws>
		/// <throws>  SpcfPreferencesInitializationException </throws>
		private static SpcfPreferences CreatePreferencesByContext(System.String preferencesID, SpcfPreferencesContext context)
		{
			// No existence check is made before saving, so what happens when a set with this id
			// already exists is left to Save and the provider.
			SpcfPreferences prefs = new SpcfPreferences();
			prefs.Context = context;
			prefs.Provider = Provider;
			prefs.PreferencesId = preferencesID;
			// Context, provider and id must all be set before Save, which writes the set under
			// them.
			prefs.Save();
			return prefs;
		}

		/// <summary> This method creates a preferences object of the named class for the given context
		/// and saves it to persistent memory.
		/// </summary>
		///
		/// <param name="preferencesID"> the id of the preferences object to create </param>
		/// <param name="context"> the preferences context the object should be created in. </param>
		/// <param name="library"> treat this parameter as internal. </param>
		/// <param name="fullClassName"> treat this parameter as internal.
		///
		/// </param>
		/// <returns> the newly persisted preferences in the given context
		///
		/// </returns>
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws>  SpcfPreferencesInternalException </throws>
		/// <throws>  SpcfPreferencesInitializationException </throws>
		private static SpcfPreferences CreatePreferencesByContext(System.String preferencesID, SpcfPreferencesContext context, System.String library, System.String fullClassName)
		{
			// The named class must derive from SpcfPreferences; otherwise the casts below throw
			// before anything is saved.
			System.Object prefs = SpcfClass.CreateInstanceFromName(library, fullClassName, true);
			((SpcfPreferences) prefs).Context = context;
			((SpcfPreferences) prefs).Provider = Provider;
			((SpcfPreferences) prefs).PreferencesId = preferencesID;
			((SpcfPreferences) prefs).Save();
			return (SpcfPreferences) prefs;
		}

		/// <summary> Creates a new preferences object owned by only the current user, for the current user's
		/// personal preferences.  Upon completion, the user's preferences exist in persistent memory.
		/// </summary>
		///
		/// <param name="preferencesID"> the id of the preferences object to create </param>
		/// <param name="library">treat this parameter as internal.
		/// </param>
		/// <param name="fullClassName">treat this parameter as internal.
		///
		/// </param>
		/// <returns> the new preferences object
		/// </returns>
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws>  SpcfPreferencesInitializationException </throws>
		/// <throws>  SpcfPreferencesInternalException </throws>
		public static System.Object CreateUserPreferences(System.String preferencesID, System.String library, System.String fullClassName)
		{
			// User context with identity resolved from the current login, matching the lookup
			// overload that takes a library and class name.
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.UserPreferences);
			context.GlobalIdentityType = SpcfGlobalIdentityType.UseAmsCurrentGlobalIdentityId;
			SpcfPreferences prefs = CreatePreferencesByContext(preferencesID, context, library, fullClassName);
			return prefs;
		}

		/// <summary> Creates a new preferences object owned by the user's realm, for the user's realm
		/// preferences.  Upon completion, the realm's preferences exist in persistent memory.
		/// </summary>
		///
		/// <param name="preferencesID"> the id of the preferences object to create </param>
		/// <param name="library">treat this parameter as internal.
		/// </param>
		/// <param name="fullClassName">treat this parameter as internal.
		/// 
		/// </param>
		/// <returns> the new preferences object
		/// </returns>
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws>  SpcfPreferencesInitializationException </throws>
		/// <throws>  SpcfPreferencesInternalException </throws>
		public static System.Object CreateRealmPreferences(System.String preferencesID, System.String library, System.String fullClassName)
		{
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.RealmPreferences);
			SpcfPreferences prefs = CreatePreferencesByContext(preferencesID, context, library, fullClassName);
			return prefs;
		}

		/// <summary> Creates a new preferences object owned by master, for master's Current
		/// preferences.  Upon completion, Master Current preferences will exist in persistent memory.
		/// </summary>
		///
		/// <param name="preferencesID"> the id of the preferences object to create </param>
		/// <param name="library">treat this parameter as internal.
		/// </param>
		/// <param name="fullClassName">treat this parameter as internal.
		/// 
		/// </param>
		/// <returns> the new preferences object
		/// </returns>
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws>  SpcfPreferencesInitializationException </throws>
		/// <throws>  SpcfPreferencesInternalException </throws>
		public static System.Object CreateCurrentMasterPreferences(System.String preferencesID, System.String library, System.String fullClassName)
		{
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.CurrentMasterPreferences);
			SpcfPreferences prefs = CreatePreferencesByContext(preferencesID, context, library, fullClassName);
			return prefs;
		}

		/// <summary> Creates a new preferences object owned by master, for master's Default preferences.
		/// Upon completion, Master Default preferences will exist in persistent memory.
		/// </summary>
		///
		/// <param name="preferencesID"> the id of the preferences object to create </param>
		/// <param name="library">treat this parameter as internal.
		/// </param>
		/// <param name="fullClassName">treat this parameter as internal.
		/// 
		/// </param>
		/// <returns> the new preferences object
		/// </returns>
		/// <throws>  SpcfPreferencesConnectivityException </throws>
		/// <throws>  SpcfPreferencesSecurityException </throws>
		/// <throws>  SpcfPreferencesInitializationException </throws>
		/// <throws>  SpcfPreferencesInternalException </throws>
		public static System.Object CreateDefaultMasterPreferences(System.String preferencesID, System.String library, System.String fullClassName)
		{
			SpcfPreferencesContext context = new SpcfPreferencesContext(SpcfPreferencesTypeEnum.DefaultMasterPreferences);
			SpcfPreferences prefs = CreatePreferencesByContext(preferencesID, context, library, fullClassName);
			return prefs;
		}
		#endregion
		
		/// <summary> Retrieves the preferences component registered under the given id from the
		/// component factory, assigns it the given context and id, and loads it from persistent
		/// memory if it exists there.
		/// </summary>
		/// <param name="preferencesID">the id of the preferences object to retrieve</param>
		/// <param name="context"> the preferences context of the object.
		///
		/// </param>
		/// <returns> the requested preferences in the given context
		/// </returns>
		/// <throws> SpcfPreferencesInitializationException if the component factory fails</throws>
		/// <throws> SpcfClassCastException if the component is not of the requested type</throws>
		public static T GetPreferences<T>(System.String preferencesID, SpcfPreferencesContext context) where T : SpcfPreferences
		{
			// Unlike the other lookups, this one asks the component factory for the object and
			// does not throw when nothing is stored yet.
			T prefs;
			prefs = null;
            // The id is used both as the component key and as the preferences id, so it must be
            // non-blank.
            SpcfParamValidator.CheckIsNotNullOrBlankString(preferencesID, "preferencesID");
			SpcfParamValidator.CheckIsNotNull(context, "context");
			// The context is validated before the factory is asked, so an ill-formed context fails
			// without creating a component.
			context.ValidateContext(false);
			try
			{
				// The factory decides the concrete class registered under this id; a wrong
				// registered type comes back as an InvalidCastException.
				prefs = SpcfComponentFactory.Instance.GetComponent<T>(preferencesID);
			}
			catch (SpcfComponentFactoryException componentFactoryException)
			{
				// Factory failures are rethrown as preferences initialization errors so callers
				// see one exception family.
				throw new SpcfPreferencesInitializationException(componentFactoryException);
			}
			catch (System.InvalidCastException ex)
			{
				throw new SpcfClassCastException(ex);
			}
            // Provider is not assigned here, so the component must already carry one from the
            // factory for Exists and Load to work.
            prefs.Context = context;
            prefs.PreferencesId = preferencesID;
			// When nothing is stored yet, the component is returned as the factory built it, with
			// context and id set but nothing loaded.
			if (prefs.Exists())
				prefs.Load();
			return prefs;
		}
		#endregion
		#region Public Properties
		/// <summary> Gets or sets the persistence provider used by the manager.
		/// It must be set before persistence activities can occur.
		///
		/// </summary>
		/// <returns> the provider for the class </returns>
		public static SpcfPreferencesProvider Provider
		{
			get
			{
				// Reads and writes share one lock so a reader never sees a half-published provider
				// reference.
				lock (SyncObject)
				{
					// An unset provider is reported as an initialization error, never as a null
					// return.
					if (sProvider == null)
						throw new SpcfPreferencesInitializationException("Provider not set in SpcfPreferencesManager.");
					return sProvider;
				}
			}

			set
			{
				// Null is rejected before locking, so the provider can be replaced but never
				// cleared once set.
				SpcfParamValidator.CheckIsNotNull(value, "provider");
				lock (SyncObject)
				{
					sProvider = value;
				}
			}
		}
		#endregion
	}	//ENDOF: class SpcfPreferencesManager
}	//ENDOF: namespace Intuit.Spc.Foundations.Component.Preferences
