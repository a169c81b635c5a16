using Intuit.Spc.Foundations.PortabilitySpecific.Collections;

namespace Intuit.Spc.Foundations.Portability.Collections
{
    /// <summary>
    /// Collection helpers.
    /// </summary>
    public static class SpcfCollectionsUtil
    {
        /// <summary>
        /// A new list with no elements.
        /// </summary>
        public static SpcfList<T> EmptyList<T>()
        {
            return new SpcfArrayListImpl<T>();
        }
    }
}
