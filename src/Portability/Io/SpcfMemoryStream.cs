using System.IO;

namespace Intuit.Spc.Foundations.Portability.Io
{
    /// <summary>
    /// A stream over bytes in memory.
    /// </summary>
    public class SpcfMemoryStream : MemoryStream
    {
        /// <summary>
        /// Makes a stream that reads the bytes.
        /// </summary>
        /// <param name="buffer">The bytes.</param>
        public SpcfMemoryStream(byte[] buffer) : base(buffer) { }
    }
}
