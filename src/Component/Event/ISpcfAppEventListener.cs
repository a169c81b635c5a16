namespace Intuit.Spc.Foundations.Component.Event
{
    /// <summary>
    /// Handles the application events it is added for.
    /// </summary>
    public interface ISpcfAppEventListener
    {
        /// <summary>
        /// Handles an event published for a type the listener was added for.
        /// </summary>
        /// <param name="e">The event.</param>
        void HandleEvent(SpcfAppEvent e);
    }
}
