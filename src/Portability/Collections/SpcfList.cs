namespace Intuit.Spc.Foundations.Portability.Collections
{
    /// <summary>
    /// An ordered collection.
    /// </summary>
    public interface SpcfList<T> : SpcfCollection<T>
    {
        /// <summary>
        /// Gives the element at a position.
        /// </summary>
        /// <param name="index">The position, from 0.</param>
        /// <returns>The element there.</returns>
        T GetItem(int index);

        /// <summary>
        /// Removes the first element equal to the item; nothing happens when there is none.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        void Remove(T item);

        void Clear();
    }
}
