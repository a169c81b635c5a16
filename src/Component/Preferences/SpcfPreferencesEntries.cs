/*
 * Carries a preferences object's key-to-value-list map together with its per-key serialization
 * flags as one value passed between SpcfPreferences and its provider: DoSave wraps its own maps in
 * a new instance for SetEntries, and DoLoad takes both maps back out of what GetEntries returns.
 */
using System;

using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;

namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// Map of preferences entries
    /// </summary>
    public class SpcfPreferencesEntries
    {
        /// <summary>
        /// These start empty, so an instance built with the parameterless constructor has usable
        /// maps until the setters replace them.
        /// </summary>
        private SpcfMap<String, SpcfList<Object>> mEntries = SpcfHashMap<Object, Object>.CreateInstance<String, SpcfList<Object>>();
        private SpcfMap<String, Boolean> mSerializationMap = SpcfHashMap<Object, Object>.CreateInstance<String, Boolean>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="entries"> the preferences entries.</param>
        /// <param name="serializationMap"> the serialization flags of the entries.</param>
        public SpcfPreferencesEntries(SpcfMap<String, SpcfList<Object>> entries, SpcfMap<String, Boolean> serializationMap)
        {
            // The caller's maps are stored, not copied, so the saving preferences object and this
            // instance share the same maps.
            mEntries = entries;
            mSerializationMap = serializationMap;
        }

        public SpcfPreferencesEntries()
        {
        }

        public virtual SpcfMap<String, SpcfList<Object>> Entries
        {
            get
            {
                return mEntries;
            }

            set
            {
                mEntries = value;
            }
        }

        public virtual SpcfMap<String, Boolean> SerializationMap
        {
            get
            {
                return mSerializationMap;
            }

            set
            {
                mSerializationMap = value;
            }
        }
    }
}
