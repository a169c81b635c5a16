using System;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Component.Event
{
    /// <summary>
    /// Keeps the listeners of each application event type and publishes events to them.
    /// </summary>
    public interface ISpcfAppEventManager : ISpcfAppEventPublisher
    {
        void AddListener(ISpcfAppEventListener listener, Type eventType);

        void AddListener(ISpcfAppEventListener listener, Type[] eventTypes);

        void RemoveListener(ISpcfAppEventListener listener);

        void RemoveListener(ISpcfAppEventListener listener, Type eventType);

        void RemoveListener(ISpcfAppEventListener listener, Type[] eventTypes);

        void RemoveListeners(Type eventType);

        void RemoveListeners(Type[] eventTypes);

        void RemoveListeners();

        SpcfArrayList<ISpcfAppEventListener> FindListeners(Type eventType);

        SpcfArrayList<ISpcfAppEventListener> FindListeners();

        SpcfArrayList<Type> FindSubscribedEvents(ISpcfAppEventListener listener);
    }
}
