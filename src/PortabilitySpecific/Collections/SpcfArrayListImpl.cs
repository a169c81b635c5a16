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

        /// <summary>
        /// Makes an empty list.
        /// </summary>
        public SpcfArrayListImpl()
        {
            mItems = new List<T>();
        }

        /// <summary>
        /// Makes an empty list with room for a number of elements.
        /// </summary>
        /// <param name="capacity">The number of elements it holds before it grows.</param>
        public SpcfArrayListImpl(int capacity)
        {
            mItems = new List<T>(capacity);
        }

        /// <inheritdoc/>
        public virtual void Add(T item)
        {
            mItems.Add(item);
        }

        /// <inheritdoc/>
        public virtual bool Contains(T item)
        {
            return mItems.Contains(item);
        }

        /// <inheritdoc/>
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

        /// <inheritdoc/>
        public virtual T GetItem(int index)
        {
            return mItems[index];
        }

        /// <inheritdoc/>
        public virtual void Remove(T item)
        {
            mItems.Remove(item);
        }

        /// <inheritdoc/>
        public virtual void Clear()
        {
            mItems.Clear();
        }

        /// <inheritdoc/>
        public virtual SpcfArrayList<T> Clone()
        {
            SpcfArrayListImpl<T> clone = new SpcfArrayListImpl<T>(mItems.Count);
            clone.mItems.AddRange(mItems);
            return clone;
        }

        /// <inheritdoc/>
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

        /// <inheritdoc/>
        public virtual bool HasNext()
        {
            return mNext < mItems.Count;
        }

        /// <inheritdoc/>
        public virtual T Next()
        {
            return mItems[mNext++];
        }
    }
}
