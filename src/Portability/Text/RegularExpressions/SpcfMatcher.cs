using System.Text.RegularExpressions;

namespace Intuit.Spc.Foundations.Portability.Text.RegularExpressions
{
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
        /// Moves to the next match anywhere in the text.
        /// </summary>
        /// <returns>False when there is none.</returns>
        public virtual bool Find()
        {
            mMatch = mMatch == null ? mRegex.Match(mInput) : mMatch.NextMatch();
            return mMatch.Success;
        }
    }
}
