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

        public SpcfMatcher Matcher(string input)
        {
            return new SpcfMatcher(mRegex, input);
        }
    }

    /// <summary>
    /// Finds the matches of a pattern in one text, one after another.
    /// </summary>
    public class SpcfMatcher
    {
        private readonly Regex mRegex;
        private readonly string mInput;
        private Match mMatch;

        internal SpcfMatcher(Regex regex, string input)
        {
            mRegex = regex;
            mInput = input;
        }

        /// <summary>
        /// Moves to the next match anywhere in the text; false when there is none.
        /// </summary>
        public bool Find()
        {
            mMatch = mMatch == null ? mRegex.Match(mInput) : mMatch.NextMatch();
            return mMatch.Success;
        }
    }
}
