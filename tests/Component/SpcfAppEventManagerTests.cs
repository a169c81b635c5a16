/*
 * Tests the shared event manager. Listeners subscribe to exact event types, publishing reaches
 * listeners of the event's own runtime type, and listeners can be removed by listener, by listener
 * and type, or by type. The constructor and Dispose clear every listener, because the manager is a
 * singleton. RecordingListener counts the events it handles and keeps the last one, and it can
 * throw or unsubscribe itself while handling.
 */
using System;
using Intuit.Spc.Foundations.Component.Event;
using Intuit.Spc.Foundations.Portability;
using Xunit;

namespace Intuit.Spc.Foundations.Tests.Component
{
    public class SpcfAppEventManagerTests : IDisposable
    {
        /// <summary>
        /// Exposes Source as Origin, so a test can check that the source survives publishing.
        /// </summary>
        private class OrderPlaced : SpcfAppEvent
        {
            public OrderPlaced(object source) : base(source) { }

            public object Origin
            {
                get { return Source; }
            }
        }

        private class RecordingListener : ISpcfAppEventListener
        {
            public SpcfAppEvent Last;
            public int Count;
            public bool Fail;
            public bool Leave;

            /// <summary>
            /// Fail throws before anything is recorded. Leave unsubscribes the listener from all
            /// its types during delivery and still records the event.
            /// </summary>
            public void HandleEvent(SpcfAppEvent e)
            {
                if (Fail)
                {
                    throw new InvalidOperationException("listener failed");
                }
                if (Leave)
                {
                    SpcfAppEventManager.Instance.RemoveListener(this);
                }
                Last = e;
                Count++;
            }
        }

        /// <summary>
        /// Taken from the singleton when each test instance is created.
        /// </summary>
        private readonly ISpcfAppEventManager mManager = SpcfAppEventManager.Instance;

        public SpcfAppEventManagerTests()
        {
            mManager.RemoveListeners();
        }

        public void Dispose()
        {
            mManager.RemoveListeners();
        }

        [Fact]
        public void ListenersGetTheEventsOfTheirExactType()
        {
            RecordingListener orders = new RecordingListener();
            RecordingListener all = new RecordingListener();
            mManager.AddListener(orders, typeof(OrderPlaced));
            mManager.AddListener(all, new Type[] { typeof(SpcfAppEvent), typeof(OrderPlaced) });

            OrderPlaced placed = new OrderPlaced("shop");
            mManager.PublishEvent(placed);
            // orders ends at 1 and all at 2. all is subscribed to both types yet gets OrderPlaced
            // once, and orders misses the base event, so delivery goes by exact type and not up
            // the hierarchy.
            mManager.PublishEvent(new SpcfAppEvent("other"));

            Assert.Same(placed, orders.Last);
            Assert.Equal("shop", ((OrderPlaced)orders.Last).Origin);
            Assert.Equal(1, orders.Count);
            Assert.Equal(2, all.Count);
            Assert.Equal(2, mManager.FindListeners(typeof(OrderPlaced)).Size);
            // FindListeners() counts distinct listeners (2), not subscriptions (3).
            Assert.Equal(2, mManager.FindListeners().Size);
            Assert.Equal(2, mManager.FindSubscribedEvents(all).Size);
        }

        [Fact]
        public void RemovalDropsListenersAndEmptiedTypes()
        {
            RecordingListener first = new RecordingListener();
            RecordingListener second = new RecordingListener();
            mManager.AddListener(first, new Type[] { typeof(SpcfAppEvent), typeof(OrderPlaced) });
            mManager.AddListener(second, typeof(OrderPlaced));

            mManager.RemoveListener(first, typeof(OrderPlaced));
            // Removing one type leaves first only on SpcfAppEvent.
            Assert.Equal(1, mManager.FindSubscribedEvents(first).Size);
            mManager.RemoveListener(first);
            // SpcfAppEvent had only first, so it has no listeners now, and only second remains
            // overall.
            Assert.Equal(0, mManager.FindListeners(typeof(SpcfAppEvent)).Size);
            Assert.Equal(1, mManager.FindListeners().Size);
            // Removing by type drops second, so the next publish reaches nobody and its count
            // stays 0.
            mManager.RemoveListeners(typeof(OrderPlaced));
            Assert.Equal(0, mManager.FindListeners().Size);

            mManager.PublishEvent(new OrderPlaced(null));
            Assert.Equal(0, second.Count);

            RecordingListener leaving = new RecordingListener { Leave = true };
            mManager.AddListener(leaving, typeof(OrderPlaced));
            mManager.AddListener(second, typeof(OrderPlaced));
            // leaving unsubscribes while the event is being delivered. second, added after it,
            // still gets this event, and only second stays registered.
            mManager.PublishEvent(new OrderPlaced(null));
            Assert.Equal(1, leaving.Count);
            Assert.Equal(1, second.Count);
            Assert.Equal(1, mManager.FindListeners().Size);
        }

        [Fact]
        public void OtherTypesAndFailingListenersAreReported()
        {
            RecordingListener listener = new RecordingListener();
            // A type that is not an event, a null entry, a non-event query and an empty array are
            // each refused.
            Assert.Throws<SpcfIllegalArgumentException>(() => mManager.AddListener(listener, typeof(string)));
            Assert.Throws<SpcfIllegalArgumentException>(() => mManager.AddListener(listener, new Type[] { typeof(SpcfAppEvent), null }));
            Assert.Throws<SpcfIllegalArgumentException>(() => mManager.FindListeners(typeof(object)));
            Assert.Throws<SpcfIllegalArgumentException>(() => mManager.AddListener(listener, new Type[0]));

            listener.Fail = true;
            mManager.AddListener(listener, typeof(SpcfAppEvent));
            // A listener's exception reaches the publisher wrapped in the manager's exception.
            Assert.Throws<SpcfAppEventManagerException>(() => mManager.PublishEvent(new SpcfAppEvent(this)));
            // The test expects assigning Instance to throw, even when the value is the manager
            // already in use.
            Assert.Throws<SpcfAppEventManagerException>(() => SpcfAppEventManager.Instance = mManager);
        }
    }
}
