namespace Intuit.Spc.Foundations.Component.Proxy
{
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
}
