/*
 * Checks that SpcfAclManager hands its calls to the provider defined as SpcfAclProvider_2_1 and
 * wraps what goes wrong. Each test starts from a reset manager and component factory whose
 * definitions name RecordingAclProvider. The factory, not the test, makes the provider, so the
 * static Last is how a test reaches it and reads the last call it recorded. Dispose resets the
 * manager, factory and principal again, because all three are static and would carry over into the
 * next test.
 */
using System;
using Intuit.Spc.Foundations.Component.Access;
using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Security;
using Xunit;

namespace Intuit.Spc.Foundations.Tests.Access
{
    /// <summary>
    /// An ACL provider of a caller's: it keeps entries in memory and records its last call.
    /// </summary>
    public class RecordingAclProvider : ISpcfAclProvider
    {
        /// <summary>
        /// Each new instance replaces this, so it points at whichever provider the factory made
        /// most recently.
        /// </summary>
        public static RecordingAclProvider Last;
        public bool Initialized;
        /// <summary>
        /// When set, Record throws before it touches Call, so Call keeps the previous call.
        /// </summary>
        public bool Fail;
        public string Call;

        public RecordingAclProvider()
        {
            Last = this;
        }

        public void Initialize()
        {
            Initialized = true;
        }

        public bool CheckPermission(SpcfAclPermission aclPermission)
        {
            Record("check " + aclPermission.Action.Name);
            // Record has just set Call to a non-null string, so any check that returns at all
            // gives true.
            return Call != null;
        }

        public void SetAclEntry(SpcfAclPermission aclPermission, SpcfAclAccessEnum access, string globalIdentityId)
        {
            Record("set " + aclPermission.Action.Name + " " + access + " " + globalIdentityId);
        }

        public void RemoveAclEntry(SpcfAclPermission aclPermission, string globalIdentityId)
        {
            Record("remove " + aclPermission.Action.Name + " " + globalIdentityId);
        }

        private void Record(string call)
        {
            if (Fail)
            {
                throw new InvalidOperationException(call + " failed");
            }
            Call = call;
        }
    }

    public class SpcfAclManagerTests : IDisposable
    {
        /// <summary>
        /// The provider records only the action name, so the random id never shows in Call; each
        /// assert expects "Write".
        /// </summary>
        private readonly SpcfAclPermission mPermission = new SpcfAclPermission(SpcfUniqueId.GenerateRandomUniqueId(), SpcfAclActionEnum.Write);

        public SpcfAclManagerTests()
        {
            SpcfAclManager.ResetAclManagerForTest();
            TestSupport.ResetFactoryAndContext();
            // Loads definitions holding one object, named SpcfAclProvider_2_1, of type
            // RecordingAclProvider.
            SpcfComponentFactory.GetInstance(TestSupport.WriteDefinitions(TestSupport.Object("SpcfAclProvider_2_1", typeof(RecordingAclProvider), ">")));
        }

        public void Dispose()
        {
            SpcfAclManager.ResetAclManagerForTest();
            TestSupport.ResetFactoryAndContext();
            SpcfPrincipal.Current = null;
        }

        [Fact]
        public void CallsReachTheConfiguredProvider()
        {
            TestSupport.SetPrincipal("u1", "r1");

            SpcfAclManager.SetAclPermission(mPermission, SpcfAclAccessEnum.Grant, "someone");
            Assert.True(RecordingAclProvider.Last.Initialized);
            Assert.Equal("set Write Grant someone", RecordingAclProvider.Last.Call);
            SpcfAclManager.SetAclPermission(mPermission, SpcfAclAccessEnum.Deny);
            // The form without an identity used u1, the name given to the current principal above.
            Assert.Equal("set Write Deny u1", RecordingAclProvider.Last.Call);
            Assert.True(SpcfAclManager.CheckPermission(mPermission));
            Assert.Equal("check Write", RecordingAclProvider.Last.Call);
            SpcfAclManager.RemoveAclPermission(mPermission);
            Assert.Equal("remove Write u1", RecordingAclProvider.Last.Call);
            SpcfAclManager.RemoveAclPermission(mPermission, "someone");
            Assert.Equal("remove Write someone", RecordingAclProvider.Last.Call);
            // The manager's Instance is an SpcfAclManagerImpl.
            Assert.IsType<SpcfAclManagerImpl>(SpcfAclManager.Instance);
        }

        [Fact]
        public void FormsWithoutAnIdentityNeedAPrincipal()
        {
            SpcfPrincipal.Current = null;
            // A missing principal comes back as SpcfAccessModuleException wrapped in the set or
            // remove exception. An explicit null identity throws SpcfIllegalArgumentException
            // itself, unwrapped.
            Assert.IsType<SpcfAccessModuleException>(Assert.Throws<SpcfAclSetException>(() => SpcfAclManager.SetAclPermission(mPermission, SpcfAclAccessEnum.Grant)).InnerException);
            Assert.IsType<SpcfAccessModuleException>(Assert.Throws<SpcfAclRemoveException>(() => SpcfAclManager.RemoveAclPermission(mPermission)).InnerException);
            Assert.Throws<SpcfIllegalArgumentException>(() => SpcfAclManager.SetAclPermission(mPermission, SpcfAclAccessEnum.Grant, null));
        }

        [Fact]
        public void AFailingProviderComesBackWrapped()
        {
            TestSupport.SetPrincipal("u1", "r1");
            // This first call makes the manager create its provider, so that Last points at it
            // before Fail is set.
            SpcfAclManager.CheckPermission(mPermission);
            RecordingAclProvider.Last.Fail = true;

            // The provider's InvalidOperationException becomes the inner exception of
            // SpcfAclCheckException.
            Assert.IsType<InvalidOperationException>(Assert.Throws<SpcfAclCheckException>(() => SpcfAclManager.CheckPermission(mPermission)).InnerException);
            Assert.Throws<SpcfAclSetException>(() => SpcfAclManager.SetAclPermission(mPermission, SpcfAclAccessEnum.Grant, "u2"));
            Assert.Throws<SpcfAclRemoveException>(() => SpcfAclManager.RemoveAclPermission(mPermission));
        }

        [Fact]
        public void NoProviderDefinedFailsTheCheck()
        {
            // Reset again with no definitions loaded, the manager cannot make a provider, and its
            // init exception arrives inside the check exception.
            SpcfAclManager.ResetAclManagerForTest();
            TestSupport.ResetFactoryAndContext();
            Assert.IsType<SpcfAclManagerInitException>(Assert.Throws<SpcfAclCheckException>(() => SpcfAclManager.CheckPermission(mPermission)).InnerException);
        }
    }
}
