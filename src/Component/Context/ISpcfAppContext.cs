using Intuit.Spc.Foundations.Component.Managed;

namespace Intuit.Spc.Foundations.Component.Context
{
    /// <summary>
    /// The process-wide application context, a managed component.
    /// </summary>
    public interface ISpcfAppContext : ISpcfManaged
    {
    }
}
