namespace Intuit.Spc.Foundations.Portability.Collections
{
    /// <summary>
    /// Walks a collection once, front to back.
    /// </summary>
    public interface ISpcfIterator<T>
    {
        /// <summary>
        /// Tells whether an element is left.
        /// </summary>
        /// <returns>True when <see cref="Next"/> has an element to give.</returns>
        bool HasNext();

        /// <summary>
        /// Moves past the next element.
        /// </summary>
        /// <returns>That element.</returns>
        T Next();
    }
}
