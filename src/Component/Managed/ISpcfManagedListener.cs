namespace Intuit.Spc.Foundations.Component.Managed
{
    /// <summary>
    /// Hears the lifecycle events of the managed components it is added to.
    /// </summary>
    public interface ISpcfManagedListener
    {
        /// <summary>
        /// Handles an event sent before or after a lifecycle change.
        /// </summary>
        /// <param name="e">The event.</param>
        void HandleManagedEvent(SpcfManagedEvent e);
    }
}
