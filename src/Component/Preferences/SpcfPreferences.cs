using System;

using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;

namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// A base class that may be extended to provide specialized methods to initialize and retrieve preferences
    /// </summary>
    public class SpcfPreferences
    {
        /// <summary>
        /// Get the default preferences ID for this preferences subclass
        /// </summary>
        public virtual string DefaultPreferencesID
        {
            get
            {
                return DefaultId;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary> 
        public SpcfPreferences()
        {
        }

        /// <summary>
        /// Determine whether an instance exists in the backing store for the current combination of preferences ID and context
        /// </summary>
        /// <returns>true if an instance exists in the backing store for the current combination of preferences ID and context, false otherwise.</returns>
        /// <exception cref="SpcfPreferencesManagerException" />
        public virtual bool Exists()
        {
            // The ID falls back to DefaultPreferencesID when none was set, so this check fails
            // only if a subclass returns null from that property.
            SpcfParamValidator.CheckIsNotNull(this.PreferencesId, "PreferencesID");
            SpcfParamValidator.CheckIsNotNull(mProvider, "Provider");
            SpcfParamValidator.CheckIsNotNull(mContext, "Context");

            // Wildcards are rejected here, so an existence check always names one concrete
            // template, item and identity.
            mContext.ValidateContext(false);
            return mProvider.Exists(this.PreferencesId, mContext);
        }

		/// <summary>
		/// Delete the instance if one exists for the current combination of preferences ID and context
		/// </summary>
		/// <exception cref="SpcfPreferencesManagerException" />
		public virtual void Delete()
		{
			SpcfParamValidator.CheckIsNotNull(this.PreferencesId, "PreferencesID");
			SpcfParamValidator.CheckIsNotNull(mProvider, "Provider");
			SpcfParamValidator.CheckIsNotNull(mContext, "Context");

			// Delete is the only operation that passes true, so a wildcard context may remove many
			// stored instances at once.
			mContext.ValidateContext(true);
			DoDelete();
		}

        /// <summary>
        /// Load preferences from a backing store using the specified provider
        /// </summary>
        /// <param name="provider"> The provider to use when loading preferences </param>
        /// <param name="context"> The context to use when loading preferences </param>
        /// <exception cref="SpcfPreferencesManagerException" />
        public virtual void Load(SpcfPreferencesProvider provider, SpcfPreferencesContext context)
        {
            SpcfParamValidator.CheckIsNotNull(this.PreferencesId, "PreferencesID");

            // The property setters reject null, so a null provider or context throws before any
            // state is read, but a provider set here stays set even if context validation below
            // fails.
            this.Provider = provider;
            this.Context = context;

            // Validation runs after the new context is stored, so a context that fails validation
            // is still left in place on this object.
            mContext.ValidateContext(false);
            // DoLoad replaces the value and serialization maps with the provider's maps;
            // validators registered earlier are kept.
            DoLoad();
        }

        /// <summary>
        /// Load preferences from a previously configured backing store using the specified context
        /// </summary>
        /// <param name="context"> The context to use when loading preferences </param>
        /// <exception cref="SpcfPreferencesManagerException" />
        public virtual void Load(SpcfPreferencesContext context)
        {
            SpcfParamValidator.CheckIsNotNull(this.PreferencesId, "PreferencesID");
            SpcfParamValidator.CheckIsNotNull(mProvider, "Provider");

            // The context is replaced before validation, so a rejected context still overwrites
            // the previous one.
            this.Context = context;

            mContext.ValidateContext(false);
            DoLoad();
        }

        /// <summary>
        /// Load preferences from a previously configured backing store using the previously specified context
        /// </summary>
        /// <exception cref="SpcfPreferencesManagerException" />
        public virtual void Load()
        {
            SpcfParamValidator.CheckIsNotNull(this.PreferencesId, "PreferencesID");
            SpcfParamValidator.CheckIsNotNull(mProvider, "Provider");
            SpcfParamValidator.CheckIsNotNull(mContext, "Context");

            mContext.ValidateContext(false);
            DoLoad();
        }

        /// <summary>
        /// Save preferences to a previously configured backing store using the previously specified context
        /// </summary>
        /// <exception cref="SpcfPreferencesManagerException" />
        public virtual void Save()
        {
            SpcfParamValidator.CheckIsNotNull(this.PreferencesId, "PreferencesID");
            SpcfParamValidator.CheckIsNotNull(mProvider, "Provider");
            SpcfParamValidator.CheckIsNotNull(mContext, "Context");

            mContext.ValidateContext(false);
            DoSave();
        }

        /// <summary>
        /// Save preferences to a backing store using the previously configured provider
        /// </summary>
        /// <param name="context"> The context to use when saving preferences </param>
        /// <exception cref="SpcfPreferencesManagerException" />
        public virtual void SaveAs(SpcfPreferencesContext context)
        {
            SpcfParamValidator.CheckIsNotNull(this.PreferencesId, "PreferencesID");
            SpcfParamValidator.CheckIsNotNull(mProvider, "Provider");
            SpcfParamValidator.CheckIsNotNull(context, "Context");

            // The new context is validated before it is swapped in, so a bad argument leaves the
            // current context untouched.
            context.ValidateContext(false);

            // The previous context is kept so it can be restored if the save fails.
            SpcfPreferencesContext ctx = mContext;

            // The new context stays in place after a successful save, so later Save and Load calls
            // use it.
            this.Context = context;

            try
            {
                DoSave();
            }
            catch (Exception e)
            {
                // On failure the previous context is restored before rethrowing, so a failed
                // SaveAs does not change the target of later calls.
                this.Context = ctx;

                // Preferences exceptions are rethrown unchanged; any other exception is wrapped as
                // an IO exception.
                if (e is SpcfPreferencesManagerException)
                    throw;

                throw new SpcfPreferencesIOException(e);
            }
        }

        /// <summary>
        /// Get a backing list of value validators for the specified entry key.
        /// </summary>
        /// <param name="key"> A Key whose associated value validator list is to be retrieved </param>
        /// <returns>A live backing list of value validators for the specified entry key or null if the passed key does not exist in this object.</returns>
        public virtual SpcfList<ISpcfPreferencesValueValidator> GetValueValidatorList(string key)
        {
            SpcfParamValidator.CheckIsNotNullOrBlankString(key, "key");
            return mValueValidators.GetItem(key);
        }

        /// <summary>
        /// Run current validation tests and return whether all tests passed.
        /// </summary>
        /// <returns>true if the object passed all validator tests false if one or more tests failed and the excetions have not been caught.</returns>
        public virtual bool IsValid()
        {
            // Passing true stops at the first failure, so this never runs more validators than it
            // needs to find one failure.
            return Validate(true).Size == 0;
        }

        /// <summary>
        /// Run current validation tests.
        /// </summary>
        /// <returns>a list of exceptions returned by all validation test that did not pass or an empty list if all the tests passed. The non-static 
        /// version of this method may not be called by any constructors or static initializers for classes derived from this base class. If the not-static
        /// version is not overridden in the implementing subclass, this version class returns a list containing a 
        /// a SpcfPreferencesException for every validation test failed. Any ClassCastExceptions or NullPointerExceptions thrown while running 
        /// the test are not caught by this method and are allowed to propogate up.</returns>
        public virtual SpcfList<SpcfPreferencesManagerException> Validate()
        {
            return Validate(false);
        }

        /// <summary>
        /// Add a new key to the set of key-value pairs.
        /// This method is used to extend preferences in subclasses. Subclasses may extend an existing preferences object by 
        /// calling this and the accessor and mutator methods for key-value item lists. 
        /// </summary>
        /// <param name="key"> The new key, must not be null or blank and must not be in the existing keySet. </param>
        /// <exception cref="SpcfInvalidArgumentException" />
        public virtual void AddKey(string key)
        {
            SpcfParamValidator.CheckIsNotNullOrBlankString(key, "key");
            // Adding a key that already exists replaces its values, its value validators and its
            // serialization flag with fresh empty ones.
            mValues.Add(key, SpcfArrayList<object>.CreateInstance<object>(SpcfClass.CreateInstance(typeof(object))));
            mValueValidators.Add(key, SpcfArrayList<object>.CreateInstance<ISpcfPreferencesValueValidator>());
            mSerializationMap.Add(key, true);
        }

        /// <summary>
        /// Remove the specified key and associated values from the set.
        /// </summary>
        /// <param name="key"> a key whose associated pair should be removed. </param>
        /// <exception cref="SpcfInvalidArgumentException">an error occur accessing the specified key </exception>
        public virtual void RemoveKey(string key)
        {
            SpcfParamValidator.CheckIsNotNullOrBlankString(key, "key");

            // Removing a key that is absent is passed straight to the maps; all three maps are
            // kept in step for the key.
            mValues.Remove(key);
            mValueValidators.Remove(key);
            mSerializationMap.Remove(key);
        }

        /// <summary>
        /// Add an item to the specified key's value list. If the key does not exist, add it to the list of key-value pairs. 
        /// </summary>
        /// <param name="key"> The identifier of the item to be added to the pair </param>
        /// <param name="val"> The item to be added to the list identified by the passed key </param>
        /// <exception cref="SpcfInvalidArgumentException" />
        public virtual void Add(string key, object val)
        {
            SpcfParamValidator.CheckIsNotNullOrBlankString(key, "key");

            // The value is appended to the key's list, which keeps its value validators; only a
            // key without a list gets a new one and an empty validator list.
            SpcfList<object> valueList = mValues.GetItem(key);
            if (valueList == null)
            {
                valueList = SpcfArrayList<object>.CreateInstance<object>(SpcfClass.CreateInstance(typeof(object)));
                mValues.Add(key, valueList);
                mValueValidators.Add(key, SpcfArrayList<object>.CreateInstance<ISpcfPreferencesValueValidator>());
            }
            valueList.Add(val);
            mSerializationMap.Add(key, true);
        }

        /// <summary>
        /// Add a list of objects to the specified key's value list. If the key does not exist, add it to the list of key-value pairs. 
        /// </summary>
        /// <param name="key"> The key of the value list </param>
        /// <param name="valueList"> The list of items to be added to the list identified by the passed key </param>
        /// <exception cref="SpcfInvalidArgumentException" />
        public virtual void Add(string key, SpcfList<object> valueList)
        {
            SpcfParamValidator.CheckIsNotNullOrBlankString(key, "key");
            SpcfParamValidator.CheckIsNotNull(valueList, "valueList");

            // For a key that has a list, the items are appended to it one by one, as the single
            // value overload does. Otherwise the caller's list is stored directly, so later
            // changes to that list change these preferences.
            if (mValues.GetItem(key) != null)
            {
                int size = valueList.Size;
                for (int i = 0; i < size; i++)
                {
                    Add(key, valueList.GetItem(i));
                }
                return;
            }
            mValues.Add(key, valueList);
            mValueValidators.Add(key, SpcfArrayList<object>.CreateInstance<ISpcfPreferencesValueValidator>());
            mSerializationMap.Add(key, true);
        }

        /// <summary>
        /// Add a string value to the specified key's value list. If the key does not exist, add it to the list of key-value pairs. 
        /// </summary>
        /// <param name="key"> The identifier of the item to be added to the pair. </param>
        /// <param name="val"> The item to be added to the list identified by the passed key. </param>
        /// <exception cref="SpcfInvalidArgumentException" />
        public virtual void Add(string key, string val)
        {
            // Unlike the object overload, this one rejects null and blank values.
            SpcfParamValidator.CheckIsNotNullOrBlankString(val, "val");
            Add(key, val as object);
            // This runs after the object overload has set the flag to true, so string values end
            // up marked false.
            mSerializationMap.Add(key, false);
        }

        /// <summary>
        /// Get the list of values associated with the passed key 
        /// </summary>
        /// <param name="key"> A key whose associated value list should be returned. </param>
        /// <returns> A live backing list of values for the specified key or null if the key does not have a value list. </returns>
        /// <exception cref="SpcfInvalidArgumentException" />
        public virtual SpcfList<object> GetValueList(string key)
        {
            SpcfParamValidator.CheckIsNotNullOrBlankString(key, "key");
            return mValues.GetItem(key);
        }

        /// <summary>
        /// Get the first value of a key-value pair assuming there is only one value in the pair's value list. Return null if the pair does not exist or the backing list is empty
        /// </summary>
        /// <param name="key"> A key in questoin. </param>
        /// <returns> The first item of the specified key's value list if exists, null if one of the follwoing is the case:
        ///   the key-value pair does not exist, the key-value pair has not values or the value list is empty. </returns>
        /// <exception cref="SpcfInvalidArgumentException" />
        public virtual object GetValueObject(string key)
        {
            // GetValueList rejects a null or blank key before the lookup.
            SpcfList<object> valueList = GetValueList(key);
            if (valueList == null)
            {
                return null;
            }
            if (valueList.Size == 0)
            {
                return null;
            }

            return valueList.GetItem(0);
        }

        /// <summary>
        /// Get the first value of a key-value pair assuming there is only one value in the pair's value list. Return null if 
        /// the pair does exist or the backing list is empty
        /// </summary>
        /// <param name="key"> A key in questoin </param>
        /// <returns> The first item of the specified key's value list if exists, null if one of the follwoing is the case:
        ///   the key-value pair does not exist, the key-value pair has not values or the value list is empty. </returns>
        /// <exception cref="SpcfInvalidArgumentException" />
        public virtual string GetValueString(string key)
        {
            Object val = GetValueObject(key);
            if (val == null)
            {
                return null;
            }

            // Only an exact string type passes; any other type throws rather than being converted.
            if (val.GetType() != typeof(string))
            {
                throw new SpcfClassCastException("Returned object is not of type String");
            }

            return (string)val;
        }

        /// <summary>
        /// Update the value list for a previously added key. This method does not allow a key-value pair to be created 
        /// or the value list to be replaced by a new instance
        /// </summary>
        /// <param name="key"> The key in question </param>
        /// <param name="val"> The item assigned to the value list as its only item. </param>
        /// <exception cref="SpcfInvalidArgumentException"/>
        /// <exception cref="SpcfPreferencesDataNotFoundException"/>
        public virtual void SetValue(string key, object val)
        {
            // The key is not checked for null or blank here; GetValueList below checks it.
            if (!mValues.ContainsKey(key))
            {
                throw new SpcfPreferencesDataNotFoundException("Attempt to update an item for which the passed key does not exist.");
            }

            SpcfList<object> valueList = GetValueList(key);
            // A key present with a null list throws here instead of being given a new list.
            if (valueList == null)
            {
                throw new SpcfNullPointerException();
            }

            // The existing list instance is cleared and reused, so callers holding it from
            // GetValueList see the new value.
            valueList.Clear();
            valueList.Add(val);
            mSerializationMap.Add(key, true);
        }

        /// <summary>
        /// Update the specified key's value list. This method does not allow a key-value pair to be created.
        /// </summary>
        /// <param name="key"> The key in question </param>
        /// <param name="valueList"> The new value list to be assigned to the specified key pair . </param>
        /// <exception cref="SpcfInvalidArgumentException" />
        /// <exception cref="SpcfPreferencesDataNotFoundException" />
        public virtual void SetValue(string key, SpcfList<object> valueList)
        {
            SpcfParamValidator.CheckIsNotNull(valueList, "valueList");
            if (!mValues.ContainsKey(key))
            {
                throw new SpcfPreferencesDataNotFoundException("Attempt to update an item for which the passed key does not exist.");
            }

            // Unlike the single-value overload, this stores the given list itself and resets the
            // key's value validators to an empty list.
            mValues.Add(key, valueList);
            mValueValidators.Add(key, SpcfArrayList<object>.CreateInstance<ISpcfPreferencesValueValidator>());
            mSerializationMap.Add(key, true);
        }

        /// <summary>
        /// Update the value string for a previously added key. This method does not allow a key-value pair to be created 
        /// or the value list to be replaced by a new instance.
        /// </summary>
        /// <param name="key"> The key in question </param>
        /// <param name="val"> The item assigned to the value list as its only item. </param>
        /// <exception cref="SpcfInvalidArgumentException" />
        /// <exception cref="SpcfPreferencesDataNotFoundException" />
        public virtual void SetValueString(string key, string val)
        {
            SpcfParamValidator.CheckIsNotNullOrBlankString(key, "key");
            SpcfParamValidator.CheckIsNotNull(val, "val");
            if (!mValues.ContainsKey(key))
            {
                throw new SpcfPreferencesDataNotFoundException("Attempt to update an item for which the passed key does not exist.");
            }

            // A fresh list replaces the old one, so references obtained earlier from GetValueList
            // no longer see changes, and the key's value validators are reset.
            SpcfList<object> valueList = SpcfFactory.Instance.CreateArrayList<object>();
            valueList.Add(val);
            mValues.Add(key, valueList);
            mValueValidators.Add(key, SpcfArrayList<object>.CreateInstance<ISpcfPreferencesValueValidator>());
            // String values are marked false in the serialization map, matching Add(string,
            // string).
            mSerializationMap.Add(key, false);
        }

        /// <summary>
        /// Run current validation tests.
        /// </summary>
        /// <param name="stopOnFirstFailure"> A flag indicating whether to return after first failure is encountered. </param>
        /// <returns> a list of exceptions returned by any validation tests that did not pass or an empty list if all the tests passed. </returns>
        public virtual SpcfList<SpcfPreferencesManagerException> Validate(bool stopOnFirstFailure)
        {
            SpcfArrayList<SpcfPreferencesManagerException> result = SpcfFactory.Instance.CreateArrayList<SpcfPreferencesManagerException>();

            if (result == null)
            {
                throw new SpcfNullPointerException("Error creating new instance of SpcfArrayList of SpcfPreferencesManagerException");
            }

            // Value validators run first for every value of every key; object validators run only
            // after all value checks.
            foreach (String key in mValues.KeyList)
            {
                SpcfList<object> valueList = mValues.GetItem(key);
                if (valueList != null)
                {
                    foreach (Object val in valueList)
                    {
                        // Value validators are looked up per key, so keys loaded from a provider
                        // without validators are not checked.
                        SpcfList<ISpcfPreferencesValueValidator> valueValidatorList = mValueValidators.GetItem(key);
                        if (valueValidatorList != null)
                        {
                            foreach (ISpcfPreferencesValueValidator validator in valueValidatorList)
                            {
                                // Null entries in a validator list are skipped instead of being
                                // treated as failures.
                                if (validator != null && !validator.IsValid(val))
                                {
                                    SpcfPreferencesValueValidationException pvve = new SpcfPreferencesValueValidationException(
                                        "Preferences value validator rejected current value of a preferences field.");

                                    pvve.Preferences = this;
                                    pvve.PreferencesValueValidator = validator;
                                    pvve.Key = key;
                                    pvve.Val = val;

                                    result.Add(pvve);
                                    // With stopOnFirstFailure the list holds exactly one
                                    // exception; otherwise it holds one per failing validator and
                                    // value pair.
                                    if (stopOnFirstFailure)
                                    {
                                        return result;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Object validators receive the whole preferences object, so they can check rules
            // across keys.
            foreach (ISpcfPreferencesValidator validator in mValidators)
            {
                if (validator != null && !validator.IsValid(this))
                {
                    SpcfPreferencesValidationException pve = new SpcfPreferencesValidationException(
                        "Preferences validator rejected current state of preferences object.");

                    pve.Preferences = this;
                    pve.PreferencesValidator = validator;

                    result.Add(pve);
                    if (stopOnFirstFailure)
                    {
                        return result;
                    }
                }
            }

            return result;
        }

        protected virtual void DoLoad()
        {
            // The current PreferencesId and Context select the stored instance; the public Load
            // methods check both first.
            SpcfPreferencesEntries entries = Provider.GetEntries(this.PreferencesId, this.Context);
            if (entries == null)
            {
                // A null result is reported as missing data, and the current values are left
                // unchanged.
                throw new SpcfPreferencesDataNotFoundException("Provider returned a null map of entries.");
            }

            // The provider's maps are adopted directly, not copied.
            mValues = entries.Entries;
            mSerializationMap = entries.SerializationMap;
        }

        protected virtual void DoSave()
        {
            // The live maps are passed without copying, so the provider sees the current values
            // and flags.
            SpcfPreferencesEntries entries = new SpcfPreferencesEntries(mValues, mSerializationMap);
            Provider.SetEntries(this.PreferencesId, this.Context, entries);
        }

        /// <summary>
        /// The provider delete runs first; if it throws, the in-memory state is kept.
        /// </summary>
        protected virtual void DoDelete()
        {
            // Delete from provider
            mProvider.Delete(this.PreferencesId, this.Context);

            // Clear map of entries
            mValues.Clear();

            // Clear list of validators 
            mValidators.Clear();

            // Clear map of value validators 
            mValueValidators.Clear();

            // Clear map of serializable
            mSerializationMap.Clear();
        }

        public virtual String PreferencesId
        {
            get
            {
                // A set ID is never null or blank, so null here means unset and the subclass
                // default applies.
                if (mPreferencesId == null)
                    return DefaultPreferencesID;

                return mPreferencesId;
            }

            set
            {
                SpcfParamValidator.CheckIsNotNullOrBlankString(value, "preferencesID");
                mPreferencesId = value;
            }
        }

        public virtual String VersionId
        {
            get
            {
                return null;
            }
        }

        public virtual SpcfPreferencesProvider Provider
        {
            get
            {
                return mProvider;
            }

            set
            {
                SpcfParamValidator.CheckIsNotNull(value, "provider");
                mProvider = value;
            }
        }

        public virtual SpcfPreferencesContext Context
        {
            get
            {
                return mContext;
            }

            set
            {
                SpcfParamValidator.CheckIsNotNull(value, "context");
                mContext = value;
            }
        }

        public virtual SpcfCollection<string> KeyList
        {
            get
            {
                return mValues.KeyList;
            }
        }

        public virtual SpcfList<ISpcfPreferencesValidator> ValidatorList
        {
            get
            {
                return mValidators;
            }
        }

        private SpcfPreferencesContext mContext;
        private SpcfPreferencesProvider mProvider;
        private string mPreferencesId;
        private SpcfList<ISpcfPreferencesValidator> mValidators = SpcfFactory.Instance.CreateArrayList<ISpcfPreferencesValidator>();
        private SpcfMap<String, SpcfList<Object>> mValues = SpcfHashMap<Object, Object>.CreateInstance<String, SpcfList<Object>>();
        private SpcfMap<String, SpcfList<ISpcfPreferencesValueValidator>> mValueValidators = SpcfFactory.Instance.CreateHashMap<String, SpcfList<ISpcfPreferencesValueValidator>>();
        private SpcfMap<String, Boolean> mSerializationMap = SpcfHashMap<Object, Object>.CreateInstance<String, Boolean>();

        /// <summary>
        /// The default preferences id.
        /// </summary>
        public const string DefaultId = "SpcfPreferences";
    }
}
