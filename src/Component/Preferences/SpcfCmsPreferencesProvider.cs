/*
 * Stores preferences entries and version ids in two configuration modules, using one static cache
 * that all provider instances share. Each Do method takes the same lock, reads or changes the
 * cache, and then writes the whole affected module back. The cache loads each module the first
 * time it is used. It keeps preferences in two parallel maps keyed by preferences id, then context
 * key, then entry key: one holds the serialized strings that get persisted and the other holds
 * deserialized lists that are filled on demand. In storage, each entry becomes a configuration key
 * made of three escaped segments joined by ";".
 */
using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Net;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Primary.Config;
using Intuit.Spc.Foundations.Primary.Config.Util;

namespace Intuit.Spc.Foundations.Component.Preferences
{
	/// <summary> Provides an implementation of the <see cref="SpcfPreferencesProvider"/> that 
	/// stores the <see cref="SpcfPreferences"/> based data in a configurable architecturally compliant storage using
	/// the <see cref="SpcfConfiguration"/> module.
	/// 
	/// <para>
	/// Users may wish to modify the properties of the underlying configuration
	/// </para>
	/// </summary>

	public class SpcfCmsPreferencesProvider : SpcfPreferencesProvider
	{
		/// <summary>
		/// String.Copy gives a new string instance rather than the interned literal, so other code
		/// that locks on the same literal text does not share this monitor.
		/// </summary>
		private static readonly Object SyncObject = String.Copy("SpcfCmsPreferencesProvider_SyncObject");
		
		//IDs for DataModule definitions
		public const String SpcfCmsPreferencesObjectDataModuleId = "SpcfCmsPreferencesObjectDataModuleId"; 
		/// <summary>
		/// The object data module holds every preferences entry. The version data module maps each
		/// preferences id to its version id.
		/// </summary>
		public const String SpcfCmsPreferencesVersionDataModuleId = "SpcfCmsPreferencesVersionDataModuleId";

		/// <summary>
		/// Returned by ProviderId for every instance.
		/// </summary>
		public const String DefaultId = "SpcfCmsPreferencesProvider";

		//cached info
		private static volatile SpcfCmsDataCache sCmsDataCache = null;

		/// <summary>Default Constructor</summary>
		public SpcfCmsPreferencesProvider()
        {
			// Double-checked lazy creation. The volatile field lets the unlocked first check see a
			// fully built cache. Later constructors reuse the one cache, so every instance works
			// on the same data.
			if (sCmsDataCache == null)
			{
				lock (SyncObject)
				{
					if (sCmsDataCache == null)
					{
						sCmsDataCache = new SpcfCmsDataCache();
					}
				}
			}
		}

		public override bool SupportsBulkOperations
		{
			// Always false, so no bulk operations are advertised.
			get { return false; }
		}

		public override String ProviderId
		{
            get { return DefaultId; }
		}

		protected override void DoCopy(String preferencesId, SpcfPreferencesContext sourceContext,
			SpcfPreferencesContext targetContext, bool overwrite)
		{
			lock(SyncObject)
			{
				// Copying a context onto itself would change nothing, so the method returns before
				// touching storage.
				if (sourceContext.Equals(targetContext))
				{
					return;
				}
				// DoExists locks SyncObject again on the same thread, which Monitor allows. An
				// existing target is kept unless overwrite is set.
				if(!overwrite && DoExists(preferencesId, targetContext))
				{
					return;
				}
				// If the source is missing, GetEntries throws
				// SpcfPreferencesDataNotFoundException. The exception propagates and nothing is
				// written. The map it returns is already a clone, and SetEntries clones it again
				// before caching it.
				SpcfMap<String, SpcfList<Object>> sourceData = sCmsDataCache.GetEntries(preferencesId, sourceContext);
				sCmsDataCache.SetEntries(preferencesId, targetContext, sourceData);
				// Rewrites the entire preferences module, not only the target context.
				sCmsDataCache.SavePreferencesData();
			}
		}

		protected override void DoDelete(String preferencesId, SpcfPreferencesContext context)
		{
			lock(SyncObject)
			{
				// Removes only this context. An unknown id or context is ignored, and the module
				// is still saved.
				sCmsDataCache.Delete(preferencesId, context);
				sCmsDataCache.SavePreferencesData();
			}
		}

