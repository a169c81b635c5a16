using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// String helpers.
    /// </summary>
    public static class SpcfStringUtil
    {
        /// <summary>
        /// Splits at each literal separator, keeping empty parts.
        /// </summary>
        public static string[] Split(string text, string separator)
        {
            return text.Split(new string[] { separator }, StringSplitOptions.None);
        }

        /// <summary>
        /// Replaces every match of the regular expression.
        /// </summary>
        public static string GetReplaceAll(string text, string regex, string replacement)
        {
            return Regex.Replace(text, regex, replacement);
        }

        /// <summary>
        /// The UTF-8 bytes of the text.
        /// </summary>
        public static byte[] GetBytes(string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }
    }
}
