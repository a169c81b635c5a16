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
}
