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

        public static SpcfXmlDefaultNamespaceResolver CreateInstance()
        {
            return new SpcfXmlDefaultNamespaceResolver();
        }

        public virtual string GetTypeName(Type type)
        {
            return type.AssemblyQualifiedName;
        }

        /// <summary>
        /// The type of a recorded name; an unknown name throws.
        /// </summary>
        public virtual Type GetType(string typeName)
        {
            return Type.GetType(typeName, true);
        }
    }
}
