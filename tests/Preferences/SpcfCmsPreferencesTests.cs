/*
 * Tests the preferences provider that keeps preference sets in two configuration modules, one for
 * object data and one for version data, and reads them back from those modules. Each test deletes
 * both module files before and after it runs. The constructor makes a fresh provider the manager's
 * provider and sets principal u1 in realm r1, so user and realm sets resolve to that pair.
 * TestOnlyResetInstance drops what the provider holds in memory, so a read made after it has to
 * come from the module files. Context and Values build the arguments for direct provider calls.
 */
using System;
using System.Reflection;
using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.Component.Preferences;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Security;
using Xunit;

namespace Intuit.Spc.Foundations.Tests.Preferences
{
    /// <summary>
    /// A preferences subclass of a caller's, made by library and class name.
    /// </summary>
    public class ShopPreferences : SpcfPreferences
    {
        /// <summary>
        /// The overload test reads this property to show that the loaded object really is a
        /// ShopPreferences carrying the stored "currency" value.
        /// </summary>
        public string Currency
        {
            get { return GetValueString("currency"); }
        }
    }

    public class SpcfCmsPreferencesTests : IDisposable
    {
        /// <summary>
        /// Tests call this provider directly, and the manager reaches the same instance through
        /// SpcfPreferencesManager.Provider.
        /// </summary>
        private readonly SpcfCmsPreferencesProvider mProvider = new SpcfCmsPreferencesProvider();

        public SpcfCmsPreferencesTests()
        {
            // Deleting first keeps a module file left behind by an earlier run from leaking
            // entries into this test.
            DeleteStore();
            // Provider is static, so every SpcfPreferencesManager call in a test goes through
            // mProvider until the next test replaces it.
            SpcfPreferencesManager.Provider = mProvider;
            // User sets are keyed by this principal's id and realm sets by its realm, as
            // UserAndRealmSetsStayApart shows.
            TestSupport.SetPrincipal("u1", "r1");
        }

        public void Dispose()
        {
            DeleteStore();
            TestSupport.ResetFactoryAndContext();
            SpcfPrincipal.Current = null;
        }

        private static void DeleteStore()
        {
            TestSupport.DeleteConfiguration(SpcfCmsPreferencesProvider.SpcfCmsPreferencesObjectDataModuleId);
            TestSupport.DeleteConfiguration(SpcfCmsPreferencesProvider.SpcfCmsPreferencesVersionDataModuleId);
            // Removing the files alone is not enough, because the provider could still serve the
            // old data from memory.
            SpcfCmsPreferencesProvider.TestOnlyResetInstance();
        }

        private static SpcfPreferencesContext Context(SpcfPreferencesTypeEnum type, string itemId)
        {
            SpcfPreferencesContext context = SpcfPreferencesContext.CreateInstance(type);
            // A null itemId leaves ItemId null. Any other value is parsed by
            // SpcfUniqueId.CreateInstance.
            context.ItemId = itemId == null ? null : SpcfUniqueId.CreateInstance(itemId);
            return context;
        }

        private static SpcfList<object> Values(params object[] values)
        {
            SpcfList<object> list = SpcfArrayList<object>.CreateInstance<object>();
            foreach (object value in values)
            {
                list.Add(value);
            }
            return list;
        }

