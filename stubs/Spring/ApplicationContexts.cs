// Stand-in for Spring.NET (not served by any package registry here): the application contexts
// that the component factory wraps.
using System;
using System.Collections;
using System.IO;
using Spring.Core.IO;
using Spring.Objects;
using Spring.Objects.Factory.Support;
using Spring.Objects.Factory.Xml;

namespace Spring.Context.Support
{
    /// <summary>
    /// A context over one object factory.
    /// </summary>
    public abstract class AbstractApplicationContext : IDisposable
    {
        private readonly DefaultListableObjectFactory mObjectFactory = new DefaultListableObjectFactory();

        public DefaultListableObjectFactory ObjectFactory
        {
            get { return mObjectFactory; }
        }

        public object GetObject(string name)
        {
            return mObjectFactory.GetObject(name);
        }

        public object GetObject(string name, Type requiredType)
        {
            return mObjectFactory.GetObject(name, requiredType);
        }

        public IDictionary GetObjectsOfType(Type type)
        {
            return mObjectFactory.GetObjectsOfType(type, true);
        }

        public bool ContainsObject(string name)
        {
            return mObjectFactory.ContainsObject(name);
        }

        public Type GetType(string name)
        {
            return mObjectFactory.GetType(name);
        }

        /// <summary>
        /// Makes the singletons that are not lazy, once the definitions are in.
        /// </summary>
        public void Refresh()
        {
            mObjectFactory.PreInstantiateSingletons();
        }

        public void Dispose()
        {
            mObjectFactory.DestroySingletons();
        }
    }

    /// <summary>
    /// A context that takes its definitions from a reader and is then refreshed by its caller.
    /// </summary>
    public class GenericApplicationContext : AbstractApplicationContext, IObjectDefinitionRegistry
    {
        public void RegisterObjectDefinition(string name, ObjectDefinition definition)
        {
            ObjectFactory.RegisterObjectDefinition(name, definition);
        }
    }

    /// <summary>
    /// A context loaded and refreshed from definition files named "file://" + path.
    /// </summary>
    public class XmlApplicationContext : GenericApplicationContext
    {
        public XmlApplicationContext(string[] configurationLocations)
        {
            XmlObjectDefinitionReader reader = new XmlObjectDefinitionReader(this);
            foreach (string location in configurationLocations)
            {
                string path = location.StartsWith("file://") ? location.Substring("file://".Length) : location;
                FileStream stream;
                try
                {
                    stream = File.OpenRead(path);
                }
                catch (Exception e)
                {
                    throw new ObjectsException("Cannot open object definitions at " + location + ": " + e.Message, e);
                }
                using (stream)
                {
                    reader.LoadObjectDefinitions(new InputStreamResource(stream, location));
                }
            }
            Refresh();
        }
    }
}