		protected override void DoDelete(String preferencesId)
		{
			lock(SyncObject)
			{
				// Removes every context of the id. The preferences module is saved before the
				// version entry is removed, so if that save throws, the version data stays
				// unchanged.
				sCmsDataCache.Delete(preferencesId);
				sCmsDataCache.SavePreferencesData();
				sCmsDataCache.DeleteVersion(preferencesId);
				sCmsDataCache.SaveVersionData();
			}
		}

		protected override bool DoExists(String preferencesId, SpcfPreferencesContext context)
		{
			lock(SyncObject)
			{
				// Answers from memory. Persisted strings count as existing without being
				// deserialized.
				return sCmsDataCache.Exists(preferencesId, context);
			}
		}

		protected override SpcfList<Object> DoGetEntry(String preferencesId, SpcfPreferencesContext context, String key)
		{
			lock(SyncObject)
			{
				// Throws SpcfPreferencesDataNotFoundException when the id/context pair has no data
				// at all. The check below covers a missing key inside existing data.
				SpcfMap<String, SpcfList<Object>> entries = sCmsDataCache.GetEntries(preferencesId, context);
				if(!entries.ContainsKey(key))
				{
					throw new SpcfPreferencesDataNotFoundException("Key was not found.");
				}
				// The list comes from a cloned map, so changing it does not alter the cache,
				// although its elements are the same object references.
				return entries.GetItem(key);
			}
		}

		protected override void DoSetEntry(String preferencesId, SpcfPreferencesContext context, 
			String key, SpcfList<Object> vals, bool serialize)
		{
			lock(SyncObject)
			{
				// Read-modify-write. A missing id/context is not an error here: the not-found
				// exception is swallowed and the entry starts a new empty map.
				SpcfMap<String, SpcfList<Object>> entries = null;
				try
				{
					entries = sCmsDataCache.GetEntries(preferencesId, context);
				}
				catch(SpcfPreferencesDataNotFoundException) {}
				if(entries == null)
				{
					entries = SpcfHashMap<Object, Object>.CreateInstance<String, SpcfList<Object>>();
				}
				entries.Add(key, vals);
				// Stores the whole map for the context, with the new key included, and then saves
				// the full module.
				sCmsDataCache.SetEntries(preferencesId, context, entries);
				sCmsDataCache.SavePreferencesData();
			}
		}

		protected override SpcfPreferencesEntries DoGetEntries(String preferencesId, SpcfPreferencesContext context)
		{
            // Built outside the lock because it does not touch the shared cache. It is passed as
            // an empty map alongside the entries.
            SpcfMap<String, bool> emptyFlags = SpcfHashMap<Object, Object>.CreateInstance<String, bool>();
			lock(SyncObject)
			{
                // Throws SpcfPreferencesDataNotFoundException if nothing is stored for the id and
                // context.
                return new SpcfPreferencesEntries(sCmsDataCache.GetEntries(preferencesId, context), emptyFlags);
			}
		}
                                                                            
		protected override void DoSetEntries(String preferencesId,
			SpcfPreferencesContext context, SpcfPreferencesEntries entries)
		{
			lock(SyncObject)
			{
                // Replaces the context with entries.Entries. SetEntries keeps a clone of it in
                // memory and a serialized copy for storage.
                sCmsDataCache.SetEntries(preferencesId, context, entries.Entries);
				sCmsDataCache.SavePreferencesData();
			}
		}

		protected override String DoGetVersionId(String preferencesId)
		{
			lock(SyncObject)
			{
				// Returns null when no version id has been set for the id.
				return sCmsDataCache.GetVersionId(preferencesId);
			}
		}

		protected override void DoSetVersionId(String preferencesId, String versionId)
		{
			lock(SyncObject)
			{
				// SetVersionId changes only memory, so the version module must be saved here for
				// the change to persist.
				sCmsDataCache.SetVersionId(preferencesId, versionId);
				sCmsDataCache.SaveVersionData();
			}
		}

		/// <summary>
		/// Clears the preferences maps and their loaded flag, so the next access reloads from
		/// configuration. Version data stays as loaded.
		/// </summary>
		internal static void TestOnlyResetInstance()
		{
			lock(SyncObject)
			{
				if(sCmsDataCache != null)
				{
					sCmsDataCache.Refresh();
				}
			}
		}

