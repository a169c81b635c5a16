using System;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// An argument that a method does not accept.
    /// </summary>
    public class SpcfIllegalArgumentException : Exception
    {
        public SpcfIllegalArgumentException() { }

        public SpcfIllegalArgumentException(string message) : base(message) { }
    }
}
