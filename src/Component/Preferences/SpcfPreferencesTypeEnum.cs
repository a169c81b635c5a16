using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Primary.Serialization;

namespace Intuit.Spc.Foundations.Component.Preferences
{
	/// <summary> Data type-safe enumeration class.
	/// </summary>
	public class SpcfPreferencesTypeEnum
	{
		#region Class Definition
		// --------------------------------------------
		// Class-level Constants & Member Variables
		// --------------------------------------------

		/// <summary> A hash that maintains a map of currently registered type IDs to enumeration types. </summary>
		private static SpcfHashMap<int, SpcfPreferencesTypeEnum> sListOfTakenTypeIds = SpcfHashMap<object, object>.CreateInstance<int, SpcfPreferencesTypeEnum>();

		/// <summary> An internal object used for thread synchronization. </summary>
		private static string sSyncObject = string.Copy("SpcfPreferencesTypeEnum_SyncObject");

        /// <summary> Enumerated constant <code>DefaultMasterPreferences</code> represents the global-level
        /// preferences type.  Maps to db.type.id value 1.</summary>
		public static readonly SpcfPreferencesTypeEnum DefaultMasterPreferences = new SpcfPreferencesTypeEnum(1, "Default Master Preferences", false, false, false);

        /// <summary> Enumerated constant <code>CurrentMasterPreferences</code> represents the master-level
        /// preferences type.  Maps to db.type.id value 2.</summary>
		public static readonly SpcfPreferencesTypeEnum CurrentMasterPreferences = new SpcfPreferencesTypeEnum(2, "Current Master Preferences", false, false, false);

        /// <summary> Enumerated constant <code>RealmPreferences</code> represents the realm-level
        /// preferences type.  Maps to db.type.id value 3.</summary>
		public static readonly SpcfPreferencesTypeEnum RealmPreferences = new SpcfPreferencesTypeEnum(3, "Realm Preferences", false, false, true);

        /// <summary> Enumerated constant <code>UserPreferences</code> represents the user-level
        /// preferences type.  Maps to db.type.id value 4.</summary>
		public static readonly SpcfPreferencesTypeEnum UserPreferences = new SpcfPreferencesTypeEnum(4, "User Preferences", false, true, true);

		/// <summary> The type ID associated with the enumerated type. </summary>
		private int mPreferencesTypeId;

		/// <summary> The display name of the enumerated type. </summary>
		private System.String mPreferencesTypeName = "";

		/// <summary> Whether or not this preferences type is indexed on the template. </summary>
		private bool mIsIndexedOnTemplate;

		/// <summary> Whether or not this preferences type is indexed on the global identity id. </summary>
		private bool mIsIndexedOnGlobalIdentity;

		/// <summary> Whether or not this preferences type is indexed on the realm. </summary>
		private bool mIsIndexedOnRealm;

		// --------------------------------------------
		// Class-level Constructors
		// --------------------------------------------

