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

        public static SpcfPattern CreateInstance(string regex)
        {
            return new SpcfPattern(new Regex(regex));
        }

        /// <param name="regex">The expression.</param>
        /// <param name="options">Bits of .NET's RegexOptions.</param>
        public static SpcfPattern CreateInstance(string regex, int options)
        {
            return new SpcfPattern(new Regex(regex, (RegexOptions)options));
        }

        public virtual SpcfMatcher Matcher(string input)
        {
            return new SpcfMatcher(mRegex, input);
        }
    }
}
