namespace Intuit.Spc.Foundations.Component.Proxy
{
    /// <summary>
    /// A local stand-in for a remote service at a node.
    /// </summary>
    public interface ISpcfRemoteProxy
    {
        ISpcfNode Node { get; set; }

        /// <summary>
        /// Calls the remote service synchronously.
        /// </summary>
        /// <param name="parameters">The call's arguments.</param>
        /// <returns>The service's result.</returns>
        object Invoke(object[] parameters);
    }
}