        [Fact]
        public void SavedPreferencesComeBackWithTheirTypesInANewProcess()
        {
            SpcfPreferences user = SpcfPreferencesManager.CreateUserPreferences("shop");
            // The (object) casts choose the Add overload that takes an object value, rather than
            // the string or list overloads also used in this test.
            user.Add("age", (object)42);
            // The list mixes a string, an int and a null, so the reload can check element types
            // and a null item.
            user.Add("tags", Values("a", 7, null));
            user.Add("since", (object)new DateTime(2026, 3, 9, 14, 30, 5, 250));
            user.Add("span", (object)TimeSpan.FromMinutes(90));
            Guid id = Guid.NewGuid();
            user.Add("id", (object)id);
            user.Save();
            SpcfPreferences master = SpcfPreferencesManager.CreateDefaultMasterPreferences("shop");
            master.Add("name", "Default");
            master.Save();
            // Saving the default master set does not create a current master set.
            Assert.False(SpcfPreferencesManager.Exists("shop", SpcfPreferencesTypeEnum.CurrentMasterPreferences));

            // From here on, every value has to be read back from the module files, as in a new
            // process.
            SpcfCmsPreferencesProvider.TestOnlyResetInstance();

            Assert.Equal("Default", SpcfPreferencesManager.GetDefaultMasterPreferences("shop").GetValueString("name"));
            SpcfPreferences loaded = SpcfPreferencesManager.GetUserPreferences("shop");
            // Assert.Equal on object compares with Equals, so this passes only if 42 comes back as
            // an int, not as a string or a long.
            Assert.Equal(42, loaded.GetValueObject("age"));
            SpcfList<object> tags = loaded.GetValueList("tags");
            Assert.Equal(3, tags.Size);
            Assert.Equal(7, tags.GetItem(1));
            Assert.Null(tags.GetItem(2));
            // The milliseconds (250) must survive the round trip, not only the whole seconds.
            Assert.Equal(new DateTime(2026, 3, 9, 14, 30, 5, 250), loaded.GetValueObject("since"));
            Assert.Equal(TimeSpan.FromMinutes(90), loaded.GetValueObject("span"));
            Assert.Equal(id, loaded.GetValueObject("id"));
            // A set that was never saved makes the lookup throw, rather than return an empty set.
            Assert.Throws<SpcfPreferencesNotFoundException>(() => SpcfPreferencesManager.GetCurrentMasterPreferences("shop"));
        }

        [Fact]
        public void UserAndRealmSetsStayApart()
        {
            SpcfPreferencesManager.CreateUserPreferences("ui").Save();
            SpcfPreferences realm = SpcfPreferencesManager.CreateRealmPreferences("ui");
            realm.Add("theme", "dark");
            realm.Save();
            // No Save follows, yet a user in the same realm is still expected to find this current
            // master set.
            SpcfPreferencesManager.CreateCurrentMasterPreferences("ui");

            // u2 in realm r1 finds the shared realm set and the current master set, but not u1's
            // user set.
            TestSupport.SetPrincipal("u2", "r1");
            Assert.Throws<SpcfPreferencesNotFoundException>(() => SpcfPreferencesManager.GetUserPreferences("ui"));
            Assert.Equal("dark", SpcfPreferencesManager.GetRealmPreferences("ui").GetValueString("theme"));
            Assert.NotNull(SpcfPreferencesManager.GetCurrentMasterPreferences("ui"));
            // u1 in realm r2 finds neither set, so the user set is keyed by realm as well as by
            // user id.
            TestSupport.SetPrincipal("u1", "r2");
            Assert.Throws<SpcfPreferencesNotFoundException>(() => SpcfPreferencesManager.GetRealmPreferences("ui"));
            Assert.Throws<SpcfPreferencesNotFoundException>(() => SpcfPreferencesManager.GetUserPreferences("ui"));
            TestSupport.SetPrincipal("u1", "r1");
            Assert.NotNull(SpcfPreferencesManager.GetUserPreferences("ui"));

            SpcfPrincipal.Current = null;
            // With no principal, the context cannot be resolved, and the error is an invalid
            // context rather than not-found.
            Assert.Throws<SpcfInvalidPreferencesContextException>(() => SpcfPreferencesManager.GetUserPreferences("ui"));
        }

