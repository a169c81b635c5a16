using System;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Primary.Config
{
    /// <summary>
    /// A configuration seen as all its entries at once.
    /// </summary>
    public interface ISpcfImmutableConfiguration
    {
        SpcfMap<String, Object> ConfigurationEntries { get; }
    }
}
