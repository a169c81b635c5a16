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
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        void Add(K key, V value);

        /// <summary>
        /// Gives the value under the key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The value, or default (null) when there is none.</returns>
        V GetItem(K key);

        /// <summary>
        /// Tells whether a value is under the key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>True when one is.</returns>
        bool ContainsKey(K key);

        /// <summary>
        /// Removes the key and its value; nothing happens when the key is not there.
        /// </summary>
        /// <param name="key">The key.</param>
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