        /// <summary>
        /// Shallow copy: the map and each list are new, but the values are shared references. A
        /// null list stays null under its key, and null input yields an empty map.
        /// </summary>
        internal static SpcfMap<String, SpcfList<Object>> CloneEntries(SpcfMap<String, SpcfList<Object>> entries)
		{
            SpcfMap<String, SpcfList<Object>> newEntries = SpcfHashMap<Object, Object>.CreateInstance<String, SpcfList<Object>>();
			if(entries != null)
			{
				foreach(String key in entries.KeyList)
				{
                    SpcfList<Object> curEntryVals = entries.GetItem(key);
                    SpcfList<Object> newEntryVals = null;
					if(curEntryVals != null)
					{
						// Each copied list is created for elements of type Object.
						newEntryVals = SpcfArrayList<Object>.CreateInstance<Object>(SpcfClass.CreateInstance(typeof(Object)));
						foreach(Object val in curEntryVals)
						{
							newEntryVals.Add(val);
						}
					}
					newEntries.Add(key, newEntryVals);
				}
			}
			return newEntries;
		}
    

        /// <summary>
        /// This class maintains cached data that is synced with physical persistence.
        /// </summary>
        private class SpcfCmsDataCache
        {
            //cached indicators
		    private bool mArePreferencesDataLoaded;
		    /// <summary>
		    /// Each flag is set only after its module has loaded successfully, so a failed load is
		    /// retried on the next call. Refresh resets only the preferences flag.
		    /// </summary>
		    private bool mAreVersionDataLoaded;

            //cached preferences object and string data
            private SpcfMap<String, SpcfMap<String, SpcfMap<String, SpcfList<Object>>>> mObjectData =
                SpcfHashMap<Object, Object>.CreateInstance<String, SpcfMap<String, SpcfMap<String, SpcfList<Object>>>>();
            /// <summary>
            /// Serialized strings in the exact shape that SavePreferencesData writes. mObjectData
            /// has the same key levels but holds deserialized lists, and it only gains a context
            /// when that context is read or set.
            /// </summary>
            private SpcfMap<String, SpcfMap<String, SpcfMap<String, String>>> mPersistedData =
                SpcfHashMap<Object, Object>.CreateInstance<String, SpcfMap<String, SpcfMap<String, String>>>();
            /// <summary>
            /// Maps preferences id to version id. It is replaced wholesale by the module's entries
            /// on load.
            /// </summary>
            private SpcfMap<String, Object> mVersionData = SpcfHashMap<Object, Object>.CreateInstance<String, Object>();

            /// <summary>Default Constructor</summary>
            public SpcfCmsDataCache()
            {
            }

            /// <summary>Forces a refresh of the underlying data</summary>
            public virtual void Refresh()
            {
                // The next preferences call reloads from the configuration manager.
                mArePreferencesDataLoaded = false;
                mObjectData.Clear();
                mPersistedData.Clear();
            }

            /// <summary>Loads the version data from the persisted data module</summary>
            private void LoadVersionData()
            {
                try
                {
                    // Returns early once loaded, so repeated calls make no further configuration
                    // reads.
                    if (mAreVersionDataLoaded)
                    {
                        //noop
                        return;
                    }
                    //get and store the config
                    mVersionData =
                        ((ISpcfImmutableConfiguration)SpcfConfigurationManager.Instance.GetConfiguration(
                        SpcfCmsPreferencesVersionDataModuleId)).ConfigurationEntries;
                }
                catch (SpcfConfigModuleException e)
                {
                    // Configuration failures reach callers as SpcfPreferencesIOException.
                    throw new SpcfPreferencesIOException(e);
                }
                mAreVersionDataLoaded = true;
            }

            /// <summary>Saves the version data</summary>
            public virtual void SaveVersionData()
            {
                try
                {
                    // A fresh configuration holding every version entry replaces the stored
                    // module.
                    SpcfInMemoryConfiguration newConfig = new SpcfInMemoryConfiguration();
                    foreach (String key in mVersionData.KeyList)
                    {
                        newConfig.SetEntry(key, mVersionData.GetItem(key));
                    }
                    SpcfConfigurationManager.Instance.StoreConfiguration(
                        SpcfCmsPreferencesVersionDataModuleId, newConfig);
                }
                catch (SpcfConfigModuleException e)
                {
                    throw new SpcfPreferencesIOException(e);
                }
            }

