using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Component.Managed
{
    /// <summary>
    /// A component with a managed lifecycle: Uninitialized, Started, Paused, Stopped.
    /// </summary>
    public interface ISpcfManaged
    {
        /// <summary>
        /// Adds a listener of this component's lifecycle events.
        /// </summary>
        /// <param name="listener">The listener to add.</param>
        void AddManagedListener(ISpcfManagedListener listener);

        /// <summary>
        /// Removes a listener of this component's lifecycle events.
        /// </summary>
        /// <param name="listener">The listener to remove.</param>
        void RemoveManagedListener(ISpcfManagedListener listener);

        void RemoveManagedListeners();

        /// <summary>
        /// Tells whether the listener hears this component's lifecycle events.
        /// </summary>
        /// <param name="listener">The listener.</param>
        /// <returns>True when it was added.</returns>
        bool ContainsManagedListener(ISpcfManagedListener listener);

        void Start();

        void Stop();

        void Pause();

        void Resume();

        void Reset();

        /// <summary>
        /// Tells whether the component is in the given lifecycle state.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>True when it is.</returns>
        bool IsInState(SpcfManagedState state);

        ISpcfIterator<ISpcfManagedListener> ManagedListeners { get; }

        int ManagedListenersCount { get; }

        SpcfManagedState ManagedState { get; }
    }
}
