/*
 * Adapts a .NET Dictionary to the library's map interface. The keyed operations pass straight
 * through to the dictionary. Keys, values and the pair iterator are instead copied into new array
 * lists when they are asked for, so later changes to the map do not show up in them.
 */
using System.Collections.Generic;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.PortabilitySpecific.Collections
{
    /// <summary>
    /// <see cref="SpcfHashMap{K,V}"/> over a .NET dictionary.
    /// </summary>
    public class SpcfHashMapImpl<K, V> : SpcfHashMap<K, V>
    {
        private readonly Dictionary<K, V> mItems;

        /// <summary>
        /// Makes an empty map with room for a number of entries.
        /// </summary>
        /// <param name="capacity">The number of entries it holds before it grows.</param>
        public SpcfHashMapImpl(int capacity)
        {
            mItems = new Dictionary<K, V>(capacity);
        }

        /// <inheritdoc/>
        public virtual void Add(K key, V value)
        {
            // The indexer is used rather than Dictionary.Add, so adding a key that is already
            // present replaces its value instead of throwing.
            mItems[key] = value;
        }

        /// <inheritdoc/>
        public virtual V GetItem(K key)
        {
            V value;
            // On a miss, TryGetValue leaves value at default(V), such as null or 0. That cannot be
            // told apart from a stored default, so callers need ContainsKey to tell the two apart.
            mItems.TryGetValue(key, out value);
            return value;
        }

        /// <inheritdoc/>
        public virtual bool ContainsKey(K key)
        {
            return mItems.ContainsKey(key);
        }

        /// <inheritdoc/>
        public virtual void Remove(K key)
        {
            mItems.Remove(key);
        }

        /// <inheritdoc/>
        public virtual void Clear()
        {
            mItems.Clear();
        }

        /// <inheritdoc/>
        public virtual int Size
        {
            get { return mItems.Count; }
        }

        /// <inheritdoc/>
        public virtual SpcfCollection<K> KeyList
        {
            get { return Snapshot(mItems.Keys); }
        }

        /// <inheritdoc/>
        public virtual SpcfCollection<V> ValueList
        {
            get { return Snapshot(mItems.Values); }
        }

        /// <inheritdoc/>
        public virtual ISpcfIterator<SpcfPair<K, V>> Iterator
        {
            get
            {
                // The pairs are copied up front, sized to the current count. The iterator walks
                // this copy, not the dictionary, so the map can change while it is walked without
                // disturbing it.
                SpcfArrayListImpl<SpcfPair<K, V>> pairs = new SpcfArrayListImpl<SpcfPair<K, V>>(mItems.Count);
                foreach (KeyValuePair<K, V> entry in mItems)
                {
                    pairs.Add(new SpcfPair<K, V>(entry.Key, entry.Value));
                }
                return pairs.Iterator;
            }
        }

        private static SpcfCollection<T> Snapshot<T>(IEnumerable<T> items)
        {
            SpcfArrayListImpl<T> list = new SpcfArrayListImpl<T>();
            foreach (T item in items)
            {
                list.Add(item);
            }
            return list;
        }
    }
}