		/// <summary> Constructor.
		///
		/// </summary>
		/// <param name="preferencesTypeId">     the type ID value for this enum
		/// </param>
		/// <param name="preferencesTypeName">   the display name for this enum
		/// </param>
		/// <param name="isIndexedOnTemplate">   whether or not this preferences type is indexed on the
		///                                  template
		/// </param>
		/// <param name="isIndexedOnGlobalIdentity"> whether or not this preferences type is indexed on the
		///                                      global identity ID
		/// </param>
		/// <param name="isIndexedOnRealm">      whether or not this preferences type is indexed on the
		///                                  realm
		///
		/// </param>
		/// <throws>  SpcfPreferencesTypeEnumException if the specified preferences type ID is already taken </throws>
		/// <throws>  SpcfIllegalArgumentException     if preferencesTypeName is null or blank </throws>
		protected SpcfPreferencesTypeEnum(int preferencesTypeId, System.String preferencesTypeName, bool isIndexedOnTemplate, bool isIndexedOnGlobalIdentity, bool isIndexedOnRealm)
		{
			//use standard param-validation:
			SpcfParamValidator.CheckIsNotNullOrBlankString(preferencesTypeName, "preferencesTypeName");

			// The registry is static and shared, so checking and adding under one lock keeps two
			// constructors from claiming the same id.
			lock (sSyncObject)
			{
				// Type ids must be unique across all instances, subclasses included; a second
				// registration of an id throws and leaves the first one in place.
				if (!sListOfTakenTypeIds.ContainsKey(preferencesTypeId))
				{
					mPreferencesTypeId = preferencesTypeId;
					mPreferencesTypeName = preferencesTypeName;
					mIsIndexedOnTemplate = isIndexedOnTemplate;
					mIsIndexedOnGlobalIdentity = isIndexedOnGlobalIdentity;
					mIsIndexedOnRealm = isIndexedOnRealm;
					// Registration happens inside the constructor, so every constructed instance,
					// including each static constant above, is findable by its id.
					sListOfTakenTypeIds.Add(preferencesTypeId, this);
				}
				else
					throw new SpcfPreferencesTypeEnumException("Preferences Type " + preferencesTypeName + " could not be created because preferences type ID '" + preferencesTypeId + "' was already taken by '" + sListOfTakenTypeIds.GetItem(preferencesTypeId).ToString() + "'.");
			}
		}
		#endregion
		#region Public Methods
		/// <summary> Retrieves an enumerated type from a given type ID.
		/// </summary>
		/// <param name="preferencesTypeId">the type ID value for this enum
		/// </param>
		/// <returns>  the {@link SpcfPreferencesTypeEnum preferences type} enumerated type with the requested
		/// preferences type ID, or null if none is registered
		/// 
		/// </returns>
		public static SpcfPreferencesTypeEnum GetPreferencesType(int preferencesTypeId)
		{
			lock (sSyncObject)
			{
				// An unknown id yields null rather than an exception, so callers must check the
				// result.
				if (sListOfTakenTypeIds.ContainsKey(preferencesTypeId))
					return sListOfTakenTypeIds.GetItem(preferencesTypeId);
			}
			return null;
		}

		/// <summary> Provides a string value for the enum type.</summary>
		///
		/// <returns> a string value for the enum type </returns>
		public override string ToString()
		{
			// Renders name with id, for example "Realm Preferences (ID=3)"; the duplicate-id error
			// message uses this form.
			return mPreferencesTypeName + " (ID=" + mPreferencesTypeId + ")";
		}
		#endregion
		#region Public Properties
		/// <summary> Retrieves the type ID for the enumerated type.
		///
		/// </summary>
		/// <returns>  the type ID for the enumerated type
		///
		/// </returns>
		public int Id
		{
			get { return mPreferencesTypeId; }
		}

		/// <summary> Retrieves the display name of the enumerated type.
		///
		/// </summary>
		///
		/// <returns>  the display name of the enumerated type
		///
		/// </returns>
		public string Name
		{
			get { return mPreferencesTypeName; }
		}

		/// <summary> Whether or not this preferences type is indexed on the template.
		///
		/// </summary>
		/// <returns>  true if this preferences type is indexed on the template
		///
		/// </returns>
		public bool IsIndexedOnTemplate
		{
			get { return mIsIndexedOnTemplate; }
		}

		/// <summary> Whether or not this preferences type is indexed on the global identity id.
		///
		/// </summary>
		/// <returns>  true if this preferences type is indexed on the global identity id
		///
		/// </returns>
		public bool IsIndexedOnGlobalIdentity
		{
			get { return mIsIndexedOnGlobalIdentity; }
		}

		/// <summary> Whether or not this preferences type is indexed on the realm.
		///
		/// </summary>
		/// <returns>  true if this preferences type is indexed on the realm
		///
		/// </returns>
		public bool IsIndexedOnRealm
		{
			get { return mIsIndexedOnRealm; }
		}
		#endregion
	}
}
