using System.IO;
using System.Text;

namespace Intuit.Spc.Foundations.Portability.Io
{
    /// <summary>
    /// A reader of text.
    /// </summary>
    public class SpcfReader
    {
        private readonly TextReader mTextReader;

        /// <summary>
        /// Makes a reader over a .NET text reader.
        /// </summary>
        /// <param name="textReader">The text reader.</param>
        protected SpcfReader(TextReader textReader)
        {
            mTextReader = textReader;
        }

        /// <summary>
        /// Makes a reader of the stream's text.
        /// </summary>
        /// <param name="stream">The stream, read as UTF-8.</param>
        /// <returns>The reader.</returns>
        public static SpcfReader CreateInstance(SpcfMemoryStream stream)
        {
            return new SpcfReader(new StreamReader(stream, Encoding.UTF8));
        }

        internal TextReader TextReader
        {
            get { return mTextReader; }
        }
    }
}
