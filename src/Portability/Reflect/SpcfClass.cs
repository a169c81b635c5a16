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
        /// The <see cref="SpcfClass"/> of the given type.
        /// </summary>
        public static SpcfClass CreateInstance(Type type)
        {
            SpcfParamValidator.CheckIsNotNull(type, "type");
            return new SpcfClass(type);
        }

        public static object CreateInstanceFromName(string assemblyName, string fullClassName)
        {
            return CreateInstanceFromName(assemblyName, fullClassName, false);
        }

        /// <summary>
        /// Loads the named assembly (an empty or null name is this library), finds the class in it
        /// and makes an instance with its public parameterless constructor.
        /// </summary>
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
        /// The given assembly name with the version, culture and public key token of the type's
        /// assembly.
        /// </summary>
        public static string CreateAssemblyFullName(string assemblyName, Type type)
        {
            AssemblyName typeAssembly = type.Assembly.GetName();
            byte[] token = typeAssembly.GetPublicKeyToken();
            string culture = string.IsNullOrEmpty(typeAssembly.CultureName) ? "neutral" : typeAssembly.CultureName;
            string tokenText = token == null || token.Length == 0 ? "null" : Convert.ToHexString(token).ToLower(CultureInfo.InvariantCulture);
            return assemblyName + ", Version=" + typeAssembly.Version + ", Culture=" + culture + ", PublicKeyToken=" + tokenText;
        }

        /// <summary>
        /// True when a value of the type can be used where the base type is wanted.
        /// </summary>
        public static bool AreAssignable(Type baseType, Type type)
        {
            return baseType.IsAssignableFrom(type);
        }

        public static string GetFullName(Type type)
        {
            return type.FullName;
        }
    }
}
