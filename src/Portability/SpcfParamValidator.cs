using System;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// Checks of method parameters; each failure is a <see cref="SpcfIllegalArgumentException"/>
    /// naming the parameter.
    /// </summary>
    public static class SpcfParamValidator
    {
        public static void CheckIsNotNull(object value, string name)
        {
            if (value == null)
            {
                throw new SpcfIllegalArgumentException("Parameter '" + name + "' must not be null.");
            }
        }

        public static void CheckIsNotNullOrBlankString(string value, string name)
        {
            if (value == null || value.Trim().Length == 0)
            {
                throw new SpcfIllegalArgumentException("Parameter '" + name + "' must not be null or blank.");
            }
        }

        public static void CheckIsNotNullOrEmptyArray(Array value, string name)
        {
            if (value == null || value.Length == 0)
            {
                throw new SpcfIllegalArgumentException("Parameter '" + name + "' must not be null or empty.");
            }
        }
    }
}
