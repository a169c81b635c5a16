// Stand-in for Spring.NET (not served by any package registry here): the registry of object
// definitions and the factory that makes and caches the objects they describe.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Spring.Objects.Factory.Support
{
    /// <summary>
    /// One object definition: its type, whether it is a shared singleton, whether a refresh may
    /// make it early, and the properties set on each new instance.
    /// </summary>
    public class ObjectDefinition
    {
        public Type ObjectType;
        public bool IsSingleton = true;
        public bool IsLazyInit;
        /// <summary>Property name, then a literal value or the name of another object.</summary>
        public readonly List<KeyValuePair<string, KeyValuePair<string, string>>> Properties =
            new List<KeyValuePair<string, KeyValuePair<string, string>>>();
    }

    /// <summary>
    /// Takes object definitions by name.
    /// </summary>
    public interface IObjectDefinitionRegistry
    {
        void RegisterObjectDefinition(string name, ObjectDefinition definition);
    }

    /// <summary>
    /// Makes objects from their definitions: a singleton once, any other anew at each request.
    /// </summary>
    public class DefaultListableObjectFactory : IObjectDefinitionRegistry
    {
        private readonly Dictionary<string, ObjectDefinition> mDefinitions = new Dictionary<string, ObjectDefinition>();
        private readonly Dictionary<string, object> mSingletons = new Dictionary<string, object>();
        private readonly object mSyncObject = new object();

        public void RegisterObjectDefinition(string name, ObjectDefinition definition)
        {
            lock (mSyncObject)
            {
                mDefinitions[name] = definition;
            }
        }

        public bool ContainsObject(string name)
        {
            lock (mSyncObject)
            {
                return mDefinitions.ContainsKey(name);
            }
        }

        public Type GetType(string name)
        {
            return GetDefinition(name).ObjectType;
        }

        public object GetObject(string name)
        {
            ObjectDefinition definition = GetDefinition(name);
            if (!definition.IsSingleton)
            {
                return CreateObject(name, definition);
            }
            lock (mSyncObject)
            {
                object singleton;
                if (!mSingletons.TryGetValue(name, out singleton))
                {
                    singleton = CreateObject(name, definition);
                    mSingletons[name] = singleton;
                }
                return singleton;
            }
        }

        public object GetObject(string name, Type requiredType)
        {
            object result = GetObject(name);
            if (!requiredType.IsInstanceOfType(result))
            {
                throw new ObjectNotOfRequiredTypeException(name, requiredType, result);
            }
            return result;
        }

        public IDictionary GetObjectsOfType(Type type, bool includePrototypes)
        {
            List<string> names = new List<string>();
            lock (mSyncObject)
            {
                foreach (KeyValuePair<string, ObjectDefinition> entry in mDefinitions)
                {
                    if (type.IsAssignableFrom(entry.Value.ObjectType) && (includePrototypes || entry.Value.IsSingleton))
                    {
                        names.Add(entry.Key);
                    }
                }
            }
            IDictionary result = new Dictionary<string, object>();
            foreach (string name in names)
            {
                result[name] = GetObject(name);
            }
            return result;
        }

        /// <summary>
        /// Makes every singleton that is not lazy.
        /// </summary>
        public void PreInstantiateSingletons()
        {
            List<string> names = new List<string>();
            lock (mSyncObject)
            {
                foreach (KeyValuePair<string, ObjectDefinition> entry in mDefinitions)
                {
                    if (entry.Value.IsSingleton && !entry.Value.IsLazyInit)
                    {
                        names.Add(entry.Key);
                    }
                }
            }
            foreach (string name in names)
            {
                GetObject(name);
            }
        }

        /// <summary>
        /// Drops the singletons made so far.
        /// </summary>
        public void DestroySingletons()
        {
            lock (mSyncObject)
            {
                // This stub only empties the cache; Spring.NET also disposes the singletons that
                // implement IDisposable.
                mSingletons.Clear();
            }
        }

        private ObjectDefinition GetDefinition(string name)
        {
            lock (mSyncObject)
            {
                ObjectDefinition definition;
                if (name == null || !mDefinitions.TryGetValue(name, out definition))
                {
                    throw new NoSuchObjectDefinitionException(name);
                }
                return definition;
            }
        }

        private object CreateObject(string name, ObjectDefinition definition)
        {
            object instance;
            try
            {
                // This stub uses only the parameterless constructor; Spring.NET can also pass
                // constructor arguments from the definition.
                instance = Activator.CreateInstance(definition.ObjectType);
            }
            catch (Exception e)
            {
                throw new ObjectsException("Error creating object '" + name + "': " + e.Message, e);
            }
            foreach (KeyValuePair<string, KeyValuePair<string, string>> property in definition.Properties)
            {
                PropertyInfo info = definition.ObjectType.GetProperty(property.Key, BindingFlags.Public | BindingFlags.Instance);
                if (info == null || !info.CanWrite)
                {
                    throw new ObjectsException("Object '" + name + "' has no writable property '" + property.Key + "'.");
                }
                // The stub takes only a literal value or a reference to another object; Spring.NET
                // also accepts nested objects and collections as property values.
                object value = property.Value.Value != null
                    ? GetObject(property.Value.Value)
                    : ConvertValue(name, info, property.Value.Key);
                try
                {
                    info.SetValue(instance, value);
                }
                catch (Exception e)
                {
                    throw new ObjectsException("Error setting property '" + property.Key + "' of object '" + name + "': " + e.Message, e);
                }
            }
            return instance;
        }

        private static object ConvertValue(string name, PropertyInfo info, string text)
        {
            if (info.PropertyType.IsAssignableFrom(typeof(string)))
            {
                return text;
            }
            try
            {
                return TypeDescriptor.GetConverter(info.PropertyType).ConvertFromInvariantString(text);
            }
            catch (Exception e)
            {
                throw new ObjectsException("Value '" + text + "' of property '" + info.Name + "' of object '" + name + "' does not convert to " + info.PropertyType + ".", e);
            }
        }
    }
}
