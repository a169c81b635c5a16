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
        /// A shallow copy, in the same order.
        /// </summary>
        SpcfArrayList<T> Clone();

        static SpcfArrayList<T2> CreateInstance<T2>()
        {
            return new SpcfArrayListImpl<T2>();
        }

        static SpcfArrayList<T2> CreateInstance<T2>(int capacity)
        {
            return new SpcfArrayListImpl<T2>(capacity);
        }

        /// <summary>
        /// A list of the given element type, which is T2.
        /// </summary>
        static SpcfArrayList<T2> CreateInstance<T2>(SpcfClass elementType)
        {
            return new SpcfArrayListImpl<T2>();
        }
    }
}
