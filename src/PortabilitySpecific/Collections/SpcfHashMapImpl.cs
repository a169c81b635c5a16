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

        public SpcfHashMapImpl(int capacity)
        {
            mItems = new Dictionary<K, V>(capacity);
        }

        public virtual void Add(K key, V value)
        {
            mItems[key] = value;
        }

        public virtual V GetItem(K key)
        {
            V value;
            mItems.TryGetValue(key, out value);
            return value;
        }

        public virtual bool ContainsKey(K key)
        {
            return mItems.ContainsKey(key);
        }

        public virtual void Remove(K key)
        {
            mItems.Remove(key);
        }

        public virtual void Clear()
        {
            mItems.Clear();
        }

        public virtual int Size
        {
            get { return mItems.Count; }
        }

        public virtual SpcfCollection<K> KeyList
        {
            get { return Snapshot(mItems.Keys); }
        }

        public virtual SpcfCollection<V> ValueList
        {
            get { return Snapshot(mItems.Values); }
        }

        public virtual ISpcfIterator<SpcfPair<K, V>> Iterator
        {
            get
            {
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
