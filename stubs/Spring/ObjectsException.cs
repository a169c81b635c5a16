// Stand-in for Spring.NET (not served by any package registry here): the exceptions that the
// library catches from the object factory.
using System;

namespace Spring.Objects
{
    /// <summary>
    /// Base of every error that the object factory raises.
    /// </summary>
    public class ObjectsException : Exception
    {
        public ObjectsException(string message) : base(message) { }

        public ObjectsException(string message, Exception innerException) : base(message, innerException) { }
    }
}

namespace Spring.Objects.Factory
{
    /// <summary>
    /// Raised when a name has no object definition.
    /// </summary>
    public class NoSuchObjectDefinitionException : ObjectsException
    {
        public NoSuchObjectDefinitionException(string name)
            : base("No object named '" + name + "' is defined.") { }
    }

    /// <summary>
    /// Raised when an object is not of the type that the caller requires.
    /// </summary>
    public class ObjectNotOfRequiredTypeException : ObjectsException
    {
        public ObjectNotOfRequiredTypeException(string name, Type requiredType, object actual)
            : base("Object named '" + name + "' must be of type " + requiredType + ", but was " + actual.GetType() + ".") { }
    }

    /// <summary>
    /// Helpers over an object factory.
    /// </summary>
    public static class ObjectFactoryUtils
    {
        /// <summary>
        /// Name to object of every definition of the given type; singletons only unless
        /// prototypes are included. The stand-in has no factory objects and no parent factories.
        /// </summary>
        public static System.Collections.IDictionary ObjectsOfTypeIncludingAncestors(Support.DefaultListableObjectFactory factory,
            Type type, bool includePrototypes, bool includeFactoryObjects)
        {
            return factory.GetObjectsOfType(type, includePrototypes);
        }
    }
}