            /// <summary>Loads the preferences data from the persisted data module</summary>
            private void LoadPreferencesData()
            {
                try
                {
                    // The load runs only once until Refresh clears the flag.
                    if (mArePreferencesDataLoaded)
                    {
                        //noop
                        return;
                    }
                    //get the configuration
                    ISpcfConfiguration prefsConfig =
                        SpcfConfigurationManager.Instance.GetConfiguration(
                            SpcfCmsPreferencesObjectDataModuleId);
                    //process the node to create a normalized map
                    SpcfMap<String, Object> allEntries = ((ISpcfImmutableConfiguration)prefsConfig).ConfigurationEntries;
                    SpcfMap<String, SpcfMap<String, SpcfMap<String, String>>> normalizedEntries =
                        SpcfHashMap<Object, Object>.CreateInstance<String, SpcfMap<String, SpcfMap<String, String>>>();
                    foreach (String key in allEntries.KeyList )
                    {
                        // Each segment was escaped on save, so a ";" inside an id is encoded and
                        // the split yields exactly three parts. Any other count aborts the load,
                        // this exception is not caught below, and the loaded flag stays false.
                        String[] keyElements = SpcfStringUtil.Split(key, ";");
                        if (keyElements.Length != 3)
                        {
                            throw new SpcfPreferencesIOException("Configuration entries are not in correct format.");
                        }
                        String cachePreferencesId = UnescapeText(keyElements[0]);
                        String cacheContextKey = UnescapeText(keyElements[1]);
                        String entryKey = UnescapeText(keyElements[2]);
                        if (!normalizedEntries.ContainsKey(cachePreferencesId))
                        {
                            normalizedEntries.Add(cachePreferencesId, SpcfHashMap<Object, Object>.CreateInstance<String, SpcfMap<String, String>>());
                        }
                        if (!normalizedEntries.GetItem(cachePreferencesId).ContainsKey(cacheContextKey))
                        {
                            normalizedEntries.GetItem(cachePreferencesId).Add(cacheContextKey,
                                SpcfHashMap<Object, Object>.CreateInstance<String, String>());
                        }
                        // Values are unescaped here and deserialized only later, when GetEntries
                        // first reads the context.
                        normalizedEntries.GetItem(cachePreferencesId).GetItem(cacheContextKey).Add(entryKey,
                            UnescapeText((String)allEntries.GetItem(key)));
                    }
                    // Clears deserialized objects so none built from older data survive. The
                    // persisted map is then swapped for the newly parsed one.
                    mObjectData.Clear();
                    mPersistedData.Clear();
                    mPersistedData = normalizedEntries;
                    //we are done loading
                    mArePreferencesDataLoaded = true;
                }
                catch (SpcfConfigModuleException e)
                {
                    throw new SpcfPreferencesIOException(e);
                }
            }

            /// <summary>Stores the preferences data to the persisted layer store</summary>
            public virtual void SavePreferencesData()
            {
                try
                {
                    SpcfInMemoryConfiguration newConfig = new SpcfInMemoryConfiguration();
                    foreach (String cachePreferencesId in mPersistedData.KeyList )
                    {
                        SpcfMap<String, SpcfMap<String, String>> subNodeVal = mPersistedData.GetItem(cachePreferencesId);
                        foreach (String cacheContextKey in subNodeVal.KeyList )
                        {
                            SpcfMap<String, String> subSubNodeVal = subNodeVal.GetItem(cacheContextKey);
                            foreach (String entryKey in subSubNodeVal.KeyList )
                            {
                                // The context key, already escaped field by field, is escaped
                                // again. For example, id "prefs", context key "P=1,I=x" and entry
                                // "color" become "prefs;P%3D1%2CI%3Dx;color", and loading decodes
                                // each segment once to get the originals back.
                                String newKey = EscapeText(cachePreferencesId) + ";" + EscapeText(cacheContextKey) + ";"
                                    + EscapeText(entryKey);
                                // The serialized value is escaped too, and LoadPreferencesData
                                // decodes it.
                                newConfig.SetString(newKey, EscapeText(subSubNodeVal.GetItem(entryKey)));
                            }
                        }
                    }
                    SpcfConfigurationManager.Instance.StoreConfiguration(
                        SpcfCmsPreferencesObjectDataModuleId, newConfig);
                }
                catch (SpcfConfigModuleException e)
                {
                    throw new SpcfPreferencesIOException(e);
                }
            }

            /// <summary>Gets the version id for the specified preferences id</summary>
            public virtual String GetVersionId(String preferencesId)
            {
                try
                {
                    // Throws SpcfPreferencesIOException if the module cannot be read. A missing id
                    // surfaces as SpcfConfigEntryMissingException and becomes null.
                    LoadVersionData();
                    return (String)mVersionData.GetItem(preferencesId);
                }
                catch (SpcfConfigEntryMissingException)
                {
                    return null;
                }
            }

