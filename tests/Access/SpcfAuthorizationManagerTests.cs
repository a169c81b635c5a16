/*
 * Tests the static authorization manager. Each test names a provider type in a component
 * definition, stores authorization data, sets the current principal, then checks what
 * CheckPermission and Permissions return or throw. The constructor and Dispose call the manager's
 * and the factory's reset hooks around every test. Dispose also deletes the stored module and
 * clears the principal. Failed checks come out as SpcfAuthorizationCheckException, and its
 * InnerException tells an access-module error from a manager initialization error.
 * GatedAuthorizationProvider's static events let one test keep Initialize blocked while a second
 * thread calls the manager.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Intuit.Spc.Foundations.Component.Access;
using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.ComponentSpecific.Access;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Security;
using Xunit;

namespace Intuit.Spc.Foundations.Tests.Access
{
    /// <summary>
    /// A provider whose Initialize waits for the test, and which grants only once initialized.
    /// </summary>
    public class GatedAuthorizationProvider : ISpcfAuthorizationProvider
    {
        /// <summary>
        /// Static, because the test cannot reach the instance the factory creates. It is set as
        /// soon as Initialize starts, which tells the test that the first caller is inside loading.
        /// </summary>
        public static readonly ManualResetEventSlim Entered = new ManualResetEventSlim();
        /// <summary>
        /// Initialize blocks on this with no timeout until the test sets it, so the test decides
        /// how long loading lasts.
        /// </summary>
        public static readonly ManualResetEventSlim Release = new ManualResetEventSlim();
        /// <summary>
        /// Volatile, so a CheckPermission on another thread sees the write made at the end of
        /// Initialize.
        /// </summary>
        private volatile bool mInitialized;

        /// <summary>
        /// Signals Entered, waits for Release, and only then marks itself initialized. Until
        /// Release is set, any CheckPermission answered by this instance returns false.
        /// </summary>
        public void Initialize()
        {
            Entered.Set();
            Release.Wait();
            mInitialized = true;
        }

        /// <summary>
        /// The answer ignores the permission. A true result therefore proves the check ran after
        /// Initialize finished.
        /// </summary>
        public bool CheckPermission(SpcfPermission permission)
        {
            return mInitialized;
        }

        public SpcfList<SpcfPermission> Permissions
        {
            get { return null; }
        }
    }

    public class SpcfAuthorizationManagerTests : IDisposable
    {
        /// <summary>
        /// Configure stores the XML under this module and Key, and Dispose deletes the same module.
        /// </summary>
        private const string ModuleId = "SpcfMockXmlAuthorizationData_2_1";
        private const string Key = "SpcfAuthorizationDataMockXml";

        // Reports inherits from Orders; Export has its own Deny for clerks.
        private const string Data =
            "<AuthorizationData>"
            + "<Permission PermissionId=\"1\" Name=\"Orders\"><PermissionAssignment RoleName=\"clerk\" Access=\"Grant\"/>"
            + "<PermissionAssignment RoleName=\"guest\" Access=\"Deny\"/></Permission>"
            + "<Permission PermissionId=\"2\" Name=\"Reports\" ParentId=\"1\"/>"
            + "<Permission PermissionId=\"3\" Name=\"Export\" ParentId=\"2\"><PermissionAssignment RoleName=\"clerk\" Access=\"Deny\"/>"
            + "<PermissionAssignment RoleName=\"admin\" Access=\"Grant\"/></Permission>"
            + "</AuthorizationData>";

        /// <summary>
        /// The same resets run here and in Dispose, so a test starts clean even if an earlier one
        /// failed before its Dispose.
        /// </summary>
        public SpcfAuthorizationManagerTests()
        {
            SpcfAuthorizationManager.ResetAuthorizationManagerForTest();
            TestSupport.ResetFactoryAndContext();
        }

        public void Dispose()
        {
            SpcfAuthorizationManager.ResetAuthorizationManagerForTest();
            TestSupport.ResetFactoryAndContext();
            TestSupport.DeleteConfiguration(ModuleId);
            SpcfPrincipal.Current = null;
        }

        /// <summary>
        /// Defines one object named SpcfAuthorizationProvider_2_1 of the given type, with a bare
        /// '&gt;' so it has no properties. It loads that definition into the factory, then stores
        /// the data.
        /// </summary>
        private static void Configure(Type provider, string data)
        {
            SpcfComponentFactory.GetInstance(TestSupport.WriteDefinitions(TestSupport.Object("SpcfAuthorizationProvider_2_1", provider, ">")));
            TestSupport.StoreConfiguration(ModuleId, Key, data);
        }

        /// <summary>
        /// Asserts that the check throws and returns the exception, so callers can inspect its
        /// InnerException.
        /// </summary>
        private static Exception CheckFailure(string permission)
        {
            return Assert.Throws<SpcfAuthorizationCheckException>(() => SpcfAuthorizationManager.CheckPermission(new SpcfPermission(permission)));
        }

        [Fact]
        public void XmlMockProviderAnswersForTheCurrentPrincipalsRoles()
        {
            Configure(typeof(SpcfXmlMockAuthorizationProviderImpl), Data);
            TestSupport.SetPrincipal("u1", "r1", "guest", "clerk");

            // The principal holds guest (Deny on Orders) and clerk (Grant on Orders). The test
            // expects true.
            Assert.True(SpcfAuthorizationManager.CheckPermission(new SpcfPermission("Orders")));
            // Reports has no assignments and ParentId 1, so it takes clerk's Grant from Orders.
            Assert.True(SpcfAuthorizationManager.CheckPermission(new SpcfPermission("Reports")));
            // Export's own Deny for clerk wins over the Grant inherited from Orders, and guest has
            // no grant, so the answer is false.
            Assert.False(SpcfAuthorizationManager.CheckPermission(new SpcfPermission("Export")));
            SpcfList<SpcfPermission> permissions = SpcfAuthorizationManager.Permissions;
            // Only Orders and Reports are granted, giving a size of 2.
            Assert.Equal(2, permissions.Size);
            Assert.True(permissions.Contains(new SpcfPermission("Reports")));
            Assert.IsType<SpcfAuthorizationManagerImpl>(SpcfAuthorizationManager.Instance);

            // Changing the principal changes the answers without reloading. With only guest,
            // Reports inherits the Deny.
            TestSupport.SetPrincipal("u2", "r1", "guest");
            Assert.False(SpcfAuthorizationManager.CheckPermission(new SpcfPermission("Reports")));
            TestSupport.SetPrincipal("u3", "r1", "admin", "clerk");
            // admin's Grant on Export gives true even though clerk is denied, so all three
            // permissions count at the next line.
            Assert.True(SpcfAuthorizationManager.CheckPermission(new SpcfPermission("Export")));
            Assert.Equal(3, SpcfAuthorizationManager.Permissions.Size);
        }

        [Fact]
        public void UnknownPermissionAndNoPrincipalFail()
        {
            Configure(typeof(SpcfXmlMockAuthorizationProviderImpl), Data);
            TestSupport.SetPrincipal("u1", "r1", "clerk");
            // A name not in the data fails with an access-module error rather than returning
            // false.
            Assert.IsType<SpcfAccessModuleException>(CheckFailure("Nothing").InnerException);

            SpcfPrincipal.Current = null;
            // With no principal, a known permission fails the same way, and Permissions throws its
            // own retrieval exception.
            Assert.IsType<SpcfAccessModuleException>(CheckFailure("Orders").InnerException);
            Assert.Throws<SpcfPermissionRetrievalException>(() => SpcfAuthorizationManager.Permissions);
        }

        /// <summary>
        /// Each row departs from Data in one way: a repeated PermissionId, a ParentId loop 1→2→1,
        /// Access written as lower-case grant, a Role element, or XML cut off mid-tag.
        /// </summary>
        [Theory]
        [InlineData("<AuthorizationData><Permission PermissionId=\"1\" Name=\"A\"/><Permission PermissionId=\"1\" Name=\"B\"/></AuthorizationData>")]
        [InlineData("<AuthorizationData><Permission PermissionId=\"1\" Name=\"A\" ParentId=\"2\"/><Permission PermissionId=\"2\" Name=\"B\" ParentId=\"1\"/></AuthorizationData>")]
        [InlineData("<AuthorizationData><Permission PermissionId=\"1\" Name=\"A\"><PermissionAssignment RoleName=\"clerk\" Access=\"grant\"/></Permission></AuthorizationData>")]
        [InlineData("<AuthorizationData><Permission PermissionId=\"1\" Name=\"A\"/><Role Name=\"clerk\"/></AuthorizationData>")]
        [InlineData("<AuthorizationData><Permission")]
        public void DataThatTheValidatorOrParserRefusesStopsTheManager(string data)
        {
            Configure(typeof(SpcfXmlMockAuthorizationProviderImpl), data);
            TestSupport.SetPrincipal("u1", "r1", "clerk");

            // The load failure arrives two levels deep: an init exception inside the check
            // exception, itself wrapping the access-module error.
            Exception init = CheckFailure("A").InnerException;
            Assert.IsType<SpcfAuthorizationManagerInitException>(init);
            Assert.IsType<SpcfAccessModuleException>(init.InnerException);
        }

        [Fact]
        public void TemporaryYesProviderGrantsEverything()
        {
            // Empty data is enough here. Every permission is granted, and Permissions is empty
            // (size 0).
            Configure(typeof(SpcfTemporaryYesAuthorizationProvider), "");
            TestSupport.SetPrincipal("u1", "r1");

            Assert.True(SpcfAuthorizationManager.CheckPermission(new SpcfPermission("Anything")));
            Assert.Equal(0, SpcfAuthorizationManager.Permissions.Size);
        }

        [Fact]
        public void AnotherThreadWaitsUntilTheProviderIsLoaded()
        {
            Configure(typeof(GatedAuthorizationProvider), "");
            // LongRunning gives the first check its own thread, where it stays blocked inside
            // Initialize.
            Task<bool> first = Task.Factory.StartNew(() => SpcfAuthorizationManager.CheckPermission(new SpcfPermission("A")), TaskCreationOptions.LongRunning);
            // Waits up to 5000 ms for Initialize to begin. False means the first call never
            // reached the provider.
            Assert.True(GatedAuthorizationProvider.Entered.Wait(5000));

            // Release comes 200 ms later, so the check on the next line starts while Initialize is
            // still blocked. That check must wait for loading: a check answered before Release
            // would return false.
            Task.Delay(200).ContinueWith(delay => GatedAuthorizationProvider.Release.Set());
            Assert.True(SpcfAuthorizationManager.CheckPermission(new SpcfPermission("A")));
            // Result blocks until the first task finishes, and it too must see the initialized
            // provider.
            Assert.True(first.Result);
        }

        [Fact]
        public void NoProviderDefinedStopsTheManager()
        {
            // Configure is never called, so no provider is defined, and the first check fails as
            // an initialization error.
            Assert.IsType<SpcfAuthorizationManagerInitException>(CheckFailure("A").InnerException);
        }
    }
}
