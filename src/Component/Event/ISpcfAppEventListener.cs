namespace Intuit.Spc.Foundations.Component.Event
{
    /// <summary>
    /// Handles the application events it is added for.
    /// </summary>
    public interface ISpcfAppEventListener
    {
        void HandleEvent(SpcfAppEvent e);
    }
}
