using System;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Primary.Config.Util
{
    /// <summary>
    /// A configuration held in memory.
    /// </summary>
    public class SpcfInMemoryConfiguration : ISpcfConfiguration, ISpcfImmutableConfiguration
    {
        private readonly SpcfMap<String, Object> mEntries = SpcfHashMap<Object, Object>.CreateInstance<String, Object>();

        public virtual void SetEntry(string key, object value)
        {
            mEntries.Add(key, value);
        }

        public virtual void SetString(string key, string value)
        {
            mEntries.Add(key, value);
        }

        public virtual string GetString(string key)
        {
            if (!mEntries.ContainsKey(key))
            {
                throw new SpcfConfigEntryMissingException("Configuration has no entry '" + key + "'.");
            }
            return Convert.ToString(mEntries.GetItem(key));
        }

        /// <summary>
        /// The live entries.
        /// </summary>
        public virtual SpcfMap<String, Object> ConfigurationEntries
        {
            get { return mEntries; }
        }
    }
}
