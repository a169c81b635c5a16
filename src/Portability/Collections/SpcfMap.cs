namespace Intuit.Spc.Foundations.Portability.Collections
{
    /// <summary>
    /// Values by key. Keys compare with their own Equals.
    /// </summary>
    public interface SpcfMap<K, V>
    {
        /// <summary>
        /// Puts the value under the key, replacing a value already there.
        /// </summary>
        void Add(K key, V value);

        /// <summary>
        /// The value under the key, or default (null) when there is none.
        /// </summary>
        V GetItem(K key);

        bool ContainsKey(K key);

        void Remove(K key);

        void Clear();

        int Size { get; }

        /// <summary>
        /// The keys as they are now; changing the map later does not change this collection.
        /// </summary>
        SpcfCollection<K> KeyList { get; }

        /// <summary>
        /// The values as they are now.
        /// </summary>
        SpcfCollection<V> ValueList { get; }

        /// <summary>
        /// The entries as they are now.
        /// </summary>
        ISpcfIterator<SpcfPair<K, V>> Iterator { get; }
    }
}
