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
