using System;
using System.Globalization;
using System.Reflection;

namespace Intuit.Spc.Foundations.Portability.Reflect
{
    /// <summary>
    /// A type, and the making of instances by type name.
    /// </summary>
    public class SpcfClass
    {
        private readonly Type mType;

        private SpcfClass(Type type)
        {
            mType = type;
        }

        /// <summary>
        /// Gives the <see cref="SpcfClass"/> of a type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Its <see cref="SpcfClass"/>.</returns>
        public static SpcfClass CreateInstance(Type type)
        {
            SpcfParamValidator.CheckIsNotNull(type, "type");
            return new SpcfClass(type);
        }

        /// <summary>
        /// Makes an instance of a class named with the case it has.
        /// </summary>
        /// <param name="assemblyName">The assembly's name; empty or null for this library.</param>
        /// <param name="fullClassName">The class's full name.</param>
        /// <returns>The new instance.</returns>
        /// <exception cref="SpcfClassCreateInstanceException">If it cannot be made; the cause is inside.</exception>
        public static object CreateInstanceFromName(string assemblyName, string fullClassName)
        {
            return CreateInstanceFromName(assemblyName, fullClassName, false);
        }

        /// <summary>
        /// Loads the named assembly (an empty or null name is this library), finds the class in it
        /// and makes an instance with its public parameterless constructor.
        /// </summary>
        /// <param name="assemblyName">The assembly's name.</param>
        /// <param name="fullClassName">The class's full name.</param>
        /// <param name="ignoreCase">Whether the class name matches in any case.</param>
        /// <returns>The new instance.</returns>
        /// <exception cref="SpcfClassCreateInstanceException">If any step fails; the cause is inside.</exception>
        public static object CreateInstanceFromName(string assemblyName, string fullClassName, bool ignoreCase)
        {
            try
            {
                Assembly assembly = string.IsNullOrEmpty(assemblyName) ? typeof(SpcfClass).Assembly : Assembly.Load(assemblyName);
                Type type = assembly.GetType(fullClassName, true, ignoreCase);
                return Activator.CreateInstance(type);
            }
            catch (Exception e)
            {
                throw new SpcfClassCreateInstanceException("Cannot create an instance of " + fullClassName + " from assembly '" + assemblyName + "'.", e);
            }
        }

        /// <summary>
        /// Gives the full name of an assembly that shares the type's assembly's version, culture and
        /// public key token.
        /// </summary>
        /// <param name="assemblyName">The assembly's simple name.</param>
        /// <param name="type">A type of the assembly whose version, culture and key are used.</param>
        /// <returns>The name with the version, culture and public key token.</returns>
        public static string CreateAssemblyFullName(string assemblyName, Type type)
        {
            AssemblyName typeAssembly = type.Assembly.GetName();
            byte[] token = typeAssembly.GetPublicKeyToken();
            string culture = string.IsNullOrEmpty(typeAssembly.CultureName) ? "neutral" : typeAssembly.CultureName;
            string tokenText = token == null || token.Length == 0 ? "null" : Convert.ToHexString(token).ToLower(CultureInfo.InvariantCulture);
            return assemblyName + ", Version=" + typeAssembly.Version + ", Culture=" + culture + ", PublicKeyToken=" + tokenText;
        }

        /// <summary>
        /// Tells whether a value of the type can be used where the base type is wanted.
        /// </summary>
        /// <param name="baseType">The type wanted.</param>
        /// <param name="type">The type of the value.</param>
        /// <returns>True when it can.</returns>
        public static bool AreAssignable(Type baseType, Type type)
        {
            return baseType.IsAssignableFrom(type);
        }

        /// <summary>
        /// Gives a type's name with its namespace.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Its full name.</returns>
        public static string GetFullName(Type type)
        {
            return type.FullName;
        }
    }
}
