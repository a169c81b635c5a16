namespace Intuit.Spc.Foundations.Component.Managed
{
    /// <summary>
    /// Hears the lifecycle events of the managed components it is added to.
    /// </summary>
    public interface ISpcfManagedListener
    {
        void HandleManagedEvent(SpcfManagedEvent e);
    }
}
