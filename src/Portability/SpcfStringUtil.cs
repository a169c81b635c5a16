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
        /// <param name="text">The text to split.</param>
        /// <param name="separator">The separator, taken literally.</param>
        /// <returns>The parts.</returns>
        public static string[] Split(string text, string separator)
        {
            return text.Split(new string[] { separator }, StringSplitOptions.None);
        }

        /// <summary>
        /// Replaces every match of the regular expression.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="regex">The regular expression.</param>
        /// <param name="replacement">The replacement, which may refer to groups.</param>
        /// <returns>The text with the matches replaced.</returns>
        public static string GetReplaceAll(string text, string regex, string replacement)
        {
            return Regex.Replace(text, regex, replacement);
        }

        /// <summary>
        /// Encodes text as UTF-8.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>Its UTF-8 bytes.</returns>
        public static byte[] GetBytes(string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }
    }
}
