namespace Intuit.Spc.Foundations.Component.Proxy.Client
{
    /// <summary>
    /// The protocols that remote clients are registered for.
    /// </summary>
    public enum SpcfProtocolEnum
    {
        REST
    }
}
