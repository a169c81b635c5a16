using System;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// Checks of method parameters; each failure is a <see cref="SpcfIllegalArgumentException"/>
    /// naming the parameter.
    /// </summary>
    public static class SpcfParamValidator
    {
        /// <summary>
        /// Checks that a parameter is not null.
        /// </summary>
        /// <param name="value">The parameter's value.</param>
        /// <param name="name">The parameter's name.</param>
        public static void CheckIsNotNull(object value, string name)
        {
            if (value == null)
            {
                throw new SpcfIllegalArgumentException("Parameter '" + name + "' must not be null.");
            }
        }

        /// <summary>
        /// Checks that a string parameter is neither null nor only white space.
        /// </summary>
        /// <param name="value">The parameter's value.</param>
        /// <param name="name">The parameter's name.</param>
        public static void CheckIsNotNullOrBlankString(string value, string name)
        {
            if (value == null || value.Trim().Length == 0)
            {
                throw new SpcfIllegalArgumentException("Parameter '" + name + "' must not be null or blank.");
            }
        }

        /// <summary>
        /// Checks that an array parameter is neither null nor empty.
        /// </summary>
        /// <param name="value">The parameter's value.</param>
        /// <param name="name">The parameter's name.</param>
        public static void CheckIsNotNullOrEmptyArray(Array value, string name)
        {
            if (value == null || value.Length == 0)
            {
                throw new SpcfIllegalArgumentException("Parameter '" + name + "' must not be null or empty.");
            }
        }
    }
}
