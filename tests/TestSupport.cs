using System;
using System.IO;
using System.Reflection;
using Intuit.Spc.Foundations.Component.Context;
using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.Component.Managed;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Io;
using Intuit.Spc.Foundations.Portability.Security;
using Intuit.Spc.Foundations.Primary.Config;
using Intuit.Spc.Foundations.Primary.Config.Util;

namespace Intuit.Spc.Foundations.Tests
{
    /// <summary>
    /// Files and singleton resets that the tests share.
    /// </summary>
    internal static class TestSupport
    {
        /// <summary>
        /// Component definitions of the given object elements, in a new temporary file.
        /// </summary>
        internal static SpcfFile WriteDefinitions(string objects)
        {
            string path = Path.Combine(Path.GetTempPath(), "spcf-tests-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, "<objects xmlns=\"http://www.springframework.net\">" + objects + "</objects>");
            return SpcfFile.CreateFile(path);
        }

        /// <summary>
        /// An object element for the given type.
        /// </summary>
        internal static string Object(string id, Type type, string attributesAndBody)
        {
            return "<object id=\"" + id + "\" type=\"" + type.FullName + ", " + type.Assembly.GetName().Name + "\" " + attributesAndBody + "</object>";
        }

        /// <summary>
        /// Stores one entry as the whole of a configuration module.
        /// </summary>
        internal static void StoreConfiguration(string moduleId, string key, string value)
        {
            SpcfInMemoryConfiguration configuration = new SpcfInMemoryConfiguration();
            configuration.SetString(key, value);
            SpcfConfigurationManager.Instance.StoreConfiguration(moduleId, configuration);
        }

        /// <summary>
        /// Deletes the file of a configuration module.
        /// </summary>
        internal static void DeleteConfiguration(string moduleId)
        {
            File.Delete(moduleId + ".config");
        }

        /// <summary>
        /// Makes a principal with the given roles the current one.
        /// </summary>
        internal static SpcfPrincipal SetPrincipal(string id, string realmId, params string[] roles)
        {
            SpcfList<SpcfRole> roleList = SpcfArrayList<object>.CreateInstance<SpcfRole>();
            foreach (string role in roles)
            {
                roleList.Add(new SpcfRole(role));
            }
            SpcfPrincipal.Current = new SpcfPrincipal(id, id + " name", roleList, new SpcfRealm(realmId));
            return SpcfPrincipal.Current;
        }

        /// <summary>
        /// Drops the component factory and the application context, through the library's own
        /// reset hooks.
        /// </summary>
        internal static void ResetFactoryAndContext()
        {
            SpcfComponentFactory.Reset();
            typeof(SpcfAppContext).GetMethod("ResetInstance", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }
    }

    /// <summary>
    /// A component with a value, a ref and a default flag, as definitions set them.
    /// </summary>
    public class TestComponent : Intuit.Spc.Foundations.Component.ISpcfComponent
    {
        public string Label { get; set; }

        public TestComponent Peer { get; set; }

        public bool Default { get; set; }

        public bool IsDefault()
        {
            return Default;
        }
    }

    /// <summary>
    /// A managed component that records its lifecycle calls and can be told to fail.
    /// </summary>
    public class TestManaged : SpcfManagedComponent
    {
        public bool Fail { get; set; }

        public string Calls { get; set; } = "";

        protected override void DoStart() { Record("start"); }

        protected override void DoStop() { Record("stop"); }

        protected override void DoPause() { Record("pause"); }

        protected override void DoResume() { Record("resume"); }

        protected override void DoReset() { Record("reset"); }

        private void Record(string call)
        {
            if (Fail)
            {
                throw new InvalidOperationException(call + " failed");
            }
            Calls += call + ";";
        }
    }
}