        [Fact]
        public void ProviderReadsWritesCopiesAndDeletesEntries()
        {
            SpcfPreferencesContext first = Context(SpcfPreferencesTypeEnum.CurrentMasterPreferences, "11111111-1111-1111-1111-111111111111");
            SpcfPreferencesContext second = Context(SpcfPreferencesTypeEnum.CurrentMasterPreferences, "22222222-2222-2222-2222-222222222222");

            mProvider.SetEntry("p", first, "k", Values("v1"), false);
            mProvider.SetEntry("p", first, "n", Values(1, 2), true);
            Assert.Equal("v1", mProvider.GetEntry("p", first, "k").GetItem(0));
            // An unknown key in an existing set throws rather than returning null.
            Assert.Throws<SpcfPreferencesDataNotFoundException>(() => mProvider.GetEntry("p", first, "none"));

            // With false, Copy fills the empty second context with both keys, k and n.
            mProvider.Copy("p", first, second, false);
            Assert.Equal(2, mProvider.GetEntries("p", second).Entries.Size);
            SpcfMap<string, SpcfList<object>> replaced = SpcfHashMap<object, object>.CreateInstance<string, SpcfList<object>>();
            replaced.Add("k", Values("v2"));
            // SetEntries replaces the whole set, so second now holds only k = v2.
            mProvider.SetEntries("p", second, new SpcfPreferencesEntries(replaced, null));
            // With false, Copy leaves the existing k in second alone. With true, Copy overwrites
            // it with v1.
            mProvider.Copy("p", first, second, false);
            Assert.Equal("v2", mProvider.GetEntry("p", second, "k").GetItem(0));
            mProvider.Copy("p", first, second, true);
            Assert.Equal("v1", mProvider.GetEntry("p", second, "k").GetItem(0));

            // The resets between steps make each following call work from the module files, not
            // from memory.
            SpcfCmsPreferencesProvider.TestOnlyResetInstance();
            // Deleting with a context removes only that context's set of "p"; second keeps its
            // copy.
            mProvider.Delete("p", first);
            Assert.False(mProvider.Exists("p", first));
            SpcfCmsPreferencesProvider.TestOnlyResetInstance();
            mProvider.SetEntries("q", first, new SpcfPreferencesEntries(replaced, null));
            SpcfCmsPreferencesProvider.TestOnlyResetInstance();
            Assert.True(mProvider.Exists("p", second));
            SpcfCmsPreferencesProvider.TestOnlyResetInstance();
            // Delete with only a name removes "p" in every context, while set "q" is kept.
            mProvider.Delete("p");
            SpcfCmsPreferencesProvider.TestOnlyResetInstance();
            Assert.False(mProvider.Exists("p", second));
            Assert.True(mProvider.Exists("q", first));
            Assert.Throws<SpcfPreferencesDataNotFoundException>(() => mProvider.GetEntries("p", second));
        }

