namespace Intuit.Spc.Foundations.Component.Managed
{
    /// <summary>
    /// The lifecycle states.
    /// </summary>
    public enum SpcfManagedState
    {
        Uninitialized,
        Started,
        Paused,
        Stopped
    }
}