            /// <summary>Sets the version id for the specified preferencesId</summary>
            public virtual void SetVersionId(String preferencesId, String versionId)
            {
                LoadVersionData();
                // Changes memory only, and the caller saves it.
                mVersionData.Add(preferencesId, versionId);
            }

            /// <summary>Gets the preferences object for the specified preferencesId, and context</summary>
            public virtual SpcfMap<String, SpcfList<Object>> GetEntries(String preferencesId, SpcfPreferencesContext context)
            {
                // Looks first in the deserialized cache, then deserializes and caches the
                // persisted strings. Otherwise it throws not-found. Each successful path returns a
                // clone, so callers cannot change cached data.
                LoadPreferencesData();
                String contextKey = GenerateContextKey(context);
                if (mObjectData.ContainsKey(preferencesId) &&
                    mObjectData.GetItem(preferencesId).ContainsKey(contextKey) )
                {
                    //clone and return objects
                    return SpcfCmsPreferencesProvider.CloneEntries(mObjectData.GetItem(preferencesId).GetItem(contextKey));
                }
                else if (mPersistedData.ContainsKey(preferencesId) &&
                    mPersistedData.GetItem(preferencesId).ContainsKey(contextKey))
                {
                    //read the object
                    SpcfMap<String, String> entries = mPersistedData.GetItem(preferencesId).GetItem(contextKey);
                    SpcfMap<String, SpcfList<Object>> cachedObjects = SpcfHashMap<Object, Object>.CreateInstance<String, SpcfList<Object>>();
                    foreach (String entriesKey in entries.KeyList )
                    {
                        SpcfList<Object> entriesVals = SpcfPreferencesProvider.Deserialize(entries.GetItem(entriesKey));
                        cachedObjects.Add(entriesKey, entriesVals);
                    }
                    //cache it for future reads, if section doesn't exist create it
                    if (!mObjectData.ContainsKey(preferencesId))
                    {
                        mObjectData.Add(preferencesId, SpcfHashMap<Object, Object>.CreateInstance<String, SpcfMap<String, SpcfList<Object>>>());
                    }
                    // This branch is reached only when the first check failed, so the context is
                    // always absent here and the new objects are cached.
                    if (!mObjectData.GetItem(preferencesId).ContainsKey(contextKey))
                    {
                        mObjectData.GetItem(preferencesId).Add(contextKey, cachedObjects);
                    }
                    return SpcfCmsPreferencesProvider.CloneEntries(cachedObjects);
                    }
                else
                {
                    throw new SpcfPreferencesDataNotFoundException("Preferences information does not exist.");
                }
            }

            /// <summary>Sets the preferences object for the specified preferencesId, and context</summary>
            public virtual void SetEntries(String preferencesId, SpcfPreferencesContext context, SpcfMap<String, SpcfList<Object>> entries)
            {
                // Updates both views. The in-memory copy is a clone, and a new string map is built
                // for the context. Nothing is persisted until SavePreferencesData.
                LoadPreferencesData();
                String contextKey = GenerateContextKey(context);
                if (!mObjectData.ContainsKey(preferencesId))
                {
                    mObjectData.Add(preferencesId, SpcfHashMap<Object, Object>.CreateInstance<String, SpcfMap<String, SpcfList<Object>>>());
                }
                mObjectData.GetItem(preferencesId).Add(contextKey, SpcfCmsPreferencesProvider.CloneEntries(entries));
                if (!mPersistedData.ContainsKey(preferencesId))
                {
                    mPersistedData.Add(preferencesId, SpcfHashMap<Object, Object>.CreateInstance<String, SpcfMap<String, String>>());
                }
                SpcfMap<String, String> persisterData = SpcfHashMap<Object, Object>.CreateInstance<String, String>();
                mPersistedData.GetItem(preferencesId).Add(contextKey, persisterData);
                foreach (String entriesKey in entries.KeyList )
                {
                    // Uses the base provider's Serialize, the counterpart of the Deserialize used
                    // when reading.
                    persisterData.Add(entriesKey, SpcfPreferencesProvider.Serialize(entries.GetItem(entriesKey)));
}
                }