        [Fact]
        public void VersionIdsPersistAndWildcardsAndMigrationAreRefused()
        {
            // A fresh name guarantees that no earlier run left a version id under it.
            string id = "versioned-" + Guid.NewGuid().ToString("N");
            Assert.Null(mProvider.GetVersionId(id));
            mProvider.SetVersionId(id, "2.0");
            mProvider.SetVersionId("kept", "1.0");
            Assert.Equal("2.0", mProvider.GetVersionId(id));
            // A new process: nothing of the store is cached yet.
            typeof(SpcfCmsPreferencesProvider).GetField("sCmsDataCache", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Delete by name alone also removes that name's version id, while "kept" stays.
            new SpcfCmsPreferencesProvider().Delete(id);
            Assert.Null(mProvider.GetVersionId(id));
            Assert.Equal("1.0", mProvider.GetVersionId("kept"));

            SpcfPreferencesContext concrete = Context(SpcfPreferencesTypeEnum.DefaultMasterPreferences, null);
            SpcfPreferencesContext wildcard = Context(SpcfPreferencesTypeEnum.DefaultMasterPreferences, null);
            // The all-items wildcard is refused: Delete and Copy report bulk operations as
            // unsupported, and Exists reports an invalid context.
            wildcard.ItemId = SpcfPreferencesContext.AllItemsWildcard;
            Assert.Throws<SpcfBulkOperationsNotSupportedException>(() => mProvider.Delete("p", wildcard));
            Assert.Throws<SpcfBulkOperationsNotSupportedException>(() => mProvider.Copy("p", concrete, wildcard, true));
            Assert.Throws<SpcfInvalidPreferencesContextException>(() => mProvider.Exists("p", wildcard));
            // Migrate is refused outright, whatever version is passed.
            Assert.Throws<SpcfInvalidOperationException>(() => mProvider.Migrate("p", "3.0"));
        }

        [Fact]
        public void AStoreThatDoesNotParseOrHoldsForeignKeysFails()
        {
            string module = SpcfCmsPreferencesProvider.SpcfCmsPreferencesObjectDataModuleId + ".config";
            // The file parses, but a key without separators cannot be split into its parts, so the
            // read fails as an IO error.
            System.IO.File.WriteAllText(module, "<configuration><entry key=\"no-separators\">x</entry></configuration>");
            Assert.Throws<SpcfPreferencesIOException>(() => SpcfPreferencesManager.GetUserPreferences("shop"));

            // An unclosed element does not parse, which also comes back as an IO error.
            System.IO.File.WriteAllText(module, "<configuration>");
            Assert.Throws<SpcfPreferencesIOException>(() => SpcfPreferencesManager.GetUserPreferences("shop"));
        }

        [Fact]
        public void GetPreferencesGivesTheDefinedComponentLoadedWhenStored()
        {
            // "settings" is a non-singleton SpcfPreferences whose Provider property refers to the
            // "cms" component.
            SpcfComponentFactory.GetInstance(TestSupport.WriteDefinitions(
                TestSupport.Object("cms", typeof(SpcfCmsPreferencesProvider), ">")
                + TestSupport.Object("settings", typeof(SpcfPreferences), "singleton=\"false\"><property name=\"Provider\" ref=\"cms\"/>")));
            SpcfPreferencesContext context = Context(SpcfPreferencesTypeEnum.CurrentMasterPreferences, null);

            // Nothing is stored for this context yet, so the manager returns a new, empty
            // instance.
            SpcfPreferences fresh = SpcfPreferencesManager.GetPreferences<SpcfPreferences>("settings", context);
            Assert.Equal(0, fresh.KeyList.Size);
            fresh.Add("mode", "fast");
            fresh.Save();

            SpcfPreferences loaded = SpcfPreferencesManager.GetPreferences<SpcfPreferences>("settings", context);
            // The second call builds another instance and loads the stored "mode" value into it.
            Assert.NotSame(fresh, loaded);
            Assert.Equal("fast", loaded.GetValueString("mode"));
            Assert.IsType<SpcfCmsPreferencesProvider>(SpcfPreferencesProvider.GetProvider<SpcfCmsPreferencesProvider>("cms"));
            // An id that is not defined makes both lookups throw an initialization exception.
            Assert.Throws<SpcfPreferencesInitializationException>(() => SpcfPreferencesManager.GetPreferences<SpcfPreferences>("none", context));
            Assert.Throws<SpcfPreferencesInitializationException>(() => SpcfPreferencesProvider.GetProvider<SpcfCmsPreferencesProvider>("none"));
        }

        [Fact]
        public void OverloadsWithAClassNameMakeAndLoadThatClass()
        {
            // The library is the assembly's simple name and the class is the type's full name, and
            // the manager instantiates that class.
            string library = typeof(ShopPreferences).Assembly.GetName().Name;
            ShopPreferences created = (ShopPreferences)SpcfPreferencesManager.CreateRealmPreferences("shop", library, typeof(ShopPreferences).FullName);
            created.Add("currency", "EUR");
            created.Save();

            ShopPreferences loaded = (ShopPreferences)SpcfPreferencesManager.GetRealmPreferences("shop", library, typeof(ShopPreferences).FullName);
            Assert.Equal("EUR", loaded.Currency);
            // Only a realm set was saved, so asking for a user set with the same class still
            // throws.
            Assert.Throws<SpcfPreferencesNotFoundException>(() => SpcfPreferencesManager.GetUserPreferences("shop", library, typeof(ShopPreferences).FullName));
        }

        [Fact]
        public void SaveAsDeleteAndValidateWorkThroughThePreferences()
        {
            SpcfPreferences prefs = SpcfPreferencesManager.CreateCurrentMasterPreferences("copy");
            prefs.Add("limit", (object)5);
            // The range is 0 to 3, both ends inclusive, so the stored 5 is invalid.
            prefs.GetValueValidatorList("limit").Add(new SpcfRangeValidator<int>(0, true, 3, true));
            Assert.False(prefs.IsValid());
            // Save does not check validity; the invalid set is still written.
            prefs.Save();

            SpcfPreferencesContext other = Context(SpcfPreferencesTypeEnum.CurrentMasterPreferences, "33333333-3333-3333-3333-333333333333");
            // SaveAs writes under the new context and makes that context the set's own.
            prefs.SaveAs(other);
            Assert.Same(other, prefs.Context);
            Assert.True(mProvider.Exists("copy", other));

            // Delete removes only the set at the current context and clears the in-memory keys.
            // The set at the null item id remains.
            prefs.Delete();
            Assert.False(mProvider.Exists("copy", other));
            Assert.True(SpcfPreferencesManager.Exists("copy", SpcfPreferencesTypeEnum.CurrentMasterPreferences));
            Assert.Equal(0, prefs.KeyList.Size);
            SpcfPreferencesContext wildcard = Context(SpcfPreferencesTypeEnum.CurrentMasterPreferences, null);
            wildcard.ItemId = SpcfPreferencesContext.AllItemsWildcard;
            // A rejected SaveAs leaves the previous context in place.
            Assert.Throws<SpcfInvalidPreferencesContextException>(() => prefs.SaveAs(wildcard));
            Assert.Same(other, prefs.Context);
        }
    }
}
