using Intuit.Spc.Foundations.PortabilitySpecific.Collections;

namespace Intuit.Spc.Foundations.Portability.Collections
{
    /// <summary>
    /// Collection helpers.
    /// </summary>
    public static class SpcfCollectionsUtil
    {
        /// <summary>
        /// Makes a list with no elements.
        /// </summary>
        /// <returns>The new list.</returns>
        public static SpcfList<T> EmptyList<T>()
        {
            return new SpcfArrayListImpl<T>();
        }
    }
}
