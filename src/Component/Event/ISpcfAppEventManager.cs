using System;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Component.Event
{
    /// <summary>
    /// Keeps the listeners of each application event type and publishes events to them.
    /// </summary>
    public interface ISpcfAppEventManager : ISpcfAppEventPublisher
    {
        /// <summary>
        /// Adds the listener for events of exactly the given type.
        /// </summary>
        /// <param name="listener">The listener to add.</param>
        /// <param name="eventType">A <see cref="SpcfAppEvent"/> type.</param>
        void AddListener(ISpcfAppEventListener listener, Type eventType);

        /// <summary>
        /// Adds the listener for events of each of the given types.
        /// </summary>
        /// <param name="listener">The listener to add.</param>
        /// <param name="eventTypes"><see cref="SpcfAppEvent"/> types.</param>
        void AddListener(ISpcfAppEventListener listener, Type[] eventTypes);

        /// <summary>
        /// Removes the listener from every event type it was added for.
        /// </summary>
        /// <param name="listener">The listener to remove.</param>
        void RemoveListener(ISpcfAppEventListener listener);

        /// <summary>
        /// Removes the listener from one event type.
        /// </summary>
        /// <param name="listener">The listener to remove.</param>
        /// <param name="eventType">The event type it no longer hears.</param>
        void RemoveListener(ISpcfAppEventListener listener, Type eventType);

        /// <summary>
        /// Removes the listener from each of the given event types.
        /// </summary>
        /// <param name="listener">The listener to remove.</param>
        /// <param name="eventTypes">The event types it no longer hears.</param>
        void RemoveListener(ISpcfAppEventListener listener, Type[] eventTypes);

        /// <summary>
        /// Removes every listener of the event type.
        /// </summary>
        /// <param name="eventType">The event type left without listeners.</param>
        void RemoveListeners(Type eventType);

        /// <summary>
        /// Removes every listener of each of the event types.
        /// </summary>
        /// <param name="eventTypes">The event types left without listeners.</param>
        void RemoveListeners(Type[] eventTypes);

        /// <summary>
        /// Removes every listener of every event type.
        /// </summary>
        void RemoveListeners();

        /// <summary>
        /// Lists the listeners of one event type.
        /// </summary>
        /// <param name="eventType">The event type.</param>
        /// <returns>Its listeners, in the order they were added; not to be changed.</returns>
        SpcfArrayList<ISpcfAppEventListener> FindListeners(Type eventType);

        /// <summary>
        /// Lists the listeners of all event types.
        /// </summary>
        /// <returns>Each listener once; not to be changed.</returns>
        SpcfArrayList<ISpcfAppEventListener> FindListeners();

        /// <summary>
        /// Lists the event types that a listener hears.
        /// </summary>
        /// <param name="listener">The listener.</param>
        /// <returns>The event types it was added for.</returns>
        SpcfArrayList<Type> FindSubscribedEvents(ISpcfAppEventListener listener);
    }
}
