using System.IO;

namespace Intuit.Spc.Foundations.Portability.Io
{
    /// <summary>
    /// A stream over bytes in memory.
    /// </summary>
    public class SpcfMemoryStream : MemoryStream
    {
        public SpcfMemoryStream(byte[] buffer) : base(buffer) { }
    }
}
