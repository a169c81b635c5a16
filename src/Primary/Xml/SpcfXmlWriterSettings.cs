namespace Intuit.Spc.Foundations.Primary.Xml
{
    /// <summary>
    /// How a <see cref="SpcfXmlWriter"/> lays out what it writes.
    /// </summary>
    public class SpcfXmlWriterSettings
    {
        private bool mIndented;

        /// <summary>
        /// Whether each element starts on a new, indented line.
        /// </summary>
        public virtual bool Indented
        {
            get { return mIndented; }
            set { mIndented = value; }
        }
    }
}
