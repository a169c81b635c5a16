/*
 * Tests the application context: its cache of components, its lifecycle passes over cached and
 * factory-defined managed components, and the feedback that decides whether a failure ends a pass.
 * Load rebuilds the factory and context from a definitions file holding a managed and a plain
 * component, after any extra object elements. The constructor loads with none, and Dispose resets.
 * The assertions read TestManaged.Calls as a record such as "start;pause;", and set Fail to make a
 * step throw.
 */
using System;
using Intuit.Spc.Foundations.Component.Context;
using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.Component.Managed;
using Intuit.Spc.Foundations.ComponentSpecific.Context;
using Intuit.Spc.Foundations.Portability.Collections;
using Xunit;

namespace Intuit.Spc.Foundations.Tests.Component
{
    public class SpcfAppContextTests : IDisposable
    {
        /// <summary>
        /// Returning true lets the pass go on past a failure. Only the most recent failing
        /// component is kept.
        /// </summary>
        private class GoOnFeedback : ISpcfFeedback
        {
            public object Failed;

            public bool ContinueProcessing(object errComponent, object err)
            {
                Failed = errComponent;
                return true;
            }
        }

        private SpcfAppContext mContext;

        public SpcfAppContextTests()
        {
            Load("");
        }

        /// <summary>
        /// Loads the managed and plain components, after the given object elements, afresh.
        /// </summary>
        private void Load(string objects)
        {
            TestSupport.ResetFactoryAndContext();
            // Extra objects come first, so a context definition passed by a test sits ahead of the
            // two fixed components.
            mContext = SpcfAppContext.GetInstance(TestSupport.WriteDefinitions(objects
                + TestSupport.Object("managed", typeof(TestManaged), ">")
                + TestSupport.Object("plain", typeof(TestComponent), "><property name=\"Label\" value=\"p\"/>")));
        }

        public void Dispose()
        {
            TestSupport.ResetFactoryAndContext();
        }

        [Fact]
        public void DefaultContextCachesComponents()
        {
            Assert.IsType<SpcfAppContextImpl>(mContext);
            Assert.Same(mContext, SpcfAppContext.Instance);

            mContext.AddCacheComponent("a", "alpha");
            mContext.AddCacheComponent("b", 2);
            Assert.Equal("alpha", mContext.GetCacheComponent<string>("a"));
            Assert.True(mContext.ContainsCacheComponent("b"));
            // Two entries were added under distinct keys, so the count is 2.
            Assert.Equal(2, mContext.CacheComponentsCount);
            ISpcfIterator<SpcfPair<string, object>> all = mContext.AllCachedComponents;
            int seen = 0;
            while (all.HasNext())
            {
                // Key lengths are summed: "a" and "b" give 1 + 1 = 2, which holds only if each
                // entry is visited exactly once.
                seen += all.Next().KeyItem.Length;
            }
            Assert.Equal(2, seen);
            mContext.RemoveCacheComponent("a");
            // A removed key gives null rather than throwing.
            Assert.Null(mContext.GetCacheComponent<string>("a"));
            mContext.ClearCCL();
            Assert.Equal(0, mContext.CacheComponentsCount);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LifecycleMovesTheContextAndEveryManagedComponent(bool contextDefinedInTheDefinitions)
        {
            // When true, the context comes from its own definition, and the factory's component of
            // that name must be the very object held in mContext.
            if (contextDefinedInTheDefinitions)
            {
                // The context is then one of the factory's managed singletons itself.
                Load(TestSupport.Object("SpcfApplicationContext_2_2", typeof(SpcfAppContextImpl), ">"));
                Assert.Same(SpcfComponentFactory.Instance.GetComponent<SpcfAppContext>("SpcfApplicationContext_2_2"), mContext);
            }
            TestManaged cached = new TestManaged();
            TestManaged started = new TestManaged();
            // This component is already Started before the context's pass.
            started.Start();
            mContext.AddCacheComponent("cached", cached);
            mContext.AddCacheComponent("started", started);
            TestManaged defined = mContext.GetComponent<TestManaged>("managed");

            // The pass reaches cached components and the factory-defined "managed" one alike.
            mContext.Start();
            Assert.Equal(SpcfManagedState.Started, mContext.ManagedState);
            Assert.Equal("start;", cached.Calls);
            Assert.Equal("start;", defined.Calls);
            // started shows a single "start;", from its own Start call, so the pass does not start
            // an already started component again.
            Assert.Equal("start;", started.Calls);

            mContext.Pause();
            mContext.Resume();
            mContext.Stop();
            mContext.Reset();
            Assert.Equal(SpcfManagedState.Uninitialized, mContext.ManagedState);
            // Every step reached both components, in call order, and Reset returns the context to
            // Uninitialized.
            Assert.Equal("start;pause;resume;stop;reset;", cached.Calls);
            Assert.Equal("start;pause;resume;stop;reset;", defined.Calls);
        }

        [Fact]
        public void AFailingComponentStopsThePassUnlessTheFeedbackGoesOn()
        {
            TestManaged failing = new TestManaged();
            failing.Fail = true;
            mContext.AddCacheComponent("failing", failing);
            TestManaged defined = mContext.GetComponent<TestManaged>("managed");

            // With no feedback, the failing cached component ends the pass. The context stays
            // Uninitialized and the defined component has received no call.
            Assert.Throws<SpcfManagedException>(() => mContext.Start());
            Assert.Equal(SpcfManagedState.Uninitialized, mContext.ManagedState);
            Assert.Equal("", defined.Calls);

            GoOnFeedback feedback = new GoOnFeedback();
            // The feedback receives the failing component and says go on. The defined component is
            // started and the context reaches Started.
            mContext.Start(feedback);
            Assert.Same(failing, feedback.Failed);
            Assert.Equal(SpcfManagedState.Started, mContext.ManagedState);
            Assert.Equal("start;", defined.Calls);
        }

        [Fact]
        public void RemoteComponentMustBeARemoteProxy()
        {
            // "plain" is an ordinary TestComponent, so asking for it as a remote component fails
            // with a class cast exception.
            Assert.Throws<Intuit.Spc.Foundations.Portability.SpcfClassCastException>(() => mContext.GetRemoteComponent<TestComponent>("plain", null));
        }
    }
}
