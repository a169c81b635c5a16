using System;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Component.Managed
{
    /// <summary>
    /// A component with a managed lifecycle: Uninitialized, Started, Paused, Stopped.
    /// </summary>
    public interface ISpcfManaged
    {
        void AddManagedListener(ISpcfManagedListener listener);

        void RemoveManagedListener(ISpcfManagedListener listener);

        void RemoveManagedListeners();

        bool ContainsManagedListener(ISpcfManagedListener listener);

        void Start();

        void Stop();

        void Pause();

        void Resume();

        void Reset();

        bool IsInState(SpcfManagedState state);

        ISpcfIterator<ISpcfManagedListener> ManagedListeners { get; }

        int ManagedListenersCount { get; }

        SpcfManagedState ManagedState { get; }
    }

    /// <summary>
    /// Hears the lifecycle events of the managed components it is added to.
    /// </summary>
    public interface ISpcfManagedListener
    {
        void HandleManagedEvent(SpcfManagedEvent e);
    }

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

    /// <summary>
    /// A lifecycle change that failed; the cause is inside.
    /// </summary>
    public class SpcfManagedException : Exception
    {
        public SpcfManagedException(Exception innerException) : base(innerException.Message, innerException) { }
    }
}
