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

    /// <summary>
    /// Publishes application events.
    /// </summary>
    public interface ISpcfAppEventPublisher
    {
        void PublishEvent(SpcfAppEvent e);
    }

    /// <summary>
    /// Handles the application events it is added for.
    /// </summary>
    public interface ISpcfAppEventListener
    {
        void HandleEvent(SpcfAppEvent e);
    }

    /// <summary>
    /// An error of the event manager, or of a listener while an event is published.
    /// </summary>
    public class SpcfAppEventManagerException : Exception
    {
        public SpcfAppEventManagerException(string message) : base(message) { }

        public SpcfAppEventManagerException(Exception innerException) : base(innerException.Message, innerException) { }
    }
}
