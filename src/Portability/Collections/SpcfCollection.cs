namespace Intuit.Spc.Foundations.Portability.Collections
{
    /// <summary>
    /// A group of elements. Contains compares with the elements' own Equals.
    /// </summary>
    public interface SpcfCollection<T> : SpcfCollectionIterable<T>
    {
        /// <summary>
        /// Adds an element.
        /// </summary>
        /// <param name="item">The element.</param>
        void Add(T item);

        /// <summary>
        /// Tells whether an element equal to the item is in the collection.
        /// </summary>
        /// <param name="item">The item to look for.</param>
        /// <returns>True when one is.</returns>
        bool Contains(T item);

        int Size { get; }

        ISpcfIterator<T> Iterator { get; }
    }
}
