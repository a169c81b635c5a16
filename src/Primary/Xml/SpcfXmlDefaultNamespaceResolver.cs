using System;

namespace Intuit.Spc.Foundations.Primary.Xml
{
    /// <summary>
    /// Resolves the name under which XML records a .NET type, and the type back from that name:
    /// by default the type's assembly-qualified name.
    /// </summary>
    public class SpcfXmlDefaultNamespaceResolver
    {
        protected SpcfXmlDefaultNamespaceResolver() { }

        /// <summary>
        /// Makes a resolver that records assembly-qualified names.
        /// </summary>
        /// <returns>The resolver.</returns>
        public static SpcfXmlDefaultNamespaceResolver CreateInstance()
        {
            return new SpcfXmlDefaultNamespaceResolver();
        }

        /// <summary>
        /// Gives the name under which XML records a type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Its assembly-qualified name.</returns>
        public virtual string GetTypeName(Type type)
        {
            return type.AssemblyQualifiedName;
        }

        /// <summary>
        /// Gives the type of a recorded name; an unknown name throws.
        /// </summary>
        /// <param name="typeName">The recorded name.</param>
        /// <returns>The type.</returns>
        public virtual Type GetType(string typeName)
        {
            return Type.GetType(typeName, true);
        }
    }
}
