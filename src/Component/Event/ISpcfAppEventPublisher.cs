namespace Intuit.Spc.Foundations.Component.Event
{
    /// <summary>
    /// Publishes application events.
    /// </summary>
    public interface ISpcfAppEventPublisher
    {
        void PublishEvent(SpcfAppEvent e);
    }
}
