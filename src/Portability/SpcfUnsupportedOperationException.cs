using System;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// An operation that the object does not support.
    /// </summary>
    public class SpcfUnsupportedOperationException : Exception
    {
        public SpcfUnsupportedOperationException(string message) : base(message) { }
    }
}
