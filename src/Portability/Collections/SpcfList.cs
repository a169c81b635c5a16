namespace Intuit.Spc.Foundations.Portability.Collections
{
    /// <summary>
    /// An ordered collection.
    /// </summary>
    public interface SpcfList<T> : SpcfCollection<T>
    {
        T GetItem(int index);

        /// <summary>
        /// Removes the first element equal to the item; nothing happens when there is none.
        /// </summary>
        void Remove(T item);

        void Clear();
    }
}
