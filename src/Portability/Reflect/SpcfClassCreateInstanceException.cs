using System;

namespace Intuit.Spc.Foundations.Portability.Reflect
{
    /// <summary>
    /// An instance could not be made by name.
    /// </summary>
    public class SpcfClassCreateInstanceException : Exception
    {
        public SpcfClassCreateInstanceException(string message) : base(message) { }

        public SpcfClassCreateInstanceException(string message, Exception innerException) : base(message, innerException) { }
    }
}
