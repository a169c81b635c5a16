using System.Collections;
using System.Collections.Generic;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.PortabilitySpecific.Collections
{
    /// <summary>
    /// <see cref="SpcfArrayList{T}"/> over a .NET list.
    /// </summary>
    public class SpcfArrayListImpl<T> : SpcfArrayList<T>
    {
        private readonly List<T> mItems;

        public SpcfArrayListImpl()
        {
            mItems = new List<T>();
        }

        public SpcfArrayListImpl(int capacity)
        {
            mItems = new List<T>(capacity);
        }

        public virtual void Add(T item)
        {
            mItems.Add(item);
        }

        public virtual bool Contains(T item)
        {
            return mItems.Contains(item);
        }

        public virtual int Size
        {
            get { return mItems.Count; }
        }

        /// <summary>
        /// Walks the live list, not a copy.
        /// </summary>
        public virtual ISpcfIterator<T> Iterator
        {
            get { return new SpcfListIterator<T>(mItems); }
        }

        public virtual T GetItem(int index)
        {
            return mItems[index];
        }

        public virtual void Remove(T item)
        {
            mItems.Remove(item);
        }

        public virtual void Clear()
        {
            mItems.Clear();
        }

        public virtual SpcfArrayList<T> Clone()
        {
            SpcfArrayListImpl<T> clone = new SpcfArrayListImpl<T>(mItems.Count);
            clone.mItems.AddRange(mItems);
            return clone;
        }

        public virtual IEnumerator<T> GetEnumerator()
        {
            return mItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return mItems.GetEnumerator();
        }
    }

    /// <summary>
    /// Walks a .NET list by index.
    /// </summary>
    internal class SpcfListIterator<T> : ISpcfIterator<T>
    {
        private readonly IList<T> mItems;
        private int mNext;

        internal SpcfListIterator(IList<T> items)
        {
            mItems = items;
        }

        public virtual bool HasNext()
        {
            return mNext < mItems.Count;
        }

        public virtual T Next()
        {
            return mItems[mNext++];
        }
    }
}
