using System.Collections.Generic;

namespace Intuit.Spc.Foundations.Portability.Collections
{
    /// <summary>
    /// A collection that foreach can walk.
    /// </summary>
    public interface SpcfCollectionIterable<T> : IEnumerable<T>
    {
    }
}
