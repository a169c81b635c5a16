/*
 * Tests the lifecycle of one managed component through TestManaged. It covers the legal order of
 * Start, Pause, Resume, Stop and Reset, the before and after events each step sends, refusal of
 * calls from the wrong state, and that a failing step leaves the state unchanged.
 * RecordingListener appends each event type and a semicolon, so the whole sequence is compared as
 * one string.
 */
using System;
using Intuit.Spc.Foundations.Component.Managed;
using Intuit.Spc.Foundations.Portability;
using Xunit;

namespace Intuit.Spc.Foundations.Tests.Component
{
    public class SpcfManagedComponentTests
    {
        private class RecordingListener : ISpcfManagedListener
        {
            public string Events = "";

            public void HandleManagedEvent(SpcfManagedEvent e)
            {
                Events += e.EventType + ";";
            }
        }

        [Fact]
        public void ComponentGoesThroughItsLifecycleAndListenersHearEachStep()
        {
            TestManaged component = new TestManaged();
            RecordingListener listener = new RecordingListener();
            component.AddManagedListener(listener);
            // Adding the same listener twice keeps one registration.
            component.AddManagedListener(listener);
            Assert.Equal(1, component.ManagedListenersCount);

            component.Start();
            Assert.Equal(SpcfManagedState.Started, component.ManagedState);
            component.Pause();
            Assert.True(component.IsInState(SpcfManagedState.Paused));
            component.Resume();
            component.Stop();
            Assert.Equal(SpcfManagedState.Stopped, component.ManagedState);
            component.Reset();

            Assert.Equal(SpcfManagedState.Uninitialized, component.ManagedState);
            // Five steps give ten events, a Before and an After for each, in call order.
            Assert.Equal("BeforeStartEvent;AfterStartEvent;BeforePauseEvent;AfterPauseEvent;BeforeResumeEvent;AfterResumeEvent;"
                + "BeforeStopEvent;AfterStopEvent;BeforeResetEvent;AfterResetEvent;", listener.Events);
            component.RemoveManagedListener(listener);
            Assert.False(component.ContainsManagedListener(listener));
        }

        [Fact]
        public void CallsFromTheWrongStateAreRefused()
        {
            TestManaged component = new TestManaged();
            // From Uninitialized only Start is allowed, so Stop, Pause, Resume and Reset are all
            // refused.
            Assert.Throws<SpcfIllegalStateException>(() => component.Stop());
            Assert.Throws<SpcfIllegalStateException>(() => component.Pause());
            Assert.Throws<SpcfIllegalStateException>(() => component.Resume());
            Assert.Throws<SpcfIllegalStateException>(() => component.Reset());
            component.Start();
            // Starting twice is refused.
            Assert.Throws<SpcfIllegalStateException>(() => component.Start());
            component.Pause();
            // Stop is accepted from Paused, but after Stop, Resume is refused.
            component.Stop();
            Assert.Throws<SpcfIllegalStateException>(() => component.Resume());
        }

        [Fact]
        public void AFailingStepLeavesTheStateAsItWas()
        {
            TestManaged component = new TestManaged();
            component.Fail = true;
            // The step's own InvalidOperationException arrives as the inner exception.
            SpcfManagedException failure = Assert.Throws<SpcfManagedException>(() => component.Start());
            Assert.IsType<InvalidOperationException>(failure.InnerException);
            Assert.Equal(SpcfManagedState.Uninitialized, component.ManagedState);

            component.Fail = false;
            component.Start();
            component.Fail = true;
            // A failing Stop leaves the component Started.
            Assert.Throws<SpcfManagedException>(() => component.Stop());
            Assert.Equal(SpcfManagedState.Started, component.ManagedState);
        }
    }
}
