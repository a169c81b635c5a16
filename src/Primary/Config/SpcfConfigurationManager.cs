using System;
using System.IO;
using System.Xml;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Primary.Config.Util;

namespace Intuit.Spc.Foundations.Primary.Config
{
    /// <summary>
    /// Reads and stores configuration modules. Each module is one file in the current folder,
    /// &lt;moduleId&gt;.config, holding
    /// &lt;configuration&gt;&lt;entry key="…"&gt;text&lt;/entry&gt;…&lt;/configuration&gt;.
    /// </summary>
    public class SpcfConfigurationManager
    {
        private static readonly SpcfConfigurationManager sInstance = new SpcfConfigurationManager();

        private SpcfConfigurationManager() { }

        public static SpcfConfigurationManager Instance
        {
            get { return sInstance; }
        }

        /// <summary>
        /// Reads a module's entries.
        /// </summary>
        /// <param name="moduleId">The module's id.</param>
        /// <returns>The module's entries; a module with no file has none.</returns>
        /// <exception cref="SpcfConfigModuleException">If the file cannot be read or parsed.</exception>
        public virtual ISpcfConfiguration GetConfiguration(string moduleId)
        {
            SpcfInMemoryConfiguration configuration = new SpcfInMemoryConfiguration();
            string path = GetPath(moduleId);
            if (!File.Exists(path))
            {
                return configuration;
            }
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(path);
                foreach (XmlElement entry in document.DocumentElement.GetElementsByTagName("entry"))
                {
                    configuration.SetString(entry.GetAttribute("key"), entry.InnerText);
                }
            }
            catch (Exception e)
            {
                throw new SpcfConfigModuleException("Cannot read configuration module '" + moduleId + "' from " + path + ".", e);
            }
            return configuration;
        }

        /// <summary>
        /// Writes the module's file anew with the configuration's entries.
        /// </summary>
        /// <param name="moduleId">The module's id.</param>
        /// <param name="configuration">The entries to store, the module's whole content.</param>
        /// <exception cref="SpcfConfigModuleException">If the file cannot be written.</exception>
        public virtual void StoreConfiguration(string moduleId, ISpcfImmutableConfiguration configuration)
        {
            string path = GetPath(moduleId);
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                using (XmlWriter writer = XmlWriter.Create(path, settings))
                {
                    writer.WriteStartElement("configuration");
                    ISpcfIterator<SpcfPair<String, Object>> entries = configuration.ConfigurationEntries.Iterator;
                    while (entries.HasNext())
                    {
                        SpcfPair<String, Object> entry = entries.Next();
                        writer.WriteStartElement("entry");
                        writer.WriteAttributeString("key", entry.KeyItem);
                        writer.WriteString(Convert.ToString(entry.ValueItem));
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
            }
            catch (Exception e)
            {
                throw new SpcfConfigModuleException("Cannot store configuration module '" + moduleId + "' to " + path + ".", e);
            }
        }

        private static string GetPath(string moduleId)
        {
            return Path.Combine(Directory.GetCurrentDirectory(), moduleId + ".config");
        }
    }
}
