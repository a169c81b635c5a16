using Intuit.Spc.Foundations.Portability.Net;

namespace Intuit.Spc.Foundations.Component.Proxy
{
    /// <summary>
    /// A node of the network, reached at its URL.
    /// </summary>
    public interface ISpcfNode
    {
        SpcfUrl URL { get; set; }
    }
}
