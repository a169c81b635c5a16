namespace Intuit.Spc.Foundations.Primary.Xml
{
    /// <summary>
    /// How a <see cref="SpcfXmlReader"/> reads; the defaults read any well-formed document.
    /// </summary>
    public class SpcfXmlReaderSettings
    {
    }
}
