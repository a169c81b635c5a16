/*
 * The exception for a failed remote call, made with a message alone or with a message and its
 * cause.
 */
using System;

namespace Intuit.Spc.Foundations.Component.Proxy
{
    /// <summary>
    /// A remote call that failed.
    /// </summary>
    public class SpcfRemoteProxyException : Exception
    {
        public SpcfRemoteProxyException(string message) : base(message) { }

        public SpcfRemoteProxyException(string message, Exception innerException) : base(message, innerException) { }
    }
}
