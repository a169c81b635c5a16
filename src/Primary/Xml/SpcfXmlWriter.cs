using System.Xml;
using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.Primary.Xml
{
    /// <summary>
    /// Writes XML into a string builder, with the settings that hold when writing starts.
    /// </summary>
    public class SpcfXmlWriter
    {
        private readonly SpcfStringBuilder mTarget;
        private readonly SpcfXmlWriterSettings mSettings = new SpcfXmlWriterSettings();

        private SpcfXmlWriter(SpcfStringBuilder target)
        {
            mTarget = target;
        }

        /// <summary>
        /// Makes a writer into the builder.
        /// </summary>
        /// <param name="target">The builder that receives the XML.</param>
        /// <returns>The writer.</returns>
        public static SpcfXmlWriter CreateInstance(SpcfStringBuilder target)
        {
            return new SpcfXmlWriter(target);
        }

        public virtual SpcfXmlWriterSettings Settings
        {
            get { return mSettings; }
        }

        /// <summary>
        /// A .NET writer into the target builder, without an XML declaration.
        /// </summary>
        internal XmlWriter CreateWriter()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = mSettings.Indented;
            settings.OmitXmlDeclaration = true;
            return XmlWriter.Create(mTarget.Builder, settings);
        }
    }
}
