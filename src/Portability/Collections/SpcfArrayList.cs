using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.PortabilitySpecific.Collections;

namespace Intuit.Spc.Foundations.Portability.Collections
{
    /// <summary>
    /// A list held in an array.
    /// </summary>
    public interface SpcfArrayList<T> : SpcfList<T>
    {
        /// <summary>
        /// Copies the list; the elements themselves are not copied.
        /// </summary>
        /// <returns>A new list of the same elements, in the same order.</returns>
        SpcfArrayList<T> Clone();

        /// <summary>
        /// Makes an empty list.
        /// </summary>
        /// <returns>The new list.</returns>
        static SpcfArrayList<T2> CreateInstance<T2>()
        {
            return new SpcfArrayListImpl<T2>();
        }

        /// <summary>
        /// Makes an empty list with room for a number of elements.
        /// </summary>
        /// <param name="capacity">The number of elements it holds before it grows.</param>
        /// <returns>The new list.</returns>
        static SpcfArrayList<T2> CreateInstance<T2>(int capacity)
        {
            return new SpcfArrayListImpl<T2>(capacity);
        }

        /// <summary>
        /// Makes an empty list of the given element type, which is T2.
        /// </summary>
        /// <param name="elementType">The elements' type.</param>
        /// <returns>The new list.</returns>
        static SpcfArrayList<T2> CreateInstance<T2>(SpcfClass elementType)
        {
            return new SpcfArrayListImpl<T2>();
        }
    }
}
