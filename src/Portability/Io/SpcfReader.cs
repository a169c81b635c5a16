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

        protected SpcfReader(TextReader textReader)
        {
            mTextReader = textReader;
        }

        /// <summary>
        /// Reads the stream as UTF-8 text.
        /// </summary>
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
