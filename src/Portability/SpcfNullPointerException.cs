using System;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// A null where an object is needed.
    /// </summary>
    public class SpcfNullPointerException : Exception
    {
        public SpcfNullPointerException() { }

        public SpcfNullPointerException(string message) : base(message) { }
    }
}
