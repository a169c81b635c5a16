using Intuit.Spc.Foundations.PortabilitySpecific.Collections;

namespace Intuit.Spc.Foundations.Portability.Collections
{
    /// <summary>
    /// A map held in a hash table.
    /// </summary>
    public interface SpcfHashMap<K, V> : SpcfMap<K, V>
    {
        /// <summary>
        /// Makes an empty map.
        /// </summary>
        /// <returns>The new map.</returns>
        static SpcfHashMap<K2, V2> CreateInstance<K2, V2>()
        {
            return new SpcfHashMapImpl<K2, V2>(0);
        }

        /// <summary>
        /// Makes an empty map with room for a number of entries.
        /// </summary>
        /// <param name="capacity">The number of entries it holds before it grows.</param>
        /// <returns>The new map.</returns>
        static SpcfHashMap<K2, V2> CreateInstance<K2, V2>(int capacity)
        {
            return new SpcfHashMapImpl<K2, V2>(capacity);
        }
    }
}
