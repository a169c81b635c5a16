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

        /// <summary>
        /// Puts a value under the key, replacing a value already there.
        /// </summary>
        /// <param name="key">The entry's key.</param>
        /// <param name="value">The value.</param>
        public virtual void SetEntry(string key, object value)
        {
            mEntries.Add(key, value);
        }

        /// <summary>
        /// Puts text under the key, replacing a value already there.
        /// </summary>
        /// <param name="key">The entry's key.</param>
        /// <param name="value">The text.</param>
        public virtual void SetString(string key, string value)
        {
            mEntries.Add(key, value);
        }

        /// <inheritdoc/>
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
