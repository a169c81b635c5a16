using Intuit.Spc.Foundations.PortabilitySpecific.Collections;

namespace Intuit.Spc.Foundations.Portability.Collections
{
    /// <summary>
    /// A map held in a hash table.
    /// </summary>
    public interface SpcfHashMap<K, V> : SpcfMap<K, V>
    {
        static SpcfHashMap<K2, V2> CreateInstance<K2, V2>()
        {
            return new SpcfHashMapImpl<K2, V2>(0);
        }

        static SpcfHashMap<K2, V2> CreateInstance<K2, V2>(int capacity)
        {
            return new SpcfHashMapImpl<K2, V2>(capacity);
        }
    }
}
