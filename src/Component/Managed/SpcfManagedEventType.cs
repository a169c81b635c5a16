namespace Intuit.Spc.Foundations.Component.Managed
{
    /// <summary>
    /// The events sent before and after each lifecycle change.
    /// </summary>
    public enum SpcfManagedEventType
    {
        BeforeStartEvent,
        AfterStartEvent,
        BeforeStopEvent,
        AfterStopEvent,
        BeforePauseEvent,
        AfterPauseEvent,
        BeforeResumeEvent,
        AfterResumeEvent,
        BeforeResetEvent,
        AfterResetEvent
    }
}
