using Intuit.Spc.Foundations.Portability.Net;
using Intuit.Spc.Foundations.Primary.Serialization;

namespace Intuit.Spc.Foundations.Component.Proxy.Client
{
    /// <summary>
    /// A remote proxy that sends messages to its node with an operation.
    /// </summary>
    public interface ISpcfRemoteClient : ISpcfRemoteProxy
    {
        SpcfUrl URL { get; set; }

        object Operation { get; set; }

        ISpcfXmlBinderDataInjector DataInjector { get; set; }

        /// <summary>
        /// Sends the message to the URL with the operation.
        /// </summary>
        /// <param name="xml">The message.</param>
        /// <returns>The response's text.</returns>
        string Send(string xml);
    }
}
