// Stand-in for Spring.NET (not served by any package registry here): reads object definitions
// from an <objects> document into a registry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Spring.Core.IO;
using Spring.Objects.Factory.Support;

namespace Spring.Core.IO
{
    /// <summary>
    /// A source of bytes for definitions.
    /// </summary>
    public interface IResource
    {
        Stream InputStream { get; }
    }

    /// <summary>
    /// A resource over a stream that is already open.
    /// </summary>
    public class InputStreamResource : IResource
    {
        private readonly Stream mStream;

        /// <summary>
        /// This stub ignores the description; Spring.NET's InputStreamResource keeps it as its
        /// Description.
        /// </summary>
        public InputStreamResource(Stream inputStream, string description)
        {
            mStream = inputStream;
        }

        public Stream InputStream
        {
            get { return mStream; }
        }
    }
}

namespace Spring.Objects.Factory.Xml
{
    /// <summary>
    /// Reads &lt;objects&gt; with &lt;object id type singleton lazy-init&gt; children, each holding
    /// &lt;property name value|ref&gt; elements.
    /// </summary>
    public class XmlObjectDefinitionReader
    {
        private readonly IObjectDefinitionRegistry mRegistry;

        public XmlObjectDefinitionReader(IObjectDefinitionRegistry registry)
        {
            mRegistry = registry;
        }

        public int LoadObjectDefinitions(IResource resource)
        {
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(resource.InputStream);
            }
            catch (Exception e)
            {
                throw new ObjectsException("Object definitions are not well-formed XML: " + e.Message, e);
            }
            if (document.DocumentElement.LocalName != "objects")
            {
                throw new ObjectsException("The root element of object definitions must be <objects>.");
            }
            int count = 0;
            foreach (XmlElement element in ChildElements(document.DocumentElement, "object"))
            {
                string id = element.GetAttribute("id");
                string typeName = element.GetAttribute("type");
                ObjectDefinition definition = new ObjectDefinition();
                definition.ObjectType = Type.GetType(typeName, false);
                if (id == "" || definition.ObjectType == null)
                {
                    throw new ObjectsException("Object '" + id + "' needs an id and a type that resolves; '" + typeName + "' does not.");
                }
                definition.IsSingleton = element.GetAttribute("singleton") != "false";
                definition.IsLazyInit = element.GetAttribute("lazy-init") == "true";
                foreach (XmlElement property in ChildElements(element, "property"))
                {
                    string reference = property.HasAttribute("ref") ? property.GetAttribute("ref") : null;
                    definition.Properties.Add(new KeyValuePair<string, KeyValuePair<string, string>>(property.GetAttribute("name"),
                        new KeyValuePair<string, string>(property.GetAttribute("value"), reference)));
                }
                mRegistry.RegisterObjectDefinition(id, definition);
                count++;
            }
            return count;
        }

        private static List<XmlElement> ChildElements(XmlElement parent, string name)
        {
            List<XmlElement> result = new List<XmlElement>();
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                {
                    continue;
                }
                if (element.LocalName != name)
                {
                    // Any other child, such as constructor-arg or import, throws in this stub,
                    // whereas Spring.NET reads those elements.
                    throw new ObjectsException("Unsupported element <" + element.LocalName + "> in <" + parent.LocalName + ">.");
                }
                result.Add(element);
            }
            return result;
        }
    }
}
