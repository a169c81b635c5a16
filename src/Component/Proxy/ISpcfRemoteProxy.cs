using System;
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

    /// <summary>
    /// A local stand-in for a remote service at a node.
    /// </summary>
    public interface ISpcfRemoteProxy
    {
        ISpcfNode Node { get; set; }

        /// <summary>
        /// Calls the remote service synchronously and gives its result.
        /// </summary>
        object Invoke(object[] parameters);
    }

    /// <summary>
    /// A remote call that failed.
    /// </summary>
    public class SpcfRemoteProxyException : Exception
    {
        public SpcfRemoteProxyException(string message) : base(message) { }

        public SpcfRemoteProxyException(string message, Exception innerException) : base(message, innerException) { }
    }
}
