namespace Intuit.Spc.Foundations.Portability.Collections
{
    /// <summary>
    /// A group of elements. Contains compares with the elements' own Equals.
    /// </summary>
    public interface SpcfCollection<T> : SpcfCollectionIterable<T>
    {
        void Add(T item);

        bool Contains(T item);

        int Size { get; }

        ISpcfIterator<T> Iterator { get; }
    }
}
