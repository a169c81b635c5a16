namespace Intuit.Spc.Foundations.Component.Event
{
    /// <summary>
    /// Publishes application events.
    /// </summary>
    public interface ISpcfAppEventPublisher
    {
        /// <summary>
        /// Hands the event to the listeners of its type.
        /// </summary>
        /// <param name="e">The event.</param>
        void PublishEvent(SpcfAppEvent e);
    }
}