            /// <summary>Deletes the preferences object for the specified preferencesId, and context</summary>
            public virtual void Delete(String preferencesId, SpcfPreferencesContext context)
            {
                // Removes the context from both maps. Missing ids are ignored.
                LoadPreferencesData();
                String contextKey = GenerateContextKey(context);
                if (mObjectData.ContainsKey(preferencesId))
                {
                    mObjectData.GetItem(preferencesId).Remove(contextKey);
                }
                if (mPersistedData.ContainsKey(preferencesId))
                {
                    mPersistedData.GetItem(preferencesId).Remove(contextKey);
                }
            }

            /// <summary>Deletes the preferences object for the specified preferences id</summary>
            public virtual void Delete(String preferencesId)
            {
                // Removes every context of the id from both maps. Nothing is written until the
                // caller saves.
                LoadPreferencesData();
                if (mObjectData.ContainsKey(preferencesId))
                {
                    mObjectData.Remove(preferencesId);
                }
                if (mPersistedData.ContainsKey(preferencesId))
                {
                    mPersistedData.Remove(preferencesId);
                }
            }

            /// <summary>Deletes the version information for the specified preferences id</summary>
            public virtual void DeleteVersion(String preferencesId)
            {
                // Removes the id from memory only. SaveVersionData persists the removal.
                LoadVersionData();
                if (mVersionData.ContainsKey(preferencesId))
                {
                    mVersionData.Remove(preferencesId);
                }
            }

            /// <summary>Determines if preferences exist for the specified preferences id and context</summary>
            public virtual bool Exists(String preferencesId, SpcfPreferencesContext context)
            {
                // Data counts as existing if either map has the context, even before any
                // deserialization.
                LoadPreferencesData();
                String contextKey = GenerateContextKey(context);
                if (mObjectData.ContainsKey(preferencesId) &&
                    mObjectData.GetItem(preferencesId).ContainsKey(contextKey))
                {
                    return true;
                }
                else if (mPersistedData.ContainsKey(preferencesId) &&
                    mPersistedData.GetItem(preferencesId).ContainsKey(contextKey))
                {
                    return true;
                }
                return false;
            }

            /// <summary>Generates the context key</summary>
            private String GenerateContextKey(SpcfPreferencesContext context)
            {
                // Example: a type with id 2, indexed only on realm, with realm "r1" and item
                // "x.y", gives "P=2,R=r1,I=x%2Ey". Each field is escaped, so "," or "=" inside a
                // value cannot make two contexts share a key. A null field becomes an empty value.
                SpcfPreferencesTypeEnum contextType = context.PreferencesType;
                SpcfStringBuilder sb = SpcfStringBuilder.CreateInstance();
                sb.Append("P=");
                sb.Append(EscapeText("" + contextType.Id));
                if (contextType.IsIndexedOnTemplate)
                {
                    sb.Append(",T=");
                    sb.Append(EscapeText(context.TemplateId));
                }
                if (contextType.IsIndexedOnGlobalIdentity)
                {
                    sb.Append(",G=");
                    sb.Append(EscapeText(context.GlobalIdentityId));
                }
                if (contextType.IsIndexedOnRealm)
                {
                    sb.Append(",R=");
                    sb.Append(EscapeText(context.RealmId));
                }
                sb.Append(",I=");
                sb.Append(EscapeText(context.ItemId));
                return sb.ToString();
            }

            /// <summary>Escapes the text so that it may be used as a key in a preferences</summary>
            /// <param name="o">the object to escape</param>
            /// <returns>an encoded version of the string</returns>
            private String EscapeText(Object o)
            {
                // A null input escapes to an empty string, so a null field and an empty one give
                // the same key.
                String unescapedText = "";
                if (o == null)
                {
                    return unescapedText;
                }
                unescapedText = o.ToString();
                // URL encoding turns ";", "," and "=" into percent codes. The next line also
                // rewrites periods as %2E, so "a.b" becomes "a%2Eb".
                unescapedText = SpcfUrlEncoder.Encode(unescapedText);
                unescapedText = SpcfStringUtil.GetReplaceAll(unescapedText, "\\.", "%2E");
                return unescapedText;
            }

            /// <summary>Unescapes text</summary>
            /// <param name="text">the text to unescape</param>
            private String UnescapeText(String text)
            {
                // Null decodes to an empty string. Any other text is URL-decoded, which reverses
                // EscapeText, including %2E.
                if (text == null)
                {
                    return "";
                }
                return SpcfUrlDecoder.Decode(text);
            }
        }
    }
}
