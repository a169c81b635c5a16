using System.Text.RegularExpressions;

namespace Intuit.Spc.Foundations.Portability.Text.RegularExpressions
{
    /// <summary>
    /// A compiled regular expression.
    /// </summary>
    public class SpcfPattern
    {
        private readonly Regex mRegex;

        private SpcfPattern(Regex regex)
        {
            mRegex = regex;
        }

        /// <summary>
        /// Compiles a regular expression with the default options.
        /// </summary>
        /// <param name="regex">The expression.</param>
        /// <returns>The pattern.</returns>
        public static SpcfPattern CreateInstance(string regex)
        {
            return new SpcfPattern(new Regex(regex));
        }

        /// <summary>
        /// Compiles a regular expression with the given options.
        /// </summary>
        /// <param name="regex">The expression.</param>
        /// <param name="options">Bits of .NET's RegexOptions.</param>
        /// <returns>The pattern.</returns>
        public static SpcfPattern CreateInstance(string regex, int options)
        {
            return new SpcfPattern(new Regex(regex, (RegexOptions)options));
        }

        /// <summary>
        /// Makes a matcher that finds this pattern in the text.
        /// </summary>
        /// <param name="input">The text.</param>
        /// <returns>The matcher, before its first match.</returns>
        public virtual SpcfMatcher Matcher(string input)
        {
            return new SpcfMatcher(mRegex, input);
        }
    }
}
