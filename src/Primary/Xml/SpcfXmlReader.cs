using System.Xml;
using Intuit.Spc.Foundations.Portability.Io;

namespace Intuit.Spc.Foundations.Primary.Xml
{
    /// <summary>
    /// Reads XML from a text reader.
    /// </summary>
    public class SpcfXmlReader
    {
        private readonly XmlReader mReader;

        private SpcfXmlReader(XmlReader reader)
        {
            mReader = reader;
        }

        /// <summary>
        /// Makes an XML reader of a text reader.
        /// </summary>
        /// <param name="settings">How to read; the defaults read any well-formed document.</param>
        /// <param name="reader">The text to read.</param>
        /// <returns>The XML reader.</returns>
        public static SpcfXmlReader CreateInstance(SpcfXmlReaderSettings settings, SpcfReader reader)
        {
            return new SpcfXmlReader(XmlReader.Create(reader.TextReader, new XmlReaderSettings()));
        }

        internal XmlReader Reader
        {
            get { return mReader; }
        }
    }
}
