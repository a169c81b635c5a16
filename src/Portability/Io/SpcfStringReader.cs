using System.IO;

namespace Intuit.Spc.Foundations.Portability.Io
{
    /// <summary>
    /// A reader of the text of a string.
    /// </summary>
    public class SpcfStringReader : SpcfReader
    {
        private SpcfStringReader(string text) : base(new StringReader(text)) { }

        /// <summary>
        /// Makes a reader of the string's text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The reader.</returns>
        public static SpcfStringReader CreateInstance(string text)
        {
            return new SpcfStringReader(text);
        }
    }
}
